/*
 * Runs the shop screen. It switches between the store, bank and character pages, shows coin and
 * diamond totals, and steps through a character carousel whose index it passes to RoleStore.self.
 * Deactive hides every page, re-enables both tab buttons and refreshes the money labels. For that
 * reason each page method calls Deactive first and then disables its own tab. While enabled,
 * UpdateValue is subscribed to PersistValues.updateMoneyDelegate; OnDisable removes it.
 */
using UnityEngine;
using System.Collections;

public class Store : MonoBehaviour
{

    public GameObject common;
    public GameObject characterPage;
    public GameObject storePage;
    public GameObject bankPage;
    public Transform touYing;
    public Vector3 touYingScale0;
    public Vector3 touYingScale1;
    public GameObject freeBtn;


    public UIImageButton storeButton;
    public UIImageButton characterButton;

    public GameObject[] characters;
    public GameObject leftButton;
    public GameObject rightButton;

    private int characterIndex;
    private int preCharacterIndex;
    public GameObject buyButton;

    public UILabel coinLabel;
    public UILabel diamondLabel;

    Color disableColor = Color.gray;
    Color enableColor = Color.white;

    /// <summary>
    /// One delegate instance is reused, so OnDisable removes the same subscription that OnEnable
    /// added.
    /// </summary>
    private PersistValues.UpdateMoneyDelegate updateMoney;


    public void StorePage() {
        Deactive();
        storePage.SetActiveRecursively(true);
        DisableButton(storeButton);
    }

    public void BankPage()
    {
        Deactive();
        bankPage.SetActiveRecursively(true);
    }

    public void CharacterPage() {
        Deactive();

        characterPage.SetActiveRecursively(true);
        DisableButton(characterButton);
        foreach (GameObject go in characters) {
            go.SetActiveRecursively(false);
        }
        // Both indexes are reset to 0, so changeCharacter hides and then shows slot 0 after all
        // slots were hidden above.
        preCharacterIndex = characterIndex = 0;
        changeCharacter();
    }

    public void mainMenu() {
        gameObject.SetActiveRecursively(false);
        buttoncontrol.self.ShowMainMenu();
    }

    public void leftCharacter() {
        characterIndex--;
        changeCharacter();
    }

    public void rightCharacter() {
        characterIndex++;
        changeCharacter();
    }

    /// <summary>
    /// Hides the left arrow at index 0 and the right arrow at the last index, so the arrows cannot
    /// step outside characters. For example, with 7 entries, index 6 hides the right arrow. It then
    /// hides the previous character, shows the current one and tells RoleStore the new index.
    /// </summary>
    void changeCharacter() {
        leftButton.SetActiveRecursively(true);
        rightButton.SetActiveRecursively(true);
        if (characterIndex <= 0) {
            leftButton.SetActiveRecursively(false);
        }
        if (characterIndex == characters.Length - 1) {
            rightButton.SetActiveRecursively(false);
        }

        characters[preCharacterIndex].SetActiveRecursively(false);
        characters[characterIndex].SetActiveRecursively(true);

        // Index 3 uses touYingScale1; every other index uses touYingScale0.
        touYing.localScale = characterIndex == 3 ? touYingScale1 : touYingScale0;

        preCharacterIndex = characterIndex;

        RoleStore.self.SetCharacterIndex(characterIndex);
    }

    void OnEnable() {
        Deactive();
        common.SetActiveRecursively(true);
        StorePage();
        if (updateMoney == null) {
            updateMoney = new PersistValues.UpdateMoneyDelegate(UpdateValue);
        }
        PersistValues.updateMoneyDelegate += updateMoney;
        // freeBtn is shown only when HideFreeBtn is 1. An unset key reads as 0 and hides it.
        if (PlayerPrefs.GetInt("HideFreeBtn") == 1) {
            freeBtn.SetActiveRecursively(true);
        } else {
            freeBtn.SetActiveRecursively(false);
        }
    }

    void OnDisable() {
        if (updateMoney == null) {
            updateMoney = new PersistValues.UpdateMoneyDelegate(UpdateValue);
        }
        PersistValues.updateMoneyDelegate -= updateMoney;

    }

    IEnumerator CheckTapjoyFlag() {
        yield return 1;
    }

    void Deactive() {

        storePage.SetActiveRecursively(false);
        bankPage.SetActiveRecursively(false);
        characterPage.SetActiveRecursively(false);

        EnableButton(storeButton);
        EnableButton(characterButton);

        UpdateValue();
    }

    void UpdateValue() {
        coinLabel.text = string.Empty + PersistValues.getGold();
        diamondLabel.text = string.Empty + PersistValues.getDiamond();
    }

    void ShowBankPanel() {
        bankPage.GetComponent<BankPage>().ShowBankPanel();
    }

    void ClickFreeCoin() {
        buttoncontrol.self.ShowFreePanel();
    }

    void EnableButton(UIImageButton _button) {
        _button.target.color = enableColor;
        _button.collider.enabled = true;
    }

    void DisableButton(UIImageButton _button) {
        _button.target.color = disableColor;
        _button.collider.enabled = false;
    }

}
