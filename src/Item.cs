/*
 * Base for shop items. Each persisted property lives in PlayerPrefs under Id plus a suffix, so Id
 * must be set before any of them is read or written.
 */
using UnityEngine;

public class Item {
	
	private string id;
	
	public string Description{
		get{return PlayerPrefs.GetString(id+"description");}
		set{PlayerPrefs.SetString(id+"description", value);}
	}
	
	public string Infos{
		get{return PlayerPrefs.GetString(id+"info");}
		set{PlayerPrefs.SetString(id+"info",value);}
	}
	
	public string Id{
		get{return this.id;}
		set{this.id = value;}
	}
}
