/*
 * Holds three transforms assigned in the editor, marking left, right and turn positions, and
 * returns each unchanged through its own getter.
 */
using UnityEngine;

/// <summary>
/// Store information for method trigger
/// </summary>
public class turnBox : MonoBehaviour
{
    public Transform leftPositionTransform;
    public Transform rightPositionTransform;
    public Transform turnPositionTransform;
	
	public Transform GetTurnPosition()
	{
		return turnPositionTransform;
	}
	
	public Transform GetLeftPosition()
	{
		
		return leftPositionTransform;
	}
	
	public Transform GetRightPosition()
	{
		return rightPositionTransform;
	}
}
