/// <summary>
/// Endpoint mode choice: AUTO (0), AUTOCLOSED (1) or EXPLICIT (2).
/// </summary>
public enum eEndPointsMode
{
	AUTO,
	AUTOCLOSED,
	EXPLICIT
}
