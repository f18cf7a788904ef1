/*
 * Runs the player in an endless-runner scene: each Update moves a CharacterController forward at
 * `speed`, adds accelerometer steering, timed lane shifts, jumps, slides, 90-degree turns and
 * gravity, then ticks the per-second score. Input reaches Update through `SetAnimationID`, which
 * stores a pending action in `animationID` for the next grounded or turning frame to consume.
 * `OnTriggerEnter` dispatches by tag and layer to road-segment counting, coins, letters,
 * power-ups, tutorial panels and the collisions that set `isDead`. `isDead` stops all movement
 * until `setAlive` or one of the two revive coroutines clears it. Those coroutines slide the
 * player onto the first child of the object that was hit. `Awake` must run before anything reads
 * the cached character components, and `ResetPlayer` swaps the character model and re-caches them.
 */
using UnityEngine;
using System.Collections;

public class player : MonoBehaviour {
	/// <summary>
	/// When false, Update still advances the invincibility and glow timers but returns before any
	/// movement.
	/// </summary>
	public static bool isStart = true;
	public static bool magnet = true;
	public static player self;
	/// <summary>
	/// Upper bound applied only by AddSpeed.
	/// </summary>
	private const float MAX_SPEED=9.0f;
	/// <summary>
	/// Half-width of the square around turnPosition, in x and z, inside which the player counts as
	/// having reached the turn point.
	/// </summary>
	private const float MINNUM=1.0f;
	private CharacterController controller;
	public Transform characterBox;
	public Transform[] characters;
	private Transform curCharacter;
	public float jumpToTopTime=0.5f;
	public float slideStayTime=0.5f;
	public float jumpSpeed=6.0f;
	/// <summary>
	/// Local-space velocity; y carries jump and gravity between frames, and it is converted to
	/// world space just before Move.
	/// </summary>
	private Vector3 moveDirection=Vector3.forward;
	private float speed;
	private float initSpeed=5.5f;
	/// <summary>
	/// Speed saved when acceleration starts and restored when it ends; it is only saved if
	/// acceleration is not already active, so a second pickup does not save the boosted 15.
	/// </summary>
	private float preSpeed;
	private float accelerationSpeed=15f;
	public UIButtonTween guangTween;
	/// <summary>
	/// Ascending thresholds on the count of passed road ends; indices 0 to 2 are read, so at least
	/// three entries are required.
	/// </summary>
	public int[] modelsCount;
	
	private int curThroughCount=0;
	
	private float curPerTime=0;
	public int secondNum=0;
	
	private Vector3 turnPosition;
	private Vector3 tempPosition;
	private bool isStay=false;
	/// <summary>
	/// Only guard checked for layer 28 collisions; set by power-ups and by both revives.
	/// </summary>
	private bool isSkill3_or_4 = false;
	private bool isBothTurn=false;
	
	private bool isLeft=true; 
	private int letterShowTimes=0;
	private float guangHideDuration=0.3f;
	private float curGuangTime=0;
	private bool isGuangTime=false;
	
	private Transform tr;
	private float scoreFactor;
	bool canSlide=true;
	/// <summary>
	/// Pending action: -1 none, 0 jump, 1 left, 2 right, 3 slide, as consumed in Update.
	/// </summary>
	int animationID=-1;
	bool ifSetRound=true;
	bool ifFallSound=true;
	[SerializeField]
	bool isRun = true;
	/// <summary>
	/// Starts true, so Update does nothing until setAlive or a revive clears it.
	/// </summary>
	bool isDead = true;
	bool ifstop=true;
	bool ifshan1=true;
	bool ifTurn2=true;
	private Vector3 moveVec;
	private float dis;
	private float gravity = 16.0f;
	private float gravityX;
	public bool ifTurn =false;
	private Vector3 leftPosition ;
	private Vector3 rightPosition ;
	turnBox turnBoxScript;
	/// <summary>
	/// Until this time, grounded x velocity gets an extra 1 (right) or -1 (left) as a lane shift.
	/// </summary>
	float shiftStopTime;
	float slideStopTime;
	Quaternion target;
	int directionNum=0;
	public Transform lookPoint;

	public SoundPlay soundPlayer;
	public CharacterAnimation animationPlayer;
	public ModelUtil modelUtil;
	public AudioSource backgroundAudio;
	public AudioSource menuAudio;
	public AudioSource eatAudio;

	private Vector3 myPosition;
	private bool ifPlayJumpSound=false;
	private smoothfollow smoonthfollowScript;
	private float currentRotationAngle;
	private float wantedRotationAngle;
	private bool canControl=false;
	/// <summary>
	/// Set to 1 once a fall begins in the air, and consumed on the next landing to drop a pending
	/// action.
	/// </summary>
	private int playLandID=0;
	private bool ifSkill3=false;
	private float skill3Time;
	private bool ifSkill4=false;
	private float skill4Time;
	/// <summary>
	/// jumpLastTime gives a 0.1 s grace after a jump or leaving the ground before the run sound
	/// stops or the run animation resumes.
	/// </summary>
	float jumpLastTime=0;
	bool jumpImmediately=false;
	private GameObject coin;
	private float jumpstopTime = 0;
	private float fallTime=0;

	private bool ifshan = false;
	private bool ifshan2 = false;
	private Color mycolor;
	private Transform newLifeTransform;
	private float lifeDunTime;
	private bool ifnewlife3;
	private Vector3 toLifeDirection;
	private int toLifeDirectionid;
	/// <summary>
	/// True during ExecuteRevive's protection window; it blocks deaths on layers 9 to 12 but not
	/// layer 28.
	/// </summary>
	private bool undeadable;
	private bool iffall;
	private int nowDeadInt;
	private int turnID;
	private bool reviving = false;
	private MapManager map;
	private bool isJump=false;
	private float tempDuration;

	private float curTime;
	private bool isStartTime;
	public AudioSource eatPropsSource;
	
	/// <summary>
	/// Attaches characters[0] to this transform and caches its animation, sound and model
	/// components; characters must be non-empty.
	/// </summary>
	void Awake(){
		self=this;
		tr=transform;
		speed=initSpeed;
		curCharacter=characters[0];
		
		curCharacter.position=tr.position;
		curCharacter.rotation=tr.rotation;
		curCharacter.parent=tr;
		
		animationPlayer=curCharacter.GetComponent<CharacterAnimation>();
		soundPlayer=curCharacter.GetComponent<SoundPlay>();
		modelUtil=curCharacter.GetComponent<ModelUtil>();
		
		controller = GetComponent<CharacterController> ();
		smoonthfollowScript=Camera.mainCamera.GetComponent<smoothfollow>();
	}
	
	void Start(){
		map = MapManager.self;
	}
	
	
	void Update () {
		// curTime measures time since a revive started; once it passes InvincibleLastTime, the
		// protection drops unless a power-up still holds it.
		if(isStartTime){
			curTime+=Time.deltaTime;
		}
		if(curTime>buttoncontrol.self.InvincibleLastTime){
			isStartTime=false;
			curTime=0;
			isSkill3_or_4=ifSkill3||ifSkill4;
		}

		// After ResetGuang, the glow object is hidden by zero scale once 0.3 s have passed.
		if(isGuangTime){
			curGuangTime+=Time.deltaTime;
			if(curGuangTime>guangHideDuration){
				isGuangTime=false;
				curGuangTime=0;
				guangTween.gameObject.transform.localScale=Vector3.zero;
			}
		}
		if(!isStart){
			return;
		}
		// Falling below y = -12 kills only once, because setting isDead makes the next frames
		// return early.
		if(tr.position.y<=-12f&&!isDead){
			buttoncontrol.self.directDead();
			isDead=true;
			return;
			
		}
		if(isDead){
			return;
		}
		// Tilt steering, for example: acceleration.y = -0.2 gives gravityX 0.2, which adds 1.0 to
		// x velocity on the ground and 0.5 in the air.
		gravityX=-Input.acceleration.y;

		// Blink loop: alpha falls 4 per second to 0, then rises back to 1, so each full cycle
		// takes about 0.5 s.
		if(ifshan){

			if(ifshan1&&mycolor.a>0){
				mycolor.a-=Time.deltaTime*4f;
				modelUtil.SetColor(mycolor);
			}else if(ifshan1 && mycolor.a <= 0){
				ifshan1 = false;
				ifshan2 = true;
			}


				

			if(ifshan2&&mycolor.a<1){
				mycolor.a+=Time.deltaTime*4;
				modelUtil.SetColor(mycolor);
			}else if(ifshan2 && mycolor.a >=1 ){
				ifshan2 = false;
				ifshan1 = true;
			}
			

		}
		
		// skill3Time is an absolute end time; during the last 3 s the model blinks, and at the end
		// alpha and material are restored.
		if(ifSkill3 && skill3Time<Time.time){
			ifSkill3=false;
			isSkill3_or_4=false;
			ifshan = false;
			mycolor.a =1;
			modelUtil.SetColor(mycolor);
			modelUtil.SetNormalMaterial();
		}else if(ifSkill3 && skill3Time<Time.time+3){
			ifshan = true;
			buttoncontrol.self.EnablePause();
		}
		
		// skill4Time counts down; above 5 s speed is held at 15, and below that it decays 5 per
		// second toward preSpeed. For example, from 15 to 6 takes 1.8 s. At 0, speed snaps back to
		// preSpeed.
		if(ifSkill4 && skill4Time>0){
			skill4Time-=Time.deltaTime;
			if(skill4Time<5f){
				if(preSpeed < speed)  speed-=Time.deltaTime*5;
				ifshan = true;
			}else{
				speed=accelerationSpeed;
			}
		}else if(ifSkill4 && skill4Time<=0){
			ifSkill4=false;
			ifshan = false;
			isSkill3_or_4=ifSkill3||isStartTime;
			speed=preSpeed;
			mycolor.a=1;
			modelUtil.SetColor(mycolor);
			modelUtil.SetNormalMaterial();
			buttoncontrol.self.EnablePause();
		}
		
		// Forward.x is 0, so x is reset to 0 each frame while y keeps the previous vertical
		// velocity.
		moveDirection = new Vector3(Vector3.forward.x,moveDirection.y,Vector3.forward.z*speed);

		
		// Rebuilding the vector from forward*speed zeroes y on landing; a jump then sets y to
		// jumpSpeed.
		if(controller.isGrounded){
			if(isJump){
				isJump = false;
				soundPlayer.jumpLandSound();
			}
			moveDirection = Vector3.forward;
			moveDirection *= speed;
			
			jumpImmediately=false;
			ifstop=true;
			if(canControl){
				moveDirection.x += gravityX*5;
				
			}
			if(Time.time<shiftStopTime){
				if(directionNum==1){
					moveDirection.x=1+moveDirection.x;
				}else if(directionNum==0){
					moveDirection.x=-1+moveDirection.x;
				}
			}
			// A jump is only consumed on the ground. SetAnimationID lets only a turn replace a
			// pending 0, so a jump pressed in the air fires on landing.
			if(animationID==0){
				moveDirection.y = jumpSpeed;
				
				animationID=-1;
				
				ifFallSound=true;
				animationPlayer.PlayJump();
				isJump = true;
				soundPlayer.jumpSound();
				smoothfollow.self.SetIsJumpLookTrue();
				StartCoroutine("WaitJumpToTop");
				jumpLastTime=Time.time+0.1f;
			}
			// On landing after a fall, any pending action is dropped unless a revive or
			// acceleration is running.
			if(playLandID==1){
				playLandID=0;
				if(!reviving &&!ifSkill4){
					animationID=-1;
				}
			}
			
			
			// Run animation resumes only when not waiting at a turn point, with no turn or slide
			// pending, no fall animation, and the jump grace over.
			if(!isStay && animationID!=1 && animationID!=2 && animationID!=3 && !animationPlayer.IsPlayingFall() && jumpLastTime<Time.time){
				animationPlayer.PlayRun();
				if(!soundPlayer.isRun()){
					soundPlayer.runSound();
				}
			}
			ifPlayJumpSound=true;
		}else{
			if(canControl && !ifSkill4&&!reviving){
				moveDirection.x += gravityX*2.5f;
			}
			if(!jumpImmediately){
				jumpImmediately=true;
				
				jumpLastTime=Time.time+0.1f;
				
			}
			
			if(jumpLastTime<Time.time){
				soundPlayer.runStop();
				
				if(!soundPlayer.isJump() && ifPlayJumpSound){
					ifPlayJumpSound=false;
					smoonthfollowScript.SetHighHeigh();
					playLandID=1;
				}
				if(ifstop && moveDirection.y < 0.3f){
					ifstop=false;
					jumpstopTime = 0.07f;
				}
			}
		}

		
		
		
		
		// Inside a turn box, a left input rotates the target heading by -90. At frame rates below
		// 80 fps, deltaTime*80 exceeds 1, and LerpAngle clamps t, so the turn finishes in one
		// frame.
		if(animationID==1){
			if(ifTurn){
				if(ifSetRound){
					currentRotationAngle=tr.eulerAngles.y;
					myPosition=tr.position;
					leftPosition = new Vector3(leftPosition.x,myPosition.y,leftPosition.z);
					SetRound(-90);
					ifSetRound=false;
					
				}
				// currentRotationAngle is not applied to the transform here; SlideStay applies it
				// when the turn point is reached.
				currentRotationAngle = Mathf.LerpAngle(currentRotationAngle,wantedRotationAngle,Time.deltaTime*80);
				if(Mathf.Round(wantedRotationAngle)==Mathf.Round(currentRotationAngle) || Mathf.Round(wantedRotationAngle)+360==Mathf.Round(currentRotationAngle)){
					animationID=-1;
					ifSetRound=true;
					isStay = true;
					
					
					isLeft=true;
					smoonthfollowScript.SetPlayerDirection(1);
					
					
					
				}
			}else{
				// Outside a turn box, left becomes a 1 s lane shift instead of a turn.
				shiftStopTime=Time.time+1f;
				directionNum=0;
				smoothfollow.self.ResetPlayerDirection(0);
				animationID=-1;
			}
		}else if(animationID==2){
			if(ifTurn){
				if(ifSetRound){
					currentRotationAngle=tr.eulerAngles.y;
					myPosition=tr.position;
					rightPosition = new Vector3(rightPosition.x,myPosition.y,rightPosition.z);
					SetRound(90);
					ifSetRound=false;
					
				}
				currentRotationAngle = Mathf.LerpAngle(currentRotationAngle,wantedRotationAngle,Time.deltaTime*80);
				if(Mathf.Round(wantedRotationAngle)==Mathf.Round(currentRotationAngle) || Mathf.Round(wantedRotationAngle)+360==Mathf.Round(currentRotationAngle)){
					animationID=-1;
					
					ifTurn=false;
					

					ifSetRound=true;
					isStay = true;
					isLeft=false;
					smoonthfollowScript.SetPlayerDirection(-1);
					
				}
			}else{
				shiftStopTime=Time.time+1f;
				directionNum=1;
				animationID=-1;
			}
		}else if(animationID==3&&canSlide){
			animationPlayer.PlaySlide();
			
			slideStopTime=Time.time+0.66f;
			canSlide=false;
			smoonthfollowScript.SetLowheight();
			soundPlayer.runStop();
			soundPlayer.slipSound();
			ifFallSound=true;
		}
		
		if(!canSlide && Time.time>slideStopTime){
			canSlide=true;
			animationPlayer.PlayRun();
			animationID=-1;
			smoonthfollowScript.SetHighHeigh();
		}
		
		if (jumpstopTime > 0){
			jumpstopTime -= Time.deltaTime;
		}
		
		moveDirection.y -= gravity * Time.deltaTime;
		
		
		
		if(isRun){
			
			if(isStay){
				tempPosition=tr.position;
				
				// Turn point reached when within ±1 of turnPosition in both x and z.
				if(tempPosition.x>=turnPosition.x-MINNUM&&tempPosition.x<=turnPosition.x+MINNUM&&
				   tempPosition.z>=turnPosition.z-MINNUM&&tempPosition.z<=turnPosition.z+MINNUM){
					isRun=false;
					StartCoroutine("SlideStay");
					ifTurn=false;
				}
			}
			
			moveDirection = tr.TransformDirection(moveDirection);
			// Velocity is doubled here, so speed 5.5 moves 11 units per second forward.
			controller.Move (moveDirection * Time.deltaTime*2);
			
			// Once per second of running, secondNum increments and is passed to addScore; the
			// third second adds with 3.
			if(curPerTime<Time.time-1f){
				curPerTime = Time.time;
				secondNum++;
				buttoncontrol.self.addScore(secondNum);
			}
			
		}
		
		AnimationControl();

	}
	
	/// <summary>
	/// Clears the camera's jump-look flag jumpToTopTime seconds after the jump.
	/// </summary>
	IEnumerator WaitJumpToTop(){
		yield return new WaitForSeconds(jumpToTopTime);
		smoothfollow.self.SetIsJumpLookFalse();
	}
	
	
	/// <summary>
	/// Finishes a turn: waits slideStayTime if grounded and not accelerating (otherwise 0), then
	/// snaps to the side position chosen by isLeft, applies the new heading and resumes running.
	/// </summary>
	IEnumerator SlideStay(){
		if(!ifSkill4){
			smoothfollow.self.SetEndRotateAngle(currentRotationAngle);
		}
		tempDuration = controller.isGrounded && !ifSkill4 ? slideStayTime : 0;
		yield return new WaitForSeconds(tempDuration);
		smoothfollow.self.SetHighHeigh();
		tr.position=isLeft ? new Vector3(rightPosition.x,tr.position.y,rightPosition.z) : new Vector3(leftPosition.x,tr.position.y,leftPosition.z);
		tr.rotation=Quaternion.Euler(0, currentRotationAngle, 0);
		isRun=true;
		isStay=false;
	}
	
	public void SetShakeCameraTrue(){
		smoothfollow.self.SetIsShakeCameraTrue();
	}
	public void SetShakeCameraFalse(){
		smoothfollow.self.SetIsShakeCameraFalse();
	}
	
	/// <summary>
	/// Resumes running and restarts the per-second score count from zero.
	/// </summary>
	public void ResetStay(){
		isRun=true;
		isStay=false;
		curPerTime=Time.time;
		secondNum=0;
	}
	
	public void Reset_isSkill3_or_4(){
		isSkill3_or_4 = false;
	}
	
	/// <summary>
	/// Starts the 0.3 s timer after which Update hides guangTween.
	/// </summary>
	private void ResetGuang(){
		isGuangTime=true;
		curGuangTime=0;
	}
	
	/// <summary>
	/// Input gate, active only with canControl. A pending jump (0) can be replaced only by a turn;
	/// -1, 1, 2 or 3 can be replaced by anything.
	/// </summary>
	public void SetAnimationID(int num){
		
		if(canControl){
			
			if(animationID==3 || animationID==-1 || animationID==1 || animationID==2){
				animationID=num;
			}else if(animationID==0 && (num==1 || num==2)){
				animationID=num;
			}
			// In a turn box, a turn starts its slide animation and camera rotation right away;
			// Update performs the rotation itself.
			if(ifTurn){
				if(animationID==1){
					animationPlayer.PlayLeftSlide();
					smoothfollow.self.SetStartRotateAngle();
					smoothfollow.self.SetLow();
				}else if(animationID==2){
					animationPlayer.PlayRightSlide();
					smoothfollow.self.SetStartRotateAngle();
					smoothfollow.self.SetLow();
				}
			}
			// A turn3 box triggers the MapManager flag only when the first choice there is right.
			if(isBothTurn){
				isBothTurn = false;
				if(animationID==2){
					MapManager.self.SetIsBothRightTrue();
				}
			}
				if(animationID==0){
				smoonthfollowScript.SetHighHeigh();
					
					
				}
		}
	}
	

	/// <summary>
	/// Leaving a layer 14 box turns later left or right inputs back into lane shifts.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if(other.gameObject.layer == 14){

			ifTurn=false;
		}
	}
	
	/// <summary>
	/// Road-end triggers are handled even while dead; every other trigger needs isDead false.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
		if(other.gameObject.CompareTag("end")){
			// Only names longer than 3 characters count as a passage. For example, with
			// modelsCount {5,10,20}, the 7th passage sets speed to initSpeed+0.5 = 6.0.
			// AddDistance runs for every end trigger.
			if(other.gameObject.name.Length>3){
				curThroughCount ++;

				if(curThroughCount<modelsCount[0]){
					speed = initSpeed;
				}else if(curThroughCount<modelsCount[1]){
					speed = initSpeed+0.5f;
				}else if(curThroughCount<modelsCount[2]){
					speed = initSpeed+1;
				}else{
					speed = initSpeed+1.6f;
				}
				// A scene change is requested only when the root tag contains "turn" but not
				// "level".
				if(other.transform.root.gameObject.tag.Contains("turn") && other.transform.root.gameObject.tag.Contains("level")==false){
					
					RoadManager.self.SetChangeScene(curThroughCount);
				}
				map.TriggerEnd(other.gameObject);
			}
			buttoncontrol.self.AddDistance(curThroughCount);
		}else if(!isDead){
			// Ignored once mLetterNum is None; the second letter stored sets the OnceFinish
			// preference, and the enum increment is capped at None.
			if(other.gameObject.CompareTag("letter")){
				if(mytime.self.mLetterNum==LetterNum.None){return;}
				letterShowTimes++;
				if(letterShowTimes>=2){
					PlayerPrefs.SetString("OnceFinish","Yes");
				}
				mytime.self.mLetterNum = mytime.self.mLetterNum+1>=LetterNum.None?LetterNum.None:mytime.self.mLetterNum+1;
				mytime.self.GetLetter(other.gameObject.name.Substring(0,1));
				Destroy(other.gameObject);
			}
			//死亡
			if(other.gameObject.layer == 9){
				if(ifSkill3 ||ifSkill4 ||undeadable)
				{
					return;
				}
				isDead = true;
				buttoncontrol.self.DisablePause();
				animationPlayer.Stop();
				newLifeTransform = other.transform.GetChild(0);
				if(newLifeTransform.name == "life_zuo")
				{
					toLifeDirectionid = 1;
				}else if(newLifeTransform.name == "life_you")
				{
					toLifeDirectionid = 2;
				}
				toLifeDirection = newLifeTransform.position - tr.position;
				
				if(PersistValues.TeachComplete==1){
					buttoncontrol.self.death();
				}else{
					buttoncontrol.self.directRevive();
				}
				modelUtil.SetNormalMaterial();
				if(!soundPlayer.isDead()){
					soundPlayer.deadSound();
				}
			}//汽车
			else if(other.gameObject.layer==10){
				if(ifSkill3 ||ifSkill4 ||undeadable)
				{
					return;
				}
				toLifeDirectionid = 0;
				
				isDead = true;
				buttoncontrol.self.DisablePause();
				animationPlayer.Stop();
				
				
				
				
				newLifeTransform = other.transform.GetChild(0);
				toLifeDirection = newLifeTransform.position - tr.position;
				if(PersistValues.TeachComplete==1){
					buttoncontrol.self.death();
				}else{
					buttoncontrol.self.directRevive();
				}
				modelUtil.SetNormalMaterial();
				soundPlayer.deadSound();
			}
			//障碍
			else if(other.gameObject.layer == 11){
				if(ifSkill3 ||ifSkill4  ||undeadable)
				{
					return;
				}
				newLifeTransform = other.transform.GetChild(0);
				toLifeDirection = newLifeTransform.position - tr.position;
				toLifeDirectionid = 0;
				animationPlayer.PlayFall();
				fallTime=0;

				
				buttoncontrol.self.Bandao();
				
				smoonthfollowScript.ShakeCamera(0);
				
			}
			//方障碍
			else if(other.gameObject.layer == 12){
				if(ifSkill3 ||ifSkill4|| slideStopTime>Time.time || undeadable)
				{
					return;
				}
				toLifeDirectionid = 0;
				isDead = true;
				buttoncontrol.self.DisablePause();
				animationPlayer.Stop();
				
				
				newLifeTransform = other.transform.GetChild(0);
				toLifeDirection = newLifeTransform.position - tr.position;
				if(PersistValues.TeachComplete==1){
					buttoncontrol.self.death();
				}else{
					buttoncontrol.self.directRevive();
				}
				modelUtil.SetNormalMaterial();
				soundPlayer.deadSound();

			}
			//金币
			else if(other.gameObject.layer == 13){
				guangTween.playDirection=AnimationOrTween.Direction.Forward;
				guangTween.Play(true);
				buttoncontrol.self.AddCoin(1);
				
				
				soundPlayer.coinSound();
					
			}
			//转弯
			else if(other.gameObject.layer == 14){
				ifTurn=true;
				ifTurn2=true;
				isBothTurn=false;
				if(other.tag=="turn3"){
					isBothTurn=true;
				}
				
				if(ifSkill4){
					if(other.name == "TurnBox2"){
						animationID=2;
					}else if(other.name == "TurnBox1"){
						animationID=1;
					}
				}
				
				
				turnBoxScript = other.GetComponent<turnBox>();
				leftPosition = turnBoxScript.GetLeftPosition().position;
				rightPosition = turnBoxScript.GetRightPosition().position;
				turnPosition = turnBoxScript.GetTurnPosition().position;
				
				
					if(other.tag=="turn1"){
						turnID = 1;
					}else if(other.tag=="turn2"){
						turnID = 2;
					}else if(other.tag=="turn3"){
						turnID = 3;
					}
			}
			//怪物
			else if(other.gameObject.layer == 28){
				
				if(isSkill3_or_4){
					return;
				}
				newLifeTransform = other.transform.GetChild(0);
				if(newLifeTransform.name == "life_zuo")
				{
					toLifeDirectionid = 1;
				}else if(newLifeTransform.name == "life_you")
				{
					toLifeDirectionid = 2;
				}
				else{
					toLifeDirectionid = 0;
				}
				toLifeDirection = newLifeTransform.position - tr.position;
				iffall = true;
				nowDeadInt = nowDeadInt + 1;
				
				isDead = true;
				buttoncontrol.self.DisablePause();
				soundPlayer.fallSound();
				buttoncontrol.self.death();

			}
			//螃蟹
			else if(other.gameObject.layer == 16){
				other.gameObject.SetActiveRecursively(false);
				buttoncontrol.self.setSkill1();
				eatPropsSource.Play();
			}
			//磁铁
			else if(other.gameObject.layer == 17){
				other.gameObject.SetActiveRecursively(false);
				ActiveMagnet();
				eatPropsSource.Play();
			}
			//无敌飞船
			else if(other.gameObject.layer == 18){
				other.gameObject.SetActiveRecursively(false);
				ActiveInvincible();
				eatPropsSource.Play();
			}
			//速度靴
			else if(other.gameObject.layer == 19){
				other.gameObject.SetActiveRecursively(false);
				ActiveAcceleration();
				eatPropsSource.Play();
			}else if(other.gameObject.layer == 20){
				buttoncontrol.self.teachPanel.SendMessage("Show00");
			}else if(other.gameObject.layer == 21){
				buttoncontrol.self.teachPanel.SendMessage("Show01");
			}else if(other.gameObject.layer == 22){
				buttoncontrol.self.teachPanel.SendMessage("Show02");
			}else if(other.gameObject.layer == 23){
				buttoncontrol.self.teachPanel.SendMessage("Show03");
			}else if(other.gameObject.layer == 24){
				buttoncontrol.self.teachPanel.SendMessage("Show04");
			}else if(other.gameObject.layer == 25){
				buttoncontrol.self.teachPanel.SendMessage("Show05");
			}
			else if(other.gameObject.layer == 26){
				buttoncontrol.self.teachPanel.SendMessage("Show06");
			}else if(other.gameObject.layer == 27){
				buttoncontrol.self.teachPanel.SendMessage("Show07");
				speed = initSpeed;
				PersistValues.TeachComplete=1;
			}
			else if(other.gameObject.layer == 29){
				buttoncontrol.self.BeginControl();
			}
			//转弯后的转弯
			else if(ifnewlife3 && other.gameObject.layer == 30){
				
				tr.position=other.gameObject.name=="right" ? 
					new Vector3(rightPosition.x,tr.position.y,rightPosition.z) : 
						new Vector3(leftPosition.x,tr.position.y,leftPosition.z);
				tr.rotation=other.gameObject.name=="right" ?
					Quaternion.Euler(0, tr.eulerAngles.y+90, 0) : 
						Quaternion.Euler(0, tr.eulerAngles.y-90, 0);
				
				
			}
			//宝箱
			else if(other.CompareTag("treasure box")){
				other.gameObject.SetActiveRecursively(false);
				buttoncontrol.self.GetTreasureBox=true;
			}
		}
	}
	
	public void StopRun(){
		soundPlayer.runStop();
	}
	
	public void ActiveMagnet(){
		buttoncontrol.self.setSkill2();

	}
	
	
	/// <summary>
	/// skill4Time is a duration counted down in Update. The transparent material and saved colour
	/// feed the blink.
	/// </summary>
	public void ActiveAcceleration(){
		
		if(!ifSkill4){preSpeed=speed;}
		
		buttoncontrol.self.setSkill4();
		ifSkill4=true;
		isSkill3_or_4 = true;
		skill4Time=buttoncontrol.self.AccelerationLastTime;
		modelUtil.SetTransparentMaterial();
		mycolor = modelUtil.GetColor();
		smoonthfollowScript.ShakeCamera(6);
		ifnewlife3 = false;
		
	}
	
	/// <summary>
	/// Unlike acceleration, skill3Time is stored as an absolute end time.
	/// </summary>
	public void ActiveInvincible(){

		buttoncontrol.self.setSkill3();
		ifSkill3=true;
		isSkill3_or_4 = true;
		skill3Time=Time.time+buttoncontrol.self.InvincibleLastTime;
		
		modelUtil.SetTransparentMaterial();
		mycolor = modelUtil.GetColor();
		
	}
	
	/// <summary>
	/// Swaps menu music for background music and lets Update run again.
	/// </summary>
	public void setAlive(){
		if(menuAudio.isPlaying){
			menuAudio.Stop();
		}
		if(!backgroundAudio.isPlaying){
			backgroundAudio.Play();
		}
		isDead = false;
	}
	
	public void setNotAlive(){
		isDead = true;
	}
	
	/// <summary>
	/// Holds the fall animation for 2 s, playing the fall sound once per fall, then returns to
	/// running.
	/// </summary>
	void AnimationControl(){
		
		if(animationPlayer.IsPlayingFall() && fallTime<2f){
			fallTime+=Time.deltaTime;
			if(ifFallSound){
				soundPlayer.fallSound();
				ifFallSound = false;
			}
		}else if(animationPlayer.IsPlayingFall()){
			animationPlayer.PlayRun();
			ifFallSound=true;
			
		}
	}
	
	/// <summary>
	/// Target heading relative to the current one: -90 turns left, 90 turns right.
	/// </summary>
	private void SetRound(float num){
		wantedRotationAngle=currentRotationAngle+num;
	}
	
	/// <summary>
	/// Only the upper bound is clamped; for example, 8.5 + 1 gives 9.
	/// </summary>
	public void AddSpeed(float num){
		speed+=num;
		if(speed>MAX_SPEED){
			speed=MAX_SPEED;
		}
	}
	
	public float GetSpeed(){
		return speed;
	}
	
	/// <summary>
	/// Clears run state and leaves the player dead until setAlive. Speed is 4.5 before the tutorial
	/// is complete. Then the current model is parked under characterBox, and
	/// characters[(int)_character] is attached and has its components re-cached.
	/// </summary>
	public void ResetPlayer(CharacterEnum _character) {
		animationPlayer.Stop();
		isDead = true;
		moveDirection = Vector3.forward;
		playLandID = 0;
		speed = initSpeed;
		if(PersistValues.TeachComplete==0)
			speed = 4.5f;
		animationID=-1;
		ifTurn=false;
		directionNum=0;
		smoothfollow.self.ResetPlayerDirection(0);
		ifPlayJumpSound=false;
		ifSkill3=false;
		ifSkill4=false;
		modelUtil.SetNormalMaterial();
		
		letterShowTimes=0;
		curThroughCount=0;
		isSkill3_or_4 = false;
		PlayerPrefs.SetString("OnceFinish","No");
		MapManager.self.SetIsBothRightFalse();
		if(curCharacter==null){return;}
		npc.self.ResetNpc();
		curCharacter.gameObject.SetActiveRecursively(false);
		curCharacter.parent=characterBox;
		
		curCharacter=characters[(int)_character];
		
		curCharacter.position=tr.position;
		curCharacter.rotation=tr.rotation;
		curCharacter.parent=tr;
		
		modelUtil=curCharacter.GetComponent<ModelUtil>();
		animationPlayer=curCharacter.GetComponent<CharacterAnimation>();
		soundPlayer=curCharacter.GetComponent<SoundPlay>();
		
		
		curCharacter.gameObject.SetActiveRecursively(true);
		
		
		
	}
	
	public void SetControl(bool _flag){
		
		canControl = _flag;
	}
	
	//被灰太狼吃了
	public void EatMy(){
		// Marks the player dead without calling death().
		isDead=true;
		eatAudio.Play();
	}
	
	/// <summary>
	/// Revive with a bridge and extended protection through ExecuteRevive; isStartTime also starts
	/// the invincibility timer.
	/// </summary>
	public void giveLife(){
		animationID=-1;
		lifeDunTime=0.5f;
		reviving = true;
		isStartTime=true;
		isSkill3_or_4 = true;
		curTime=0;
		buttoncontrol.self.setBridge();
		ifTurn = false;
		ifSetRound = true;
		StartCoroutine(ExecuteRevive());
	}
	
	/// <summary>
	/// Revive without the bridge or undeadable window; only the layer 28 guard lasts until
	/// InvincibleLastTime.
	/// </summary>
	public void reviveWithoutInvincible(){
		isStartTime=true;
		isSkill3_or_4 = true;
		curTime=0;

		animationID=-1;
		
		lifeDunTime=0.5f;
		
		buttoncontrol.self.DisablePause();
		StartCoroutine(ExecuteDirectRevive());
	}
	//直接复活
	IEnumerator ExecuteDirectRevive(){
		// lifeDunTime falls from 0.5 at deltaTime/4, so the glide takes about 2 s. Each frame
		// moves by the remaining offset times deltaTime and recomputes it, keeping the model
		// invisible, then snaps exactly onto the target and restores control.
		while(lifeDunTime > 0){
			lifeDunTime-=Time.deltaTime/4;
			
			controller.Move(toLifeDirection*Time.deltaTime);
			
			toLifeDirection = newLifeTransform.position - tr.position;
			tr.forward = newLifeTransform.forward;
			modelUtil.SetTransparentMaterial();
			mycolor = modelUtil.GetColor();
			mycolor.a = 0;
			modelUtil.SetColor(mycolor);
			if(ifTurn2){
				if(toLifeDirectionid == 1)
				{
					toLifeDirectionid = 0;
						ifTurn2 = false;
				}else if(toLifeDirectionid == 2)
				{
					toLifeDirectionid = 0;
						ifTurn2 = false;
				}
			}
			yield return 1;
		}
		
		if(lifeDunTime <= 0){
			tr.position = newLifeTransform.position;
			
			soundPlayer.windSound();
			
			tr.forward = newLifeTransform.forward;
			smoonthfollowScript.setifdead();
			isDead = false;
			reviving = false;
			buttoncontrol.self.EnablePause();
			modelUtil.SetNormalMaterial();
			yield return 1;
		}
	}
	
	/// <summary>
	/// Same glide as the direct revive, then alpha fades in at 1 per second. A 10 s window follows
	/// in which the player is undeadable and blinks until lifeDunTime drops below 4 (about 6 s). At
	/// the end the bridge is removed and pause is re-enabled.
	/// </summary>
	IEnumerator ExecuteRevive(){
		ifnewlife3 = true;
		
		while(lifeDunTime > 0){
			lifeDunTime-=Time.deltaTime/4;
			
			controller.Move(toLifeDirection*Time.deltaTime);
			
			toLifeDirection = newLifeTransform.position - tr.position;
			tr.forward = newLifeTransform.forward;
			modelUtil.SetTransparentMaterial();
			mycolor = modelUtil.GetColor();
			mycolor.a = 0;
			modelUtil.SetColor(mycolor);

			if(ifTurn2){
				if(toLifeDirectionid == 1)
				{
					toLifeDirectionid = 0;
						ifTurn2 = false;
				}else if(toLifeDirectionid == 2)
				{
					toLifeDirectionid = 0;
						ifTurn2 = false;
				}
			}
			yield return 1;
		}
		
		//start invincible, shining and change color, change back and directed to origional direction
		if(lifeDunTime <= 0){
			tr.position = newLifeTransform.position;
			
			soundPlayer.windSound();
			
			tr.forward = newLifeTransform.forward;
			smoonthfollowScript.setifdead();
			yield return 1;
		}

		// Each `yield return 1` waits one frame.
		while(mycolor.a < 1){
			mycolor.a += Time.deltaTime;
			modelUtil.SetColor(mycolor);
			
			yield return 1;
		}

		if(mycolor.a >= 1){
			isDead = false;
			ifshan = true;
			undeadable = true;
			iffall = false;
			ifTurn2 = true;
			ifTurn = false;
			lifeDunTime = 10;
			yield return 1;
		}
		while(lifeDunTime > 0){
			lifeDunTime-=Time.deltaTime;
			// This runs on every frame while 2.5 < lifeDunTime < 4, so the restore is repeated
			// rather than done once.
			if(lifeDunTime<4 && lifeDunTime>2.5f){
					ifshan = false;
					mycolor.a=1;
					modelUtil.SetColor(mycolor);
					modelUtil.SetNormalMaterial();
					reviving = false;
					undeadable=false;
			}
			yield return 1;
		}
		if(lifeDunTime <= 0)
		{
			buttoncontrol.self.setnotBridge();
			ifnewlife3 = false;
			buttoncontrol.self.EnablePause();
		}
	}
}
