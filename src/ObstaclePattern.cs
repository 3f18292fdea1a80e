/// <summary>
/// Seven obstacle patterns numbered 0 to 6, with FULL last.
/// </summary>
public enum ObstaclePattern
{
	SINGLE,
	DOUBLE,
	TRIPLE,
	QUAD,
	FIVE,
	SIX,
	FULL
}
