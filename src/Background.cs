/*
 * Drifts an object back and forth within a box around its starting local position, reversing each
 * axis on its own when the object leaves that axis's range.
 */
using UnityEngine;

public class Background : MonoBehaviour {

    public float speed = 0.1f;

    public float factorX = 1f;
    public float factorY = 1f;
    public float factorZ = 1f;

    public float lengthX = 5f;
    public float lengthY = 3f;
    public float lengthZ = 2f;

    private Transform mTransform;
    /// <summary>
    /// Captured in Awake, and the bounds are lengthX, lengthY and lengthZ on either side of this
    /// point.
    /// </summary>
    private Vector3 originPos;

    #region MonoBehaviour
    void Awake() {
        this.mTransform = this.transform;

        this.originPos = this.mTransform.localPosition;
    }

    void Update() {
        // Moves only on even frames, so speed is a distance per step rather than per second, and Y
        // moves at half rate.
        if (Time.frameCount % 2 == 0) {
            this.mTransform.Translate(this.speed * this.factorX,
                                      this.speed * this.factorY * 0.5f,
                                      this.speed * this.factorZ);
            // Checked after the move, so the object overshoots by up to one step before the sign
            // flips and brings it back.
            if (this.mTransform.localPosition.x < this.originPos.x - this.lengthX ||
                this.mTransform.localPosition.x > this.originPos.x + this.lengthX) {
                this.factorX *= -1;
            }
            if (this.mTransform.localPosition.y < this.originPos.y - this.lengthY ||
                this.mTransform.localPosition.y > this.originPos.y + this.lengthY) {
                this.factorY *= -1;
            }
            if (this.mTransform.localPosition.z < this.originPos.z - this.lengthZ ||
                this.mTransform.localPosition.z > this.originPos.z + this.lengthZ) {
                this.factorZ *= -1;
            }
        }
    }
    #endregion

    public void SetInactive()
    {
        this.mTransform.gameObject.active = false;
    }
}
