/// <summary>
/// Two directions: Left at 0 and Right at 1.
/// </summary>
public enum QTEDirectionType
{
	Left = 0,
	Right
}
