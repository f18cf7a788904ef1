/*
 * Mission whose name, texts, target and progress persist in PlayerPrefs under its id. It is built
 * in PersistValues.Awake.
 */
using UnityEngine;

public class Mission{
		
	private string id;
	
	public Mission(string _id,string _name,string _description, int _progress){
		id = _id;
		// Only on the first run are name, description and target written, so stored progress is
		// kept.
		if(PersistValues.isDataInit == 1){return;}
		Name = _name;		
		Description = _description;
		Progress = _progress;
	}
	
	public string Description{
		get{return PlayerPrefs.GetString(id+"description");}
		set{PlayerPrefs.SetString(id+"description",value);}
	}
	
	public string Name{
		get{return PlayerPrefs.GetString(id+"name");}
		set{PlayerPrefs.SetString(id+"name",value);}
	}
	
	public int Complete{
		get{return PlayerPrefs.GetInt(id+"complete",0);}
		// Every write of 1 raises PersistValues.ScoreMultiplier by one, so writing 1 again raises
		// it again.
		set{
			PlayerPrefs.SetInt(id+"complete",value);
			if(value == 1){
				PersistValues.ScoreMultiplier ++;
			}
		}
	}
	
	public int Progress{
		// -1 means the mission has no counted target, and MissionSet then hides its progress
		// slider.
		get{return PlayerPrefs.GetInt(id+"progress",-1);}
		set{PlayerPrefs.SetInt(id+"progress",value);}
	}
	
	public int CurrentProgress{
		get{return PlayerPrefs.GetInt(id+"curProgress",0);}
		set{PlayerPrefs.SetInt(id+"curProgress",value);}
	}
	
}
