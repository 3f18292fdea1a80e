/// <summary>
/// Three results: Win at 0, Lose at 1, TimeUp at 2.
/// </summary>
public enum QTEStatusType
{
	Win = 0,
	Lose,
	TimeUp
}
