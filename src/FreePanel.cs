/*
 * Free-currency panel: on enable it refreshes the gold and diamond labels, calls
 * web.self.ShowAdmob and hides areas that do not apply. OnDisable makes the matching HideAdmob
 * call.
 */
using UnityEngine;

public class FreePanel : MonoBehaviour {
	
	public GameObject registerArea;
	
	public GameObject moreCoinObj;
	
	public UILabel coinLabel;
	public UILabel diamondLabel;
	
	void Register(){
		if(PlayerPrefs.HasKey("UserName")){
			return;
		}
	}
	
	void MoreGame(){
		web.self.WatchVideo();
	}
	
	void MoreCoin(){
		web.self.tapjoy();
	}
	
	void OnEnable(){
		coinLabel.text = string.Empty + PersistValues.getGold();
		diamondLabel.text = string.Empty + PersistValues.getDiamond();
		web.self.ShowAdmob();
		
		if(PlayerPrefs.HasKey("UserName")){
			registerArea.SetActiveRecursively(false);
		}
		
		// The more-coin button is hidden only when web.self reports the string "0" here.
		if(web.self.Tapjoy == "0"){
			moreCoinObj.SetActiveRecursively(false);
		}
	}
	
	void OnDisable(){
		web.self.HideAdmob();
	}
	
	void Return(){
		gameObject.SetActiveRecursively(false);
	}
}
