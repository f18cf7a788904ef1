/*
 * Deactivates the start object 0.3 seconds after any trigger contact; StopHide cancels a pending
 * hide.
 */
using UnityEngine;
using System.Collections;

public class HideStart : MonoBehaviour
{
	public	static HideStart	self;
	public GameObject start;
	void Awake()
	{
		self = this;
	}
	void OnTriggerEnter(Collider other)
	{
		StartCoroutine("Hide");
	}
	
	IEnumerator Hide()
	{
		yield return new WaitForSeconds(0.3f);
		start.SetActiveRecursively(false);
	}
	
	public void StopHide()
	{
		// Stopping by name works because Hide was started by name.
		StopCoroutine("Hide");
	}
}
