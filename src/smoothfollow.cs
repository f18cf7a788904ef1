/*
 * Drives a follow camera each LateUpdate. It moves the water with the camera, applies an optional
 * wander and a random jitter, and, once ifdead is cleared and a target exists, either orbits
 * behind the target or only looks at it. Other scripts call public setters that pick the mode, set
 * height presets indexed by MapManager.self.CurLevel, and start timed pitch, yaw and bob effects.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class smoothfollow : MonoBehaviour {
    public static smoothfollow self;
		Transform tr;
		public float distance = 9.0f;
		public float height = 4.5f;		
		public float heightDamping = 1.0f;
		public float rotationDamping = 1.0f;
		public float dis = 0.5f;
		public float jumpAngle=15f;
		public float angleDuration=0.25f;
		public float timeFactor=5f;
		public float rotateDuration=1f;
		public float rotateFactor=1f;
		public float shakeDuration=0.15f;
		public float shakeFactor=1f;
		private float dirFactor=1f;
        /// <summary>
        /// The height presets are indexed by CurLevel - 1, so a CurLevel outside 1..4 throws
        /// IndexOutOfRangeException.
        /// </summary>
        private float[] highHeights = new float[] { 14.0f, 14.0f, 14.0f, 14.0f };
        public float[] normalHeights = new float[] { 5.5f, 5.5f, 5.5f, 5.5f };
        private float[] low = new float[] { 1.5f, 1.5f, 1.5f, 1.5f };
        private float[] lowHeights = new float[] { 1.5f, 1.5f, 1.5f, 1.5f };
		/// <summary>
		/// 相机看向的物体
		/// </summary>
		public Transform target;
		/// <summary>
		/// 角度限定
		/// </summary>
		public float lookHeight;
		/// <summary>
		/// 看向的角度
		/// </summary>
		public float lookAngle;
		/// <summary>
		/// look结束
		/// </summary>
		public bool iflook;
		/// <summary>
		/// 抖动
		/// </summary>
		bool ifShake=false;
		/// <summary>
		/// 抖动持续时间
		/// </summary>
		float shakeTime=0f;
		/// <summary>
		/// 摄像机是否出局
		/// </summary>
		bool ifdead=true;
		float wantedRotationAngle;
		float wantedHeight;
		float wantedx;
        float currentedx;
		float wantedz;
        float currentedz;
		float currentRotationAngle;
		float currentHeight;
		Quaternion currentRotation;
		
		public Renderer _backgroundRender;
		public float factorX;
		float speedX;
        float tempDis = 0f;
        //标志
        float curDisTime = 0f;
        bool isCurDisTime = false;
        bool isCurDisTimeDown = false;
		
		float curRotateTime=0f;
		float startRotateAngle=0f;
		float endRotateAngle=0f;
		bool isStartRotate=false;
		
		float startAngle=0f;
		float endAngle=0f;
		float currentJumpAngle=0f;
		float curTime=0f;
		
		float curStopTime=0f;
		
		float curShakeTime=0f;
		float tempPosY=0f;
		bool isJumpLook=false;
		bool isShakeCamera=false;
		
		public GameObject water;
		Vector3 offsetWaterToCamera;
	
		void Awake(){
            self = this;
            tr = transform;
            // The offset is captured once, so water must be assigned before Awake runs.
            offsetWaterToCamera = water.transform.position - tr.position;
		}

		void LateUpdate () {
			// 水面跟随相机水平移动
		water.transform.position=new Vector3(offsetWaterToCamera.x + tr.position.x, water.transform.position.y, offsetWaterToCamera.z + tr.position.z);
           
			wander();
		
		if(ifShake && shakeTime>Time.time)
		{
		// Random.Range with the bounds swapped still yields values from -0.1 to 0.1, adding fresh
		// jitter on each frame until shakeTime passes.
		tr.position+=new Vector3(Random.Range(0.1f,-0.1f),Random.Range(0.1f,-0.1f),Random.Range(0.1f,-0.1f));
		}
		else if(ifShake && shakeTime<=Time.time)
			ifShake=false;
		// Following starts after setifdead or ShakeCamera(0), and ShakeCamera(1) stops it again.
		if(ifdead==false)
			{
		    if (!target) {
				return;
			}
			if(iflook)
			{
				wantedRotationAngle = target.eulerAngles.y;
				wantedHeight = height;   
				currentRotationAngle = tr.eulerAngles.y;
				currentHeight = tr.position.y;
		        curStopTime+=Time.deltaTime;
				{
					 currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime );	
				}
				if(isJumpLook)
                {
					curTime+=Time.deltaTime;
					// With the defaults, t = curTime*5 reaches 1 at 0.2 s, before angleDuration
					// (0.25 s) ends the tween, so the pitch settles on endAngle.
					currentJumpAngle=Mathf.LerpAngle(startAngle,endAngle,curTime*timeFactor);
                }
				if(curTime>angleDuration)
				{
					isJumpLook=false;
					curTime=0f;
				}
				if(isStartRotate)
				{
					curRotateTime+=Time.deltaTime;
					// With the default rotateFactor and rotateDuration of 1, the yaw reaches
					// endRotateAngle as the tween stops. After that, the yaw chases the target
					// again.
					currentRotationAngle=Mathf.LerpAngle(startRotateAngle,endRotateAngle,curRotateTime*rotateFactor);
				}
				if(curRotateTime>rotateDuration)
				{
					isStartRotate=false;
					curRotateTime=0f;
				}
				// currentJumpAngle keeps its last value, so the pitch stays raised after
				// SetIsJumpLookTrue until SetIsJumpLookFalse tweens it back.
				currentRotation=Quaternion.Euler(lookAngle+currentJumpAngle, currentRotationAngle, 0);
				// The height eases at a quarter of heightDamping: with damping 1 at 60 fps it
				// closes about 0.4% of the gap per frame.
				currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime*0.25f);
				tr.position = target.position;
				tr.position -= currentRotation * Vector3.forward * distance;
				// Replacing Y with the eased height keeps the pitch from changing the camera
				// height.
				tr.position = new Vector3 (tr.position.x, currentHeight, tr.position.z);
			
				tr.rotation = currentRotation;
				if(isShakeCamera)
	    				      Shake();
			}
			else{
				tr.LookAt (target);
			}
			}
	}
		public void setifdead()
		{
    		ifdead = false;
		}
		public void setlook(){
			iflook = true;
		}
	
		public void notsetlook(){
			iflook = false;
		}
	
		/// <summary>
		/// 0关卡5-2到最后只调用这个
		/// </summary>
		public void SetLowheight()
		{
            height = lowHeights[MapManager.self.CurLevel - 1];
		}
		
		public void SetLow()
		{
            height = low[MapManager.self.CurLevel - 1];
		}
		
		public void SetHighHeigh()
		{
            height = normalHeights[MapManager.self.CurLevel - 1];
		}
		
		public void SetHighHeight()
		{
            height = highHeights[MapManager.self.CurLevel - 1];
		}
		
		public void SetIsJumpLookTrue()
		{
            isJumpLook = true;
            startAngle = 0f;
            endAngle = jumpAngle;
		}
		
		public void SetIsJumpLookFalse()
		{
            // isJumpLook is true here as well, because the flag means that a tween is running.
            isJumpLook = true;
            startAngle = jumpAngle;
            endAngle = 0f;
		}
		
		public void SetStartRotateAngle()
		{
            // Call this before SetEndRotateAngle, which starts the tween from this yaw.
            startRotateAngle = tr.eulerAngles.y;
		}
		
		public void SetEndRotateAngle(float angle)
		{
            endRotateAngle = angle;
            isStartRotate = true;
            curRotateTime = 0f;
		}
		
		void Shake()
		{
			curShakeTime+=Time.deltaTime;
			if(curShakeTime>shakeDuration)
			{
				curShakeTime=0f;
				// The bob alternates its sign and lasts one frame, since the next LateUpdate
				// rebuilds the position.
				tempPosY=Mathf.Sin(Time.time)*shakeFactor*dirFactor;
				tr.position=new Vector3(tr.position.x,tr.position.y+tempPosY,tr.position.z);
				dirFactor*=-1;
			}
		}
		
		public void SetIsShakeCameraTrue()
		{
		    isShakeCamera=true;
		}
		
		public void SetIsShakeCameraFalse()
		{
		    isShakeCamera=false;
		}

	public void ShakeCamera(int num)
	{ ifShake=true;
      //超出边界
	  if(num == 1)
	  {         
			ifdead =true;
			shakeTime=Time.time+0.7f;
      }
      else if(num == 0)
      {
	  ifdead =false;
	  shakeTime=Time.time+0.7f;}
      //放炸吊
	  else if(num == 6)
	  shakeTime=Time.time+6f;
	}

    public void setTarget(Transform see)
    {

        if (see == null)
        {
            target = null;
            return;
        }
        target = see;
    }

    bool bWander = false;
    public void SetWander(bool _flag)
    {
        bWander = _flag;
    }
    void wander()
    {
        if (bWander == false)
            return;
        float fRot = Mathf.Sin(Time.time) * 0.04f;

        tr.Rotate(0f, fRot, 0f);
    }
    int moveDirection = 0;
    //0：背对   1：右    2：面对    3：左
    public void SetPlayerDirection(int id)
    {
        // Wraps into 0..3: 3 + 1 gives 0, and 0 - 1 gives 3.
        moveDirection += id;
        if (moveDirection < 0)
            moveDirection += 4;
        else if (moveDirection >= 4)
            moveDirection -= 4;
    }
    public void ResetPlayerDirection(int id)
    {
        moveDirection = id;
    }

    float gravityX = 0f;
    public void SetGravityX(float x)
    {
        gravityX = x;
    }

}
