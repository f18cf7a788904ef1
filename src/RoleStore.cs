/*
 * Drives the character purchase panel. Store passes the shown index through SetCharacterIndex,
 * which maps it to one PersistValues role item and redraws the buttons, labels and icons for that
 * item's locked or unlocked state. BuyRole and ActiveRole work on the same stored index. BuyRole
 * goes through Role, which pays or checks fragments, unlocks the item, advances the shared mission
 * records and redraws. ActiveRole saves the index as PersistValues.CurrentCharacter. Awake stores
 * the instance in the static self so other components can reach it, which requires Awake to run
 * before any call through it.
 */
using UnityEngine;

public class RoleStore : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the instance that awoke last.
    /// </summary>
    public static RoleStore self;

    public GameObject activeButtonObj;
    public GameObject buyButtonObj;
    public GameObject exchangeButtonObj;
    public GameObject boxButtonObj;

    public UIImageButton activeButton;
    public UIImageButton buyButton;
    public UIImageButton exchangeButton;
    public UIImageButton boxButton;

    public TweenScale boxTween;

    public UILabel activeLabel;
    public UILabel buyLabel;
    public UILabel exchangeLabel;

    public GameObject nameObj;
    public GameObject[] names;
    public GameObject goldIcon;
    public GameObject diamondIcon;
    public GameObject fragment_20031Icon;
    public GameObject fragment_20032Icon;


    /// <summary>
    /// Set only by SetCharacterIndex. Both switches map 0 to item20014, 1 to item20018, 2 to 4 to
    /// item20015 to item20017, and 5 and 6 to item20036 and item20037. Other values match no case.
    /// </summary>
    private int curCharacterIndex;

    /// <summary>
    /// Each of these names is written to every sprite state of a button by EnableButton and
    /// DisableButton.
    /// </summary>
    private string disabledButtonName = "disable button";
    private string activeButtonName = "enable button";

    void Awake() {
        self = this;
    }

    /// <summary>
    /// Index 0 and any index outside 0 to 6 do nothing here, so only the items for indexes 1 to 6
    /// can be bought.
    /// </summary>
    public void BuyRole() {

        switch (curCharacterIndex) {
            case 0:
                break;
            case 2:
                Role(PersistValues.item20015);
                break;
            case 3:
                Role(PersistValues.item20016);
                break;
            case 4:
                Role(PersistValues.item20017);
                break;
            case 1:
                Role(PersistValues.item20018);
                break;
            case 5:
                Role(PersistValues.item20036);
                break;
            case 6:
                Role(PersistValues.item20037);
                break;
        }
    }

    /// <summary>
    /// Choosing the already current character returns without a redraw. Otherwise the redraw
    /// switches the activate button to its disabled in-use look. Unlocked is not checked here,
    /// because UpdateContent shows the activate button only for unlocked items.
    /// </summary>
    public void ActiveRole() {
        if (curCharacterIndex == PersistValues.CurrentCharacter)
            return;
        PersistValues.CurrentCharacter = curCharacterIndex;
        ChangeRole();
    }

    /// <summary>
    /// The four ifs are independent, but an item has one MoneyType, so at most one runs. On a
    /// shortfall NoMoneyDialog shows the missing amount and the method returns before unlocking,
    /// redrawing or logging. For example, a Price of 500 with 320 gold shows 180.
    /// </summary>
    void Role(RoleItem item) {
        MoneyTypeEnum type = item.MoneyType;
        if (type == MoneyTypeEnum.gold) {
            int has = PersistValues.getGold();
            int cost = item.Price;
            if (has < cost) {
                NoMoneyDialog.self.show(cost - has, type);
                return;
            } else {
                // The cost is passed as a negative so addGold subtracts it. The check above
                // guarantees has is at least cost.
                PersistValues.addGold(-cost);
                item.Unlocked = 1;
                // Mission 10030 completes on the first role unlock. Each unlock counts toward
                // 10031 and 10032.
                if (PersistValues.mission10030.Complete == 0) {
                    PersistValues.mission10030.Complete = 1;
                }
                PersistValues.mission10031.CurrentProgress += 1;
                PersistValues.mission10032.CurrentProgress += 1;
            }
        }
        if (type == MoneyTypeEnum.diamond) {
            int has = PersistValues.getDiamond();
            int cost = item.Price;
            if (has < cost) {
                NoMoneyDialog.self.show(cost - has, type);
                return;
            } else {
                PersistValues.addDiamond(-cost);
                item.Unlocked = 1;
                if (PersistValues.mission10030.Complete == 0) {
                    PersistValues.mission10030.Complete = 1;
                }
                PersistValues.mission10031.CurrentProgress += 1;
                PersistValues.mission10032.CurrentProgress += 1;
            }
        }


        if (type == MoneyTypeEnum.fragment_20031) {
            int count = PersistValues.item20031.Count;
            int cost = item.Price;
            if (count < cost) {
                NoMoneyDialog.self.show(cost - count, type);
                return;
            } else {
                item.Unlocked = 1;
                if (PersistValues.mission10030.Complete == 0) {
                    PersistValues.mission10030.Complete = 1;
                }
                PersistValues.mission10031.CurrentProgress += 1;
                // Completion is set only when CurrentProgress equals Progress exactly. For
                // example, with a Progress of 3 it completes on the third counted unlock. The
                // Complete test keeps it from being set again.
                if (PersistValues.mission10031.CurrentProgress == PersistValues.mission10031.Progress && PersistValues.mission10031.Complete == 0) {
                    PersistValues.mission10031.Complete = 1;
                }
                PersistValues.mission10032.CurrentProgress += 1;
                if (PersistValues.mission10032.CurrentProgress == PersistValues.mission10032.Progress && PersistValues.mission10032.Complete == 0) {
                    PersistValues.mission10032.Complete = 1;
                }
            }
        }


        if (type == MoneyTypeEnum.fragment_20032) {
            int count = PersistValues.item20032.Count;
            int cost = item.Price;
            
            if (count < cost) {
                NoMoneyDialog.self.show(cost - count, type);
                return;
            } else {
                item.Unlocked = 1;
                if (PersistValues.mission10030.Complete == 0) {
                    PersistValues.mission10030.Complete = 1;
                }
                PersistValues.mission10031.CurrentProgress += 1;
                if (PersistValues.mission10031.CurrentProgress == PersistValues.mission10031.Progress && PersistValues.mission10031.Complete == 0) {
                    PersistValues.mission10031.Complete = 1;
                }
                PersistValues.mission10032.CurrentProgress += 1;
                if (PersistValues.mission10032.CurrentProgress == PersistValues.mission10032.Progress && PersistValues.mission10032.Complete == 0) {
                    PersistValues.mission10032.Complete = 1;
                }
            }
        }

        // Redraws with the now unlocked item so the activate button replaces the buy or exchange
        // button, then logs the purchase by item Id.
        UpdateContent(item);
        Statistics.propsBuy("buy " + item.Id);
    }

    /// <summary>
    /// Hides all four action buttons and nameObj, then shows the names entry at curCharacterIndex.
    /// It then turns on only the controls for the item's state. Locked gold or diamond items get
    /// the buy button with the formatted price. Locked fragment items get the exchange and box
    /// buttons. Unlocked items get the activate button.
    /// </summary>
    void UpdateContent(RoleItem item) {
        buyButtonObj.SetActiveRecursively(false);
        activeButtonObj.SetActiveRecursively(false);
        exchangeButtonObj.SetActiveRecursively(false);
        boxButtonObj.SetActiveRecursively(false);
        nameObj.SetActiveRecursively(false);
        names[curCharacterIndex].SetActiveRecursively(true);


        switch (item.Unlocked) {
            case 0:
                switch (item.MoneyType) {
                    case MoneyTypeEnum.gold: {
                            buyButtonObj.SetActiveRecursively(true);
                            buyLabel.text = PersistValues.MountFormat(item.Price);

                            diamondIcon.SetActiveRecursively(false);
                        } break;
                    case MoneyTypeEnum.diamond: {
                            buyButtonObj.SetActiveRecursively(true);
                            buyLabel.text = PersistValues.MountFormat(item.Price);

                            goldIcon.SetActiveRecursively(false);
                        } break;
                    case MoneyTypeEnum.fragment_20031: {

                            exchangeButtonObj.SetActiveRecursively(true);
                            boxButtonObj.SetActiveRecursively(true);

                            // With enough fragments the exchange button is enabled and the box
                            // button's tween and collider are off. Otherwise the exchange button
                            // is disabled and the box button animates and takes clicks. For
                            // example, 7 fragments against a Price of 10 gives the second case and
                            // the label "7 / 10".
                            if (PersistValues.item20031.Count >= item.Price) {
                                EnableButton(exchangeButton);
                                boxTween.enabled = false;
                                boxButton.collider.enabled = false;
                            } else {
                                DisableButton(exchangeButton);
                                boxTween.enabled = true;
                                boxButton.collider.enabled = true;
                            }

                            exchangeLabel.text = PersistValues.item20031.Count + " / " + item.Price;
                            fragment_20032Icon.SetActiveRecursively(false);

                        }
                        break;
                    case MoneyTypeEnum.fragment_20032: {

                            exchangeButtonObj.SetActiveRecursively(true);
                            boxButtonObj.SetActiveRecursively(true);

                            if (PersistValues.item20032.Count >= item.Price) {
                                EnableButton(exchangeButton);
                                boxTween.enabled = false;
                                boxButton.collider.enabled = false;
                            } else {
                                DisableButton(exchangeButton);
                                boxTween.enabled = true;
                                boxButton.collider.enabled = true;
                            }

                            exchangeLabel.text = PersistValues.item20032.Count + " / " + item.Price;
                            fragment_20031Icon.SetActiveRecursively(false);
                        }
                        break;
                }

                break;
            case 1: {
                    activeButtonObj.SetActiveRecursively(true);
                    // If this character is already current, the button is disabled with the in-use
                    // text. Otherwise it is enabled with the activated text.
                    if (curCharacterIndex == PersistValues.CurrentCharacter) {
                        activeLabel.text = "当前使用";
                        DisableButton(activeButton);
                    } else {
                        activeLabel.text = "已经激活";
                        EnableButton(activeButton);
                    }
                } break;
        }


    }

    /// <summary>
    /// Updates only the fragment count text for indexes 5 and 6 and leaves button states unchanged.
    /// It does nothing if exchangeLabel is unset or another index is shown.
    /// </summary>
    public void FlushExchangeLabel() {
        if (exchangeLabel) {
            switch (curCharacterIndex) {
                case 5: {
                        exchangeLabel.text = PersistValues.item20031.Count + " / " + PersistValues.item20036.Price;
                    }
                    break;
                case 6: {
                        exchangeLabel.text = PersistValues.item20032.Count + " / " + PersistValues.item20037.Price;
                    } break;
            }
        }
    }

    /// <summary>
    /// Giving every state the same sprite keeps hover and press from changing the look. Turning the
    /// collider on lets clicks reach the button.
    /// </summary>
    void EnableButton(UIImageButton _button) {
        _button.target.spriteName = activeButtonName;
        _button.normalSprite = activeButtonName;
        _button.hoverSprite = activeButtonName;
        _button.pressedSprite = activeButtonName;
        _button.collider.enabled = true;
    }

    /// <summary>
    /// The disabled counterpart of EnableButton: it sets every state to the disabled sprite and
    /// turns the collider off so clicks are ignored.
    /// </summary>
    void DisableButton(UIImageButton _button) {
        _button.target.spriteName = disabledButtonName;
        _button.normalSprite = disabledButtonName;
        _button.hoverSprite = disabledButtonName;
        _button.pressedSprite = disabledButtonName;
        _button.collider.enabled = false;
    }


    public void SetCharacterIndex(int _index) {
        curCharacterIndex = _index;
        ChangeRole();
    }

    void ChangeRole() {
        switch (curCharacterIndex) {
            case 0:
                UpdateContent(PersistValues.item20014);
                break;
            case 2:
                UpdateContent(PersistValues.item20015);
                break;
            case 3:
                UpdateContent(PersistValues.item20016);
                break;
            case 4:
                UpdateContent(PersistValues.item20017);
                break;
            case 1:
                UpdateContent(PersistValues.item20018);
                break;
            case 5:
                UpdateContent(PersistValues.item20036);
                break;
            case 6:
                UpdateContent(PersistValues.item20037);
                break;
        }
    }

    /// <summary>
    /// If gold covers item20009's Price, the box purchase dialog opens. Otherwise the gold
    /// shortfall is shown; for example, a Price of 1000 with 600 gold shows 400.
    /// </summary>
    void BuyBox() {

        if (PersistValues.getGold() < PersistValues.item20009.Price) {

            NoMoneyDialog.self.show(((int)PersistValues.item20009.Price - PersistValues.getGold()), MoneyTypeEnum.gold);

        } else {
            NoMoneyDialog.self.ShowBuyBox();
        }

    }

}
