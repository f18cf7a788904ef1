/*
 * In-run HUD: coin and score labels, a distance bar that widens at score milestones, distance
 * tips, revive and skill buttons with a ten-second timer, and a resume countdown. UpdateScore and
 * Update together count the score label up smoothly instead of jumping it. CompareDistance first
 * steps through tipsMethod thresholds, then moves to computed thousands once they are used up. On
 * app pause, time stops, and on return ExecuteResume counts down in real time before restoring
 * time and the player.
 */
using UnityEngine;
using System.Collections;

public class RunStat : MonoBehaviour {
	
	public static RunStat self;
	
	public float _addLength = 20f;
	public UILabel coinLabel;
	public UILabel distanceLabel;
	private float tempTime;
	public UserStat user;
	
	public UILabel reviveLabel;
	
	public Transform _distanceBGObj;
	public UILabel _labelTime;	//进度条上面的抢救次数倒计时
	public UILabel _labelTime2;	//进度条上面的速度按钮倒计时
	
	private Vector3 originScale;
	private int tempFactor;
	
	private int tipsIndex;
	
	private float curScoreTime;
	private float preScore;
	private float offsetScore;
	public int updateFrameScore = 2;
	
	private float tempScore;
	private float tempPreScore;
	
	private bool isStartTime;
	
	public UIButtonTween _tipsTween;	//场景提示
	public UILabel _labelTips;	// 场景提示文字
	
	public int[] tipsMethod;		// 提示标记方法
	private bool isOut3000;		// 运行距离是否超出3000
	private Vector3 originTipsPos;
	
	public UIButtonTween reviveTipsTween;//抢救次数打开时提示动画
	public UIButtonTween reviveTipsTween2;//抢救次数打开时提示动画
	
	public AudioSource shuffleCardSource;
	
	public GameObject reviveObj;
	public GameObject skills;
	public GameObject head;
	
	public GameObject pauseButton;
	
	public GameObject invincibleButton;
	
	public GameObject accelerationButton;
	
	private float hideTime;
	
	
	private int lastNum = 3;
	
	private bool ifnotremovescore = true;
	
	void Awake(){
		self = this;
		
		// Kept so the distance bar can be widened from, and reset to, its starting size.
		originScale = _distanceBGObj.localScale;
		originTipsPos = _tipsTween.gameObject.transform.localPosition;
		
		_tipsTween.gameObject.active = false;
		
		reviveTipsTween.gameObject.SetActiveRecursively(false);
		reviveTipsTween2.gameObject.SetActiveRecursively(false);
	}
	
	void UpdateValue(){
		coinLabel.text = "" + buttoncontrol.self.CurCoin;
		
		if(buttoncontrol.self.CurScore < 100000){
			_distanceBGObj.localScale = originScale;
		}else if(buttoncontrol.self.CurScore >= 100000 * PinFang(tempFactor)){
			tempFactor ++;
			_distanceBGObj.localScale = originScale + Vector3.right * tempFactor * _addLength;
		}
	}
	
	void Update(){
		
		if(isStartTime){
			curScoreTime += Time.deltaTime;
			// Redrawn only every third frame.
			if(Time.frameCount % 3 == 0){
				// After UpdateScore(50) at CurScore 1050, preScore is 1000 and the label reads
				// 1000 + 50 * t.
				distanceLabel.text = (preScore + tempScore * curScoreTime).ToString("f0");
			}
			
			// When the real score passes the end of the counted span, counting stops and the exact
			// score is shown.
			if(buttoncontrol.self.CurScore > preScore + tempScore){
				isStartTime = false;
				distanceLabel.text = buttoncontrol.self.CurScore.ToString("f0");
			}
		}
	}
	
	void ResetTips(){
		
	}
	
	/**
	 * 比较加载的3D场景距离
	 */
	public void CompareDistance(){
		int cur = buttoncontrol.self.CurDistance;
		if(isOut3000){
			// From tipsIndex 0, tips appear at 13000, 16000, 19000 and so on.
			if(cur >= 13000 + tipsIndex * 3000){
				
				_labelTips.text = (13000 + tipsIndex * 3000) + "m";
				tipsIndex ++;
				
				_tipsTween.playDirection = AnimationOrTween.Direction.Forward;
				_tipsTween.Play(true);
			} else{
				// Each thousand from 4000 to 10000 shows within its own thousand metres, so once the
				// index is back at 0 past 10000 only the tips from 13000 on follow.
				if(cur >= 4000 + tipsIndex * 1000 && cur < 5000 + tipsIndex * 1000){
					
					_labelTips.text = (4000 + tipsIndex * 1000) + "m";
					tipsIndex ++;
					
					_tipsTween.playDirection = AnimationOrTween.Direction.Forward;
					_tipsTween.Play(true);
					
					if(cur >= 10000){
						tipsIndex = 0;
					}
				}
			}
		}else{
			// tipsMethod must be non-empty and is read in order by tipsIndex, so its thresholds
			// should rise.
			if(cur >= tipsMethod[tipsIndex]){
				
				_labelTips.text = tipsMethod[tipsIndex] + "m";
				tipsIndex ++;
				_tipsTween.gameObject.SetActiveRecursively(true);
				
				_tipsTween.playDirection = AnimationOrTween.Direction.Forward;
				_tipsTween.Play(true);
				
				// After the last fixed threshold, the index restarts for the computed tips.
				if(tipsIndex > tipsMethod.Length - 1){
					tipsIndex = 0;
					isOut3000 = true;
				}
			}
		}
	}
	
	public void UpdateScore(float tmpScore){
		// Starts the count-up only while ifnotremovescore is true.
		isStartTime = ifnotremovescore;
		curScoreTime = 0;
		tempScore = tmpScore;
		// The count-up starts from the score before tmpScore was added.
		preScore = buttoncontrol.self.CurScore - tmpScore;
	}
	
	/// <summary>
	/// Returns 10 to the power num by repeated multiplication; num must not be negative or the loop
	/// never ends.
	/// </summary>
	private int PinFang(int num){
		int pinFang = 1;
		for(int i = 0 ; i != num ; i ++){
			pinFang *= 10;
		}
		return pinFang;
	}
	
	public void Reset(){
		tempFactor = 0;
		
		isStartTime = false;
		curScoreTime = 0;
		distanceLabel.text = buttoncontrol.self.CurScore.ToString("f0");
		// Rearms the resume countdown sound to start at 3.
		lastNum = 3;
	}
	
	public void ResetLabel(){
		distanceLabel.text = buttoncontrol.self.CurScore.ToString("f0");
		// Restarts distance tips from the first tipsMethod threshold.
		isOut3000 = false;
		tipsIndex = 0;
	}
	
	public void ReviveTips(){
		
		reviveTipsTween.gameObject.SetActiveRecursively(true);
		
		reviveTipsTween.playDirection = AnimationOrTween.Direction.Forward;
		reviveTipsTween.Play(true);
		
	}
	
	public void ReviveTips2(){
		reviveTipsTween2.gameObject.SetActiveRecursively(true);
		
		reviveTipsTween2.playDirection = AnimationOrTween.Direction.Forward;
		reviveTipsTween2.Play(true);
	}
	
	void HideReviveTips(){
		reviveTipsTween.gameObject.SetActiveRecursively(false);
		reviveTipsTween2.gameObject.SetActiveRecursively(false);
	}
	
	void UpdateRevive(){
		// The revive icon and its count appear only while at least one life is stored.
		if(PersistValues.LifeNum > 0){
			reviveObj.SetActiveRecursively(true);
			reviveLabel.text = "" + PersistValues.LifeNum;
		}else{
			reviveObj.SetActiveRecursively(false);
		}
	}
	
	void OnEnable(){
		head.SetActiveRecursively(true);
		
		pauseButton.SetActiveRecursively(true);
		
		countDownSprite.gameObject.active = false;
		
		UpdateValue();
		UpdateRevive();
	}
	
	public UISprite countDownSprite;
	
	void OnDisable(){
		// Zero makes ExecuteHideSkill's final check skip its hiding step.
		hideTime = 0;
	}
	
	void ActiveInvincible(){
		skills.SetActiveRecursively(false);
		// Zero ends ExecuteHideSkill's loop on its next check and keeps it from hiding the labels,
		// since the skills are already hidden here.
		hideTime = 0;
		player.self.ActiveInvincible();
		PersistValues.item20004.Count --;
		
		if(PersistValues.mission10034.Complete == 0){
			PersistValues.mission10034.Complete = 1;
		}
	}
	
	void ActiveAcceleration(){
		skills.SetActiveRecursively(false);
		hideTime = 0;
		player.self.ActiveAcceleration();
		PersistValues.item20005.Count --;
		
		if(PersistValues.mission10034.Complete == 0){
			PersistValues.mission10034.Complete = 1;
		}
	}
	
	/// <summary>
	/// Only skills with stock show their button and timer label.
	/// </summary>
	void HideSkill(){
		if(PersistValues.item20004.Count > 0){
			_labelTime.gameObject.active = true;
			invincibleButton.SetActiveRecursively(true);
		}
		if(PersistValues.item20005.Count > 0){
			_labelTime2.gameObject.active = true;
			accelerationButton.SetActiveRecursively(true);
		}
		
		StartCoroutine(ExecuteHideSkill());
	}
	
	IEnumerator ExecuteHideSkill(){
		hideTime = Time.time + 10;
		
		// Starts one second above the ten-second window, so the truncated label first reads 10 s
		// and ends near 1 s.
		tempTime = 11;
		
		while(hideTime > Time.time){
			tempTime -= Time.deltaTime;
			_labelTime.text = (int)tempTime + " s";
			_labelTime2.text = (int)tempTime + " s";
			yield return 0;
		}
		// Hides the skills only if the window ran out, not when a skill was used or the panel was
		// disabled.
		if(hideTime > 0){
			skills.SetActiveRecursively(false);
			_labelTime.gameObject.active = false;
			_labelTime2.gameObject.active = false;
		}
	}
	
	void OnApplicationPause(bool flag){
		if(flag){
			// Freezes scaled time while the app is paused.
			Time.timeScale = 0;
		}else{
			// Also stops a running skill timer before starting the resume countdown.
			StopAllCoroutines();
			
			StartCoroutine("ExecuteResume");
		}
	}
	
	IEnumerator ExecuteResume(){
		
		// Real time is used because the pause left Time.timeScale at 0.
		float time = Time.realtimeSinceStartup + 4;
		countDownSprite.gameObject.active = true;
		
		// Runs about three seconds: the truncated remainder gives sprites 3, 2, 1, and each new
		// digit plays the sound once.
		while(time - Time.realtimeSinceStartup > 1){
			countDownSprite.spriteName = "" + (int)(time - Time.realtimeSinceStartup);
			
			if((int)(time - Time.realtimeSinceStartup) > 0 && (int)(time - Time.realtimeSinceStartup) == lastNum){
				
				shuffleCardSource.Play();
				
				lastNum --;
	
				// After 1, lastNum returns to 3 for the next countdown.
				lastNum = lastNum <= 0 ? 3 : lastNum;
			}
			
			// Waits one frame, which still advances while timeScale is 0.
			yield return 1;
		}
		
		countDownSprite.gameObject.active = false;
		
		// Restarts time only after the countdown, then returns the player to play.
		Time.timeScale = 1;
		player.self.setAlive();
	}
	
	public void ResumeFromUserPause(){
		StopAllCoroutines();
		
		StartCoroutine("ExecuteResume");
	}
	
}
