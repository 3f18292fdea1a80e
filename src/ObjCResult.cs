/// <summary>
/// Pairs a success flag with a message string as one value.
/// </summary>
public struct ObjCResult
{
	public bool success;
	public string message;
}
