/*
 * Pause menu that shows the current distance and score whenever it is enabled and passes resume,
 * new game and main menu to buttoncontrol. New game and main menu go through the shared
 * confirmation dialog.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {
	
	public UILabel distanceLabel;
	public UILabel scoreLabel;
	
	void NewGame(){
		
		buttoncontrol.self.NewGame();
	}
	
	void ConfirmNewGame(){
		// Stores the action for NoMoneyDialog.ConfirmYes to run if the player accepts.
		NoMoneyDialog.self.confirmDelegate = NewGame;
		NoMoneyDialog.self.ShowConfirm();
	}
	
	void ResumeGame(){
		buttoncontrol.self.ResumeGame();
	}
	
	void ShowMainMenu(){
		buttoncontrol.self.ShowMainMenu();
	}
	
	void ConfirmMainMenu(){
		NoMoneyDialog.self.confirmDelegate = ShowMainMenu;
		NoMoneyDialog.self.ShowConfirm();
	}
	
	void OnEnable(){
		distanceLabel.text = "" + buttoncontrol.self.CurDistance;
		scoreLabel.text = "" + buttoncontrol.self.CurScore;
	}
}
