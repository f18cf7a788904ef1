/*
 * Fills one upgrade row with its price, currency sprite, level bar and texts. At level 5 it
 * instead shows a finished state with no price and a disabled buy button.
 */
using UnityEngine;

public class UpgradeItemSet : MonoBehaviour
{

    public UILabel priceLabel;
    public UISprite moneySprite;
    public UISlider levelSlider;
    public UIImageButton buyButton;

    public UILabel desLabel;
    public UILabel infoLabel;

    /// <summary>
    /// Slider position for each level from 0 to 5. A level outside that range throws.
    /// </summary>
    float[] sliderStep = { 0, 0.202f, 0.38f, 0.567f, 0.755f, 1 };

    /// <summary>
    /// Indexed by the integer value of MoneyTypeEnum, so only values 0 and 1 have a sprite name.
    /// </summary>
    string[] moneySpriteNames = { "gold", "diamond" };


    public void UpdateValue(int _price, MoneyTypeEnum _type, int _level, string _des, string _info) {
        if (_level != 5) {
            priceLabel.text = PersistValues.MountFormat(_price);
            moneySprite.spriteName = moneySpriteNames[(int)_type];
            levelSlider.sliderValue = sliderStep[_level];
        } else {
            priceLabel.text = string.Empty;
            levelSlider.sliderValue = sliderStep[_level];
            buyButton.target.spriteName = "complete";
            buyButton.collider.enabled = false;
        }

        desLabel.text = _des;
        infoLabel.text = _info;
    }
}
