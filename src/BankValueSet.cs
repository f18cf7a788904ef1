/*
 * Fills one bank row's labels from a MoneyItem: the formatted price and amount, an optional
 * description, and an info line whose unit suffix is chosen from the numeric id.
 */
using UnityEngine;

public class BankValueSet : MonoBehaviour {
		
	public UILabel priceLabel;
	public UILabel mountLabel;
	public UILabel descriptLabel;
	public UILabel infoLabel;
		
	private int count;
		
	public void SetValue (MoneyItem _item) {
		priceLabel.text = PersistValues.PriceFormat(_item.Price);
		mountLabel.text = PersistValues.MountFormat(_item.Count);
		count = int.Parse(_item.Id);
		if(infoLabel != null){
			infoLabel.text = "您将获得 "+mountLabel.text;
			// Ids below 20023 (20020–20022) and id 20069 take the first suffix; 20024–20026 and
			// 20073 take the second. int.Parse throws if the id is not numeric.
			if(count < 20023 || count == 20069){
				infoLabel.text+=" 金币";
			}else{
				infoLabel.text+=" 钻石";
			}
		}
		if(descriptLabel != null){
			descriptLabel.text = _item.Description;
		}
	}
	
}
