/*
 * Drives a test scene in which the middle mouse button alternates between two animation clips on a
 * model. The right mouse button slides the model along x between two limits and reverses direction
 * on each click. An optional camera shake runs while isShake is set. Private helpers pair cubes by
 * their anchor points and step the model's yaw relative to its starting rotation.
 */
using UnityEngine;

using System.Collections.Generic;

public class TestManager : MonoBehaviour {

	public string action0;
	public string action1;
	public float action0_speed = 0.5f;
	public float action1_speed = 0.5f;
	public float duration = 0.5f;
	public float minimum = -200f;
	public float maximum = 200f;
	public int showTextFrameCount = 10;
	public float lerpFactor = 2f;
	public float addDegree = 30f;
	public float factor = 1f;
	public float shakeDuration = 1f;
	private float dirFactor = 1f;
	public UILabel _label_info;
	public Transform modelTransform;
	public bool isShake = false;
	public Cube[] cubeAll;
	private List<int> cubeIndexList;
	private Vector3 offsetPos;
	private Cube moveTransform;
	private Cube targetTransform;
    private float tempX;
    private float tempY;
    private float tempZ;
    private float curMoveTime;
	private Animation _animation;
	private int clickCount = 0;
	private int rightClickCount = 0;
	private bool isControl = true;
	private Vector3 tempRotate;
	private Transform _mainCamera;
	private float degree;
	private float tempPosY;
	private float curTime;
	private float tempMinNum;
	private float tempMaxNum;
	private float curShakeTime;
	private bool isTime = false;
	private List<string> testStrings;
	
	#region MonoBehaviour
	
	void Awake() {
		this._animation = this.modelTransform.gameObject.GetComponent<Animation>();
		this._mainCamera = Camera.main.transform;
		this.tempRotate = this.modelTransform.eulerAngles;
		// The original limits are kept because minimum and maximum are swapped on alternate right
		// clicks.
		this.tempMinNum = this.minimum;
		this.tempMaxNum = this.maximum;
		// Durations of 1 or more are clamped to 1.
		this.duration = this.duration >= 1f ? 1f : this.duration;		
	}
	
	// Use this for initialization
	void Start () {
		// SwapCube adds to this list, so the list must exist before SwapCube runs.
		this.cubeIndexList = new List<int>();
	}
		
  	/// <summary>
    /// Swaps the cube.
    /// </summary>
    private void SwapCube()
    {
        if (this.cubeAll.Length < 2)
        {
            return;
        }
        for (int i = 0; i != this.cubeAll.Length; i++)
        {
            this.cubeIndexList.Add(i);
        }
        int index1 = 0;
        int index2 = 0;
        while (true)
        {
            index1 = UnityEngine.Random.Range(0, this.cubeIndexList.Count);
            if (index2 != index1) break;
            index2 = index1;
        }
		this.moveTransform = this.cubeAll[index2];
		this.targetTransform = this.cubeAll[index1];
		// offsetPos is the gap from the mover's right anchor to the target's left anchor, and Move
		// closes that gap.
		this.offsetPos = this.targetTransform.GetLeftPosition() - this.moveTransform.GetRightPosition();
    }
	
    private void Move()
    {
		// As curMoveTime goes from 0 to 1, each axis runs from targetLeft - offsetPos to
		// targetLeft. SwapCube must have set both cubes first.
		this.tempX = Mathf.Lerp(this.targetTransform.GetLeftPosition().x - this.offsetPos.x, this.targetTransform.GetLeftPosition().x, this.curMoveTime);
		this.tempY = Mathf.Lerp(this.targetTransform.GetLeftPosition().y - this.offsetPos.y, this.targetTransform.GetLeftPosition().y, this.curMoveTime);
		this.tempZ = Mathf.Lerp(this.targetTransform.GetLeftPosition().z - this.offsetPos.z, this.targetTransform.GetLeftPosition().z, this.curMoveTime);
		this.moveTransform.transform.position = new Vector3(this.tempX, this.tempY, this.tempZ);
    }
	
	/// <summary>
	/// Shake
	/// </summary>
	private void Shake() {
		this.curShakeTime += Time.deltaTime;
		// Fires once per shakeDuration seconds and sets the camera's y to sin(time) * factor,
		// times a sign multiplier that alternates on each firing.
		if(this.curShakeTime > this.shakeDuration) {
			this.curShakeTime = 0f;
			this.tempPosY = Mathf.Sin(Time.time) * this.factor * this.dirFactor;
			this._mainCamera.position = new Vector3(this._mainCamera.position.x, this.tempPosY, this._mainCamera.position.z);
			this.dirFactor *= -1f;
		}
	}
	
	#endregion
	
	// Update is called once per frame
	void Update () {
		if(this.isShake) {
			this.Shake();
		}
		if(Input.GetMouseButtonUp(2)) {
			// Even click counts play action0 and odd ones play action1, each with its speed set
			// just before playing.
			switch(this.clickCount % 2) {
			case 0:
				this._animation[this.action0].speed = this.action0_speed;
				this._animation.Play(this.action0);
				break;
			case 1:
				this._animation[this.action1].speed = this.action1_speed;
				this._animation.Play(this.action1);
				break;
			}
			this.clickCount++;
		}
		if(this.isControl && Input.GetMouseButtonUp(1)) {
			// Blocks further right clicks until the slide timer below expires.
			this.isControl = false;
			switch(this.rightClickCount % 2) {
			case 0:
				this.minimum = this.tempMinNum;
				this.maximum = this.tempMaxNum;
				this.isTime = true;
				break;
			case 1:
				this.minimum = this.tempMaxNum;
				this.maximum = this.tempMinNum;
				this.isTime = true;
				break;
			}
			this.rightClickCount++;
		}
		if(this.isTime) {
			this.curTime += Time.deltaTime;
			// Lerp clamps its factor at 1, so with lerpFactor 2 the model reaches the far limit
			// after 0.5 s and holds there until duration passes. With a duration of 0.5 both
			// happen together.
			this.modelTransform.localPosition = new Vector3(Mathf.Lerp(this.minimum, this.maximum, this.curTime * this.lerpFactor), 0f, 0f);
			if(Time.frameCount % this.showTextFrameCount == 0){
				this._label_info.text = "Position : " + this.modelTransform.localPosition.x.ToString("f0");
			}
		}
		// Resetting here re-enables right clicks, and curTime only advances while isTime is set.
		if(this.curTime > this.duration) {
			this.curTime = 0f;
			this.isTime = false;
			this.isControl = true;
		}
	}
	
	/// <summary>
	/// Left rotate
	/// </summary>
	private void LeftRotate() {
		this.degree += this.addDegree;
		// degree accumulates from the yaw captured in Awake, so each call adds addDegree (30 with
		// defaults) without touching x or z.
		this.modelTransform.eulerAngles = new Vector3(this.tempRotate.x, this.tempRotate.y + this.degree, this.tempRotate.z);
	}
	
	/// <summary>
	/// Right rotate
	/// </summary>
	private void RightRotate() {
		this.degree -= this.addDegree;
		this.modelTransform.eulerAngles = new Vector3(this.tempRotate.x, this.tempRotate.y + this.degree, this.tempRotate.z);
	}
}
