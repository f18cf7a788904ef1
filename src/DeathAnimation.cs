/*
 * Sets and replays animation clips each time the object is enabled. With isNotParameter, each
 * default clip runs at half speed and only the first is played; otherwise every "Take 001" plays
 * once at double speed.
 */
using UnityEngine;

public class DeathAnimation : MonoBehaviour
{
	
	public Animation[] anis;
	public bool isNotParameter;
	private string animationName = "Take 001";
	// Use this for initialization
	void Start () {
		if(isNotParameter)
		{
			foreach(Animation tmpANi in anis)
			{
				tmpANi[tmpANi.clip.name].speed = 0.5f;
			}
			return;
		}
		
		foreach(Animation ani in anis)
		{
			ani[animationName].speed = 2;
			ani[animationName].wrapMode = WrapMode.Once;
		}
	}
	
	void OnEnable()
	{
		if(isNotParameter)
		{
			anis[0].Play(anis[0].clip.name);
			return;
		}
		
		foreach(Animation ani in anis)
		{
			ani.Play(animationName);
		}
	}
}
