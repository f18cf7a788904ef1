/*
 * Runs a store panel for coins and diamonds: two entries open a confirmation panel whose Yes
 * button calls buttoncontrol.self.PayByTom, while the others start a purchase through the static
 * buy class. Enabling the page requests product data in a coroutine that sets canBuy, and hooks
 * UpdateValue to PersistValues.updateMoneyDelegate so the labels refresh. Each frame Update polls
 * buy.buyState, credits the amount for buyId on state 3, and returns to idle (-2) on any state but
 * 1.
 */
using UnityEngine;
using System.Collections;

public class BankPage : MonoBehaviour
{
    public UILabel coinLabel;
    public UILabel diamondLabel;
    public GameObject bankPanel;

    public BankValueSet set20019;
    public BankValueSet set20023;
    public BankValueSet set20069;
    public BankValueSet set20073;

	public GameObject coinPayPanel;
	public GameObject diamondPayPanel;

    private bool canBuy = false;
    private PersistValues.UpdateMoneyDelegate updateMoney;

    void Buy20019()
    {
		Debug.Log("Buy20019");
		coinPayPanel.SetActiveRecursively(true);
		return;
    }
	
	public void BuyCoinYes()
	{
		coinPayPanel.SetActiveRecursively(false);
		buttoncontrol.self.PayByTom(62);
	}
	
	public void BuyCoinNo()
	{
		coinPayPanel.SetActiveRecursively(false);
	}
	public void BuyDiamondYes()
	{
		diamondPayPanel.SetActiveRecursively(false);
		buttoncontrol.self.PayByTom(63);
	}

	public void BuyDiamondNo()
	{
		diamondPayPanel.SetActiveRecursively(false);
	}
	
    /// <summary>
    /// Id of the purchase in flight; Update reads it on success and resets it to -1 once the
    /// purchase settles.
    /// </summary>
    int buyId;
    void Buy20020()
    {
        // canBuy is false until product data arrives and while a purchase is pending, so taps then
        // are ignored.
        if (!canBuy)
            return;

        checkBuyResult(2);
    }

    void Buy20021()
    {
        if (!canBuy)
            return;

        checkBuyResult(3);
    }

    void Buy20022()
    {
        if (!canBuy)
            return;

        checkBuyResult(4);
    }

    void Buy20023()
    {
		Debug.Log("Buy20023");
		diamondPayPanel.SetActiveRecursively(true);
		return;
    }

    void Buy20024()
    {
        if (!canBuy)
            return;

        checkBuyResult(6);
    }

    void Buy20025()
    {
        if (!canBuy)
            return;

        checkBuyResult(7);
    }

    void Buy20026()
    {
        if (!canBuy)
            return;

        checkBuyResult(8);
    }

	void OnEnable()
    {
        StartCoroutine(checkProduct());

        set20069.SetValue(PersistValues.item20069);
        set20073.SetValue(PersistValues.item20073);

        // Created once and reused, so OnDisable removes the same instance that was added here.
        if (updateMoney == null)
        {
            updateMoney = new PersistValues.UpdateMoneyDelegate(UpdateValue);
        }
        PersistValues.updateMoneyDelegate += updateMoney;
    }
	
	void OnDisable()
	{
        if (updateMoney == null)
        {
            updateMoney = new PersistValues.UpdateMoneyDelegate(UpdateValue);
        }
        PersistValues.updateMoneyDelegate -= updateMoney;
	}
    IEnumerator checkProduct()
    {
        buy.CanBuy();

        buy.RequestProductData();
        canBuy = false;
        while (true)
        {
            if (buy.productDataState == 1)
            {
                canBuy = true;
                break;
            }
            else if (buy.productDataState == -1)
            {
                break;
            }
            // Any yielded value waits one frame, so the state is rechecked every frame until it is
            // 1 (ready) or -1 (failed, canBuy stays false).
            yield return 2;
        }
        // Reset to 0 so a later OnEnable waits for fresh data instead of passing on the old
        // result.
        buy.productDataState = 0;
    }
	
	void checkBuyResult(int _id)
	{
		buy.BuySomeThing(_id);
		canBuy = false;
		// State 1 marks the purchase as pending; Update leaves it alone until buy changes it.
		buy.buyState = 1;
		buyId = _id;

	}
	
	void Update()
    {
		if(buy.buyState!=-2)
		{
			if(buy.buyState == 3)
			{
				Debug.Log("buy success");
				// Example: Buy20021 stored id 3, so success adds PersistValues.item20021.Count
				// gold; ids 5 to 8 add diamonds.
				switch(buyId)
				{
				case 1:
					PersistValues.addGold(PersistValues.item20069.Count);
					break;
				case 2:
					PersistValues.addGold(PersistValues.item20020.Count);
					break;
				case 3:
					PersistValues.addGold(PersistValues.item20021.Count);
					break;
				case 4:
					PersistValues.addGold(PersistValues.item20022.Count);
					break;
				case 5:
					PersistValues.addDiamond(PersistValues.item20073.Count);
					break;
				case 6:
					PersistValues.addDiamond(PersistValues.item20024.Count);
					break;
				case 7:
					PersistValues.addDiamond(PersistValues.item20025.Count);
					break;
				case 8:
					PersistValues.addDiamond(PersistValues.item20026.Count);
					break;
				}
				
				//Purchase succeeded: the matching number of coins or diamonds has been added
				UpdateValue();
			}
			
			// Any state but 1, success or not, ends the purchase and re-enables buying.
			if(buy.buyState!=1)
			{
				canBuy = true;
				buy.buyState = -2;
				buyId = -1;
			}
		}
	}
	
    void UpdateValue()
    {
        if (coinLabel != null)
        {
            // Prepending string.Empty turns the numeric totals into label text.
            coinLabel.text = string.Empty + PersistValues.getGold();
            diamondLabel.text = string.Empty + PersistValues.getDiamond();
        }
    }

    void ExitBankPanel()
    {
        bankPanel.SetActiveRecursively(false);
    }
	
	public void ShowBankPanel()
	{
		if (gameObject.active)
			return;
		
        bankPanel.SetActiveRecursively(true);
	}
}
