/// <summary>
/// Wrap mode choice between ONCE (0) and LOOP (1).
/// </summary>
public enum eWrapMode
{
	ONCE,
	LOOP
}
