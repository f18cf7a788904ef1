/*
 * Consumable shop item with persisted price, currency, unit and owned count. Its constructor
 * writes defaults only on the first run.
 */
using UnityEngine;

public class NormalItem : Item {
	
	public NormalItem(string _id,string _des, float _price, MoneyTypeEnum _type, int _unit){
		Id = _id;
		if(PersistValues.isDataInit == 1){return;}
		
		Description = _des;
		Price = _price;
		MoneyType = _type;
		Unit = _unit;	
	}
	
	public float Price{
		get{return PlayerPrefs.GetFloat(Id+"price");}
		set{PlayerPrefs.SetFloat(Id+"price",value);}
	}
	
	public MoneyTypeEnum MoneyType{
		get{return (MoneyTypeEnum)PlayerPrefs.GetInt(Id+"moneytype");}
		set{PlayerPrefs.SetInt(Id+"moneytype",(int)value);}
	}
	
	/// <summary>
	/// The constructor never sets Count, so it stays 0 until bought; LifeNum reads item20001's
	/// value.
	/// </summary>
	public int Count{
		get{return PlayerPrefs.GetInt(Id+"count",0);}
		set{PlayerPrefs.SetInt(Id+"count",value);}
	}
	
	public int Unit{
		get{return PlayerPrefs.GetInt(Id+"unit");}
		set{PlayerPrefs.SetInt(Id+"unit",value);}
	}
	
}
