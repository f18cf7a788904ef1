/*
 * Sets the playback speed of the animation clip named runName when the object wakes.
 */
using UnityEngine;

public class Npc_a : MonoBehaviour {

    public float runSpeed = 0.3f;

    public string runName = string.Empty;

    #region MonoBehaviour
    void Awake() {
        this.animation[this.runName].speed = this.runSpeed;
    }
    #endregion
}
