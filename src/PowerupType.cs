/// <summary>
/// Two powerups: Speedup at 0 and Shield at 1.
/// </summary>
public enum PowerupType
{
	Speedup = 0,
	Shield
}
