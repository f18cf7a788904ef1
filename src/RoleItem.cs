/*
 * Playable character bought with gold, diamonds or fragments. Name, currency, integer price and
 * unlocked flag persist under Id, and the constructor writes them only on the first run.
 */
using UnityEngine;

public class RoleItem : Item {
	
	public RoleItem(string _id,string _name, MoneyTypeEnum _type, int _price, int _unlocked){
		Id = _id;
		
		if(PersistValues.isDataInit == 1){return;}
		
		MoneyType = _type;
		Price = _price;
		Unlocked = _unlocked;
		Name = _name;
	}
	
	public string Name{
		get{return PlayerPrefs.GetString(Id+"name");}
		set{PlayerPrefs.SetString(Id+"name",value);}
	}
	
	public MoneyTypeEnum MoneyType{
		get{return (MoneyTypeEnum)PlayerPrefs.GetInt(Id+"moneytype");}
		set{PlayerPrefs.SetInt(Id+"moneytype",(int)value);}
	}
	
	public int Price{
		get{return PlayerPrefs.GetInt(Id+"price");}
		set{PlayerPrefs.SetInt(Id+"price",value);}
	}
	
	/// <summary>
	/// Defaults to 0 when unset; PersistValues.Awake resets it to 0 for item20036 and item20037.
	/// </summary>
	public int Unlocked{
		get{return PlayerPrefs.GetInt(Id+"unlocked",0);}
		set{PlayerPrefs.SetInt(Id+"unlocked",value);}
	}
}
