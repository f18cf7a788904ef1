/*
 * Store screen for five items, each with its own count, price, description and info label. The buy
 * methods route through buy, which picks gold or diamonds by the item's MoneyType, compares the
 * balance with the cost, and either opens NoMoneyDialog with the shortfall or deducts the money
 * and adds the item's Unit to its Count. UpdateContent refreshes the labels, fully on OnEnable and
 * only count and price after a purchase. OpenBox charges the box price in gold and opens the box
 * panel without raising the box count.
 */
using UnityEngine;

/**
 * 商店界面
 */
public class PowerupStore : MonoBehaviour {
	
	public GameObject boxPanel;
	
	public UILabel countLabel20001;
	public UILabel countLabel20002;
	public UILabel countLabel20004;
	public UILabel countLabel20005;
	public UILabel countLabel20009;
	
	public UILabel priceLabel20001;
	public UILabel priceLabel20002;
	public UILabel priceLabel20004;
	public UILabel priceLabel20005;
	public UILabel priceLabel20009;
	
	public UILabel desLabel20001;
	public UILabel desLabel20002;
	public UILabel desLabel20004;
	public UILabel desLabel20005;
	public UILabel desLabel20009;
	
	public UILabel infoLabel20001;
	public UILabel infoLabel20002;
	public UILabel infoLabel20004;
	public UILabel infoLabel20005;
	public UILabel infoLabel20009;
	
	/**
	 * 购买抢救块事件处理
	 */
	public void buy20001(){
		this.buy(PersistValues.item20001, countLabel20001, priceLabel20001);
	}
	
	/**
	 * 购买收集を倍事件处理
	 */
	public void buy20002(){
		this.buy(PersistValues.item20002, countLabel20002, priceLabel20002);
	}
	
	/**
	 * 购买无敌马里奥事件处理
	 */
	public void buy20004(){
		this.buy(PersistValues.item20004, countLabel20004, priceLabel20004);
	}
	
	/**
	 * 购买速度按钮事件处理
	 */
	public void buy20005(){
		this.buy(PersistValues.item20005, countLabel20005, priceLabel20005);
	}
	
	/**
	 * 购买宝箱事件处理
	 */
	public void buy20009(){
		this.buy(PersistValues.item20009, countLabel20009, priceLabel20009);
	}
	
	/**
	 * 对物品实行购买操作
	 */
	private void buy(NormalItem _item, UILabel _numLabel, UILabel _priceLabel){
		
		//首先判断货币类型
		if(_item.MoneyType == MoneyTypeEnum.gold){
			int moneyNum = PersistValues.getGold();	//获得货币数量
			int moneyToPay = (int)_item.Price;		//获得需要花费的数量
			
			if(_item.Id.Equals("20001")){	//抢救块需要单独计算
				// Item 20001 costs more with each one owned: with Price 100 and Count 2, the next
				// one costs 100 * 3 = 300.
				moneyToPay = (int)(_item.Price * (_item.Count + 1));
			}
			
			//买不起时候的处理
			if(moneyNum < moneyToPay){
				// Passes the shortfall, e.g. 300 - 120 = 180, so the dialog shows how much is
				// still missing.
				NoMoneyDialog.self.show(moneyToPay - moneyNum, _item.MoneyType);
				return;
			}else{
				PersistValues.addGold(-moneyToPay);
				_item.Count += _item.Unit;
			}
		}else{
			int moneyNum = PersistValues.getDiamond();	//获得货币数量
			int moneyToPay = (int)_item.Price;		//获得需要花费的数量
			// Diamond items have a flat price and no special case.
			if(moneyNum < moneyToPay){
				NoMoneyDialog.self.show(moneyToPay - moneyNum, _item.MoneyType);
				return;
			}else{
				PersistValues.addDiamond(-moneyToPay);
				_item.Count += _item.Unit;
			}
		}
		
		// Description and info do not change on purchase, so null skips them.
		UpdateContent(_item, _numLabel, _priceLabel, null, null);
		Statistics.propsBuy("buy " + _item.Id);
	}
	
	/// <summary>
	/// Every label except _mountLabel may be null, and a null label is left untouched.
	/// </summary>
	private void UpdateContent(NormalItem _item, UILabel _mountLabel, UILabel _priceLabel, UILabel _desLabel, UILabel _infoLabel){	//_desLabel based on language
		_mountLabel.text = "" + _item.Count;
		if(_priceLabel != null){
			if(_item.Id.Equals("20001")){
				// Shows the next purchase's price with the same growing formula that buy charges.
				_priceLabel.text = PersistValues.MountFormat((int)(_item.Price * (_item.Count + 1)));
			}else{
				_priceLabel.text = PersistValues.MountFormat((int)_item.Price);
			}
		}	
		
		if(_desLabel != null){
			_desLabel.text = _item.Description;
		}
		
		if(_infoLabel != null){
			_infoLabel.text = _item.Infos;
		}
	}
	
	/**
	 * 更新所有标签的数据
	 */
	void OnEnable(){
		UpdateContent(PersistValues.item20001, countLabel20001, priceLabel20001, desLabel20001, infoLabel20001);
		
		UpdateContent(PersistValues.item20002, countLabel20002, priceLabel20002, desLabel20002, infoLabel20002);
		
		UpdateContent(PersistValues.item20004, countLabel20004, priceLabel20004, desLabel20004, infoLabel20004);
		
		UpdateContent(PersistValues.item20005, countLabel20005, priceLabel20005, desLabel20005, infoLabel20005);
		
		UpdateContent(PersistValues.item20009, countLabel20009, priceLabel20009, desLabel20009, infoLabel20009);
	}

	/**
	 * 打开宝箱的方法
	 */
	void OpenBox(){
		// Checked against gold only, whatever MoneyType the box item has.
		if(PersistValues.getGold() < PersistValues.item20009.Price){
			NoMoneyDialog.self.show((int)PersistValues.item20009.Price - PersistValues.getGold(), MoneyTypeEnum.gold);
		}else{
			boxPanel.SetActiveRecursively(true);
			PersistValues.addGold(-(int)PersistValues.item20009.Price);
			// Refreshes the box row after the gold is taken.
			UpdateContent(PersistValues.item20009, countLabel20009, priceLabel20009, desLabel20009, infoLabel20009);
			
			Statistics.propsBuy("buy box");
		}
	}
}
