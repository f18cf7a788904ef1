/*
 * Saves the camera's start position and rotation on Awake, and InitCamera restores both through
 * the static self reference.
 */
using UnityEngine;


public class CameraWander : MonoBehaviour {
    public static CameraWander self;
    Transform tr;
    Vector3 initLoc;
    Quaternion initRot;
    void Awake() {
        tr = transform;
        initLoc = tr.position;
        initRot = tr.rotation;
        self = this;
    }
    public void InitCamera()
    {
        tr.position = initLoc;
        tr.rotation = initRot;
    }
	

}
