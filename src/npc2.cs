/*
 * Makes this object's run new animation loop at a random speed from 1 to 1.5.
 */
using UnityEngine;

public class npc2 : MonoBehaviour {
	// Use this for initialization
	void Start () {
        float speed = Random.Range(1f, 1.5f);
        animation["run new"].speed = speed;
        animation["run new"].wrapMode = WrapMode.Loop;
    }
}
