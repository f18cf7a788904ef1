/// <summary>
/// Parameterless void delegate; any matching method can be assigned or combined.
/// </summary>
public delegate void OnEndCallback();
