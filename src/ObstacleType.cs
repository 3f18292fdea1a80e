/// <summary>
/// None is 0, so an unassigned ObstacleType field reads as None.
/// </summary>
public enum ObstacleType
{
	None,
	Destructible,
	Jumpable,
	Indestructible
}
