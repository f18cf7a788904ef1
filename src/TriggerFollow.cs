/*
 * Any trigger entering this object's collider makes smoothfollow.self run setlook.
 */
using UnityEngine;

public class TriggerFollow : MonoBehaviour
{

	void OnTriggerEnter()
	{
		smoothfollow.self.setlook();
	}
}
