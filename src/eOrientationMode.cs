/// <summary>
/// Orientation mode choice between NODE (0) and TANGENT (1).
/// </summary>
public enum eOrientationMode
{
	NODE,
	TANGENT
}
