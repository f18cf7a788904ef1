/*
 * Moves a collected coin toward the player when the magnet is on, or toward the btnCtrl.leftTop
 * marker when the player touches it without the magnet. It then deactivates the coin after a fixed
 * delay, which also ends the movement loop.
 */
using UnityEngine;
using System.Collections;

public class CoinMove : MonoBehaviour
{
	
	private const float magnetDis = 10f;
	private const float disableDis = 20f;
	private const float enableDis = 2f;
	private buttoncontrol btnCtrl;
	private Transform playerLoc;
	public Transform coin;
	public Animation ani;
	private float tmpDis;
	public bool isLeftTopMove;
	private Transform leftTopPos;
	void Awake()
	{
		ani["round"].speed = Random.Range(0.4f,0.8f);
	}
	// Use this for initialization
	void Start () {
		btnCtrl = buttoncontrol.self;
	}
	
	IEnumerator Move()
	{
		playerLoc = btnCtrl.myplayer.transform;
		float factor = 3f;
		while(coin.gameObject.active)
		{
			// The step grows every frame. At 60 fps factor is about 3.17 on the first frame, so
			// the coin covers about 5% of the remaining gap, and a larger share after that.
			factor += Time.deltaTime * 10f;
			coin.position = Vector3.Lerp(coin.position,playerLoc.position,factor * Time.deltaTime);
			yield return 1;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// With the magnet on, any trigger contact starts the pull, without checking which collider
		// entered.
		if(!isLeftTopMove && player.magnet)
		{
			StartCoroutine(Move());
			StartCoroutine("HideMagnetSelf");
		}
		if(isLeftTopMove && !player.magnet && other.gameObject.name == "Player")
		{
			StartCoroutine("MoveLeftTop");
			StartCoroutine("HideSelf");
		}
	}
	
	IEnumerator MoveLeftTop()
	{
		leftTopPos = btnCtrl.leftTop;
		float factor = 1f;
		while(coin.gameObject.active)
		{
			factor += Time.deltaTime * 10f;
			coin.position = Vector3.Lerp(coin.position,leftTopPos.position,factor * Time.deltaTime);
			yield return 1;
		}
	}
	
	IEnumerator HideMagnetSelf()
	{
		yield return new WaitForSeconds(1f);
		gameObject.SetActiveRecursively(false);
	}
	IEnumerator HideSelf()
	{
		yield return new WaitForSeconds(1.2f);
		gameObject.SetActiveRecursively(false);
	}
}
