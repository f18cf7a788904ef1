/*
 * Keeps label references for coins, distance and score on the result screen, but its OnEnable
 * fills none of them.
 */
using UnityEngine;

public class ResultStat : MonoBehaviour {
	public UILabel coinLabel;
	public UILabel distanceLabel;
	public UILabel scoreLabel;
	
	void OnEnable(){
	}
}
