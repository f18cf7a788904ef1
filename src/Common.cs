/*
 * Refreshes the coin and diamond labels from stored values every time this object is enabled.
 */
using UnityEngine;

public class Common : MonoBehaviour {

    public UILabel coinLabel;
    public UILabel diamondLabel;

    #region MonoBehaviour
    void OnEnable()
    {
        this.coinLabel.text = string.Empty + PersistValues.getGold();
        this.diamondLabel.text = string.Empty + PersistValues.getDiamond();
    }
    #endregion
}
