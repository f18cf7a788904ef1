/*
 * Main menu panel. Each time it is enabled it waits 0.2 s, then shows the loading object until the
 * object pool reports ready.
 */
using UnityEngine;
using System.Collections;

public class MainPanel : MonoBehaviour {
	
	public GameObject loadingObj;
	
	//animation
	public Transform playButton;
	public Transform shopButton;
	public Transform moreButton;
	public Transform missionButton;
	public Transform statsButton;
	
	private int level;
		
	void ShowStore(){
		buttoncontrol.self.ShowStore();
	}
	
	void ClickMoreGame(){
		web.self.Chart();
	}
	
	void UpdateState(){
		// The null check covers the case where ObjectPool has not yet created its instance; the
		// loader stays visible then.
		if(ObjectPool.self != null && ObjectPool.self.IsReady){
			loadingObj.SetActiveRecursively(false);
		}else{
			loadingObj.SetActiveRecursively(true);
		}
	}
	
	IEnumerator ButtonAnimation(){
		loadingObj.SetActiveRecursively(false);
		yield return 1;
	}
	
	void OnEnable(){
		StartCoroutine(Begin());
	}
	
	IEnumerator Begin(){
		yield return new WaitForSeconds(0.2f);
		UpdateState();
	}
	
	void ClickGameCenter(){
		
		Debug.Log("ffff");
	}
	
	void ClickFacebook(){
	}
}
