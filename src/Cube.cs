using UnityEngine;

public class Cube : MonoBehaviour {

	public Transform leftPosition;
	public Transform rightPosition;
	
	/// <returns>
	/// The left position.
	/// </returns>
	public Vector3 GetLeftPosition() {
		return this.leftPosition.position;
	}
	
	/// <returns>
	/// The right position.
	/// </returns>
	public Vector3 GetRightPosition() {
		return this.rightPosition.position;
	}	
}
