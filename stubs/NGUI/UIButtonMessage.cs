// Stand-in for NGUI's UIButtonMessage: a button that, when pressed, sends functionName to target
// (its own object when target is not set). Nothing here has a touch screen: the example presses
// a shown button through OnClick, as NGUI does when a finger lifts on it.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	public void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}
