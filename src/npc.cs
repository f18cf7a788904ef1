/*
 * Chases the player: a first stumble makes the active chaser trail behind, and a second stumble
 * inside the follow window makes it catch the player and trigger death. After the window it drifts
 * back until something resets followTime. ResetNpc must run first to choose curNpc.
 */
using UnityEngine;
using System.Collections;

public class npc : MonoBehaviour {
    public static npc self;

    public float followDistance = 2;
    public float monsterDisappearTime = 20;

    public GameObject monsterNpcs;
    public GameObject humanNpcs;
	private GameObject curNpc;

    GameObject myPlayer;
    Transform playerTransform;

	Transform tr;
	Vector3 targetLoc;
	float followTime;
	float catchTime;
	float disappearDistance;
	
	smoothfollow cameraScript;
	player playerScript;
	
	void Awake() {
		self = this;
	}
	
	// Use this for initialization
	void Start() {
        playerTransform = player.self.transform;
        tr = transform;
		cameraScript = Camera.mainCamera.GetComponent<smoothfollow>();
		playerScript = playerTransform.gameObject.GetComponent<player>();
    }
	
	public void OnStumble() {
		// followTime is ahead of Time.time only during the trailing window.
		if(followTime > Time.time) {
			followTime = 0;
			Catch();
		}else{
			curNpc.SetActiveRecursively(true);
			Follow();
		}
	}
	
	void Follow() {
		StartCoroutine(ExecuteFollow() );
	}
	
	IEnumerator ExecuteFollow() {
		followTime = 0;
		// Yielding a number waits one frame, not that many seconds.
		yield return 2;
		followTime = Time.time + monsterDisappearTime;
		while (followTime > Time.time) {
			if (cameraScript.height > 0)
			{
				tr.position = playerTransform.position - playerTransform.forward * followDistance;
				tr.LookAt(playerTransform);
			}
			yield return 1;
		}
		disappearDistance = followDistance;
		// Runs until followTime is set to 0 by a catch, ResetValue, Disappear or a new follow.
		while (followTime > 0) {
			// Moves back 0.5 units per second up to 5; from the default 2 that takes 6 seconds.
			disappearDistance = disappearDistance + Time.deltaTime * 0.5f;
			disappearDistance = disappearDistance > 5 ? 5 : disappearDistance;
			tr.position = playerTransform.position - playerTransform.forward * disappearDistance;
			tr.LookAt(playerTransform);
			yield return 1;
		}
	}
	
	void Catch() {
		StartCoroutine(ExecuteCatch());
	}
	
	IEnumerator ExecuteCatch() {
		yield return 2;
		catchTime = 0;
		while(catchTime <= 1) {
			// At 5 per second the lerp factor passes 1 within about a fifth of a second, leaving
			// the chaser on the player.
			catchTime = catchTime + Time.deltaTime * 5;
			tr.position = Vector3.Lerp(tr.position, playerTransform.position, catchTime);
			tr.LookAt(playerTransform);
			yield return 1;
		}
		buttoncontrol.self.death();
        player.self.EatMy();
		curNpc.SetActiveRecursively(false);
	}
	
	public void ResetValue() {
		followTime = 0;
		curNpc.transform.localPosition = Vector3.zero;
		// With followTime cleared, OnStumble starts a fresh follow instead of a catch.
		OnStumble();
	}
	
	public void Disappear() {
		followTime = 0;
		curNpc.SetActiveRecursively(false);
		curNpc.transform.localPosition = Vector3.up * 1000;
	}

    public void ResetNpc() {		
		if(PersistValues.CurrentCharacter == 3){
			monsterNpcs.SetActiveRecursively(false);
			humanNpcs.SetActiveRecursively(true);
			curNpc = humanNpcs;
		}else{
			monsterNpcs.SetActiveRecursively(true);
			humanNpcs.SetActiveRecursively(false);
			curNpc = monsterNpcs;
		}
	}
}
