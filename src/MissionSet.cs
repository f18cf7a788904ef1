/*
 * Shows one mission row: its text, a finished or unfinished icon, and a progress slider when the
 * mission has a counted target.
 */
using UnityEngine;

public class MissionSet : MonoBehaviour {
		
	public UILabel missionLabel;
	public UISlider missionProgress;
	public GameObject completeSprite;
	public UISlicedSprite iconSprite;
	
	public string iconNoFinishName;
	public string iconYesFinishName;
	
	public void SetValue(Mission _mission){
		
		missionLabel.text = _mission.Description;
		
		if(_mission.Complete == 0){
			iconSprite.spriteName = iconNoFinishName;
		}else{
			iconSprite.spriteName = iconYesFinishName;
		}
		
		if(_mission.Complete == 0){
			completeSprite.SetActiveRecursively(false);
		}
		
		if(_mission.Progress == -1){
			missionProgress.gameObject.SetActiveRecursively(false);
		}else{
			// A target of 5 gives 6 slider steps (0 to 5); with CurrentProgress 2, the slider
			// value is 2/5 = 0.4.
			missionProgress.numberOfSteps = _mission.Progress + 1;
			missionProgress.sliderValue = (float)_mission.CurrentProgress / _mission.Progress;	
		}
		
	}
}
