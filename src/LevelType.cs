/// <summary>
/// LevelType enum refers to [Forest, Desert, Cemetery]
/// </summary>
public enum LevelType
{
	None = 0,
	Forest,
	Desert,
	Cemetery
}
