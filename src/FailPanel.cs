/*
 * Game-over panel: on enable it shows the run's coin, distance and score from buttoncontrol.self.
 * Its handlers restart the run, open the menu or open the store, each followed by InitGame through
 * Reset.
 */
using UnityEngine;

public class FailPanel : MonoBehaviour {
	
	public UILabel coinLabel;
	public UILabel distanceLabel;
	public UILabel scoreLabel;
	
	void RunAgain () {
		Debug.Log("DeadCount:"+PersistValues.DeadCount+"  HasActiveGame:"+PersistValues.HasActiveGame);
		// && binds tighter than ||. A run restarts if the game is activated, or if it is not and
		// there are fewer than 3 deaths; otherwise dialogId 61 and the pay panel are shown.
		if(PersistValues.HasActiveGame == 1 || PersistValues.HasActiveGame == 0 && PersistValues.DeadCount < 3){
			buttoncontrol.self.runAgain();
			Reset();
		}
		else {
			buttoncontrol.dialogId = 61;
			buttoncontrol.self.activeGamePayPanel.SetActiveRecursively(true);	
		}
	}
	
	void ClickGameCenter(){
	}
	
	
	void MainMenu(){
		buttoncontrol.self.ShowMainMenu();
		Reset();
	}
	
	void ShowStore(){
		buttoncontrol.self.ShowStore();
		Reset();
	}
	
	void ShareResult(){
	}
	
	void Reset(){
		buttoncontrol.self.InitGame();
	}
	
	void OnEnable(){
		UpdateValue();
	}
	
	void UpdateValue(){
		coinLabel.text = string.Empty+buttoncontrol.self.CurCoin;
		distanceLabel.text = string.Empty+buttoncontrol.self.CurDistance;
		scoreLabel.text = string.Empty + buttoncontrol.self.CurScore;
	}
	
}
