/*
 * Toggles a shop item between its normal and selected looks when pressed. It works with
 * ItemManager to deselect the previous item and with ItemSort to open a wider gap below the
 * selected one.
 */
using UnityEngine;

public class ItemSelf : MonoBehaviour {

    public ItemManager mItemManager;
    public ItemSort mItemSort;

    public UISprite backgroundSprite;

    public GameObject button_buy;
    public GameObject price;
    public GameObject label_Info;
    public string normalName;
    public string pressName;

    private bool isPress = false;
    private Collider mCollider;

    #region MonoBehaviour
    void OnEnable()
    {
        this.button_buy.SetActiveRecursively(false);
        this.backgroundSprite.spriteName = this.normalName;
        this.backgroundSprite.MakePixelPerfect();
        this.label_Info.active = false;
    }
    #endregion

    #region NGUI event
    private void OnPressItem()
    {
        // A second press on the selected item restores the normal look and collapses the list
        // spacing through Reset.
        if(this.isPress) {
            this.button_buy.SetActiveRecursively(false);
            this.backgroundSprite.spriteName = this.normalName;
            this.backgroundSprite.MakePixelPerfect();
            this.label_Info.active = false;
            this.isPress = false;
            this.mItemSort.Reset();
        } else {
            // Recevie cancels the previous selection first, so the old item is reverted before
            // this one takes the pressed look and sets the wide gap.
            if(this.mItemManager.Recevie(this.gameObject.name)) {
                this.button_buy.SetActiveRecursively(true);
                this.backgroundSprite.spriteName = this.pressName;
                this.backgroundSprite.MakePixelPerfect();
                this.label_Info.active = true;
                this.isPress = true;
                this.mItemSort.SetItemPosition(this.gameObject.name);
            }
        }
    }
    #endregion

    /// <summary>
    /// Called by ItemManager on the old selection. Unlike deselection by a press, it leaves
    /// ItemSort alone, because the new selection sets the layout right after.
    /// </summary>
    public void OnCancel()
    {
        this.button_buy.SetActiveRecursively(false);
        this.backgroundSprite.spriteName = this.normalName;
        this.backgroundSprite.MakePixelPerfect();
        this.label_Info.active = false;
        this.isPress = false;
    }
}
