/*
 * Purchasable currency pack, also used for fragment counters. Unlike the other item constructors,
 * Count and Price are written on every construction, whatever isDataInit holds.
 */
using UnityEngine;

public class MoneyItem : Item {
	
	public MoneyItem(string _id,int _count, float _price){
		Id = _id;
		Count = _count;
		Price = _price;
	}
	
	public int Count{
		get{return PlayerPrefs.GetInt(Id+"count",0);}
		set{PlayerPrefs.SetInt(Id+"count",value);}
	}
	
	public float Price{
		get{return PlayerPrefs.GetFloat(Id+"price",0);}
		set{PlayerPrefs.SetFloat(Id+"price",value);}
	}
	
	public string toString(){
		return "Id:"+Id+"  Count:"+Count+"  Price:"+Price;
	}
	
}
