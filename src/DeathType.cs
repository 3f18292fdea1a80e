/// <summary>
/// None is 0, then two death variants, DeathStopped and DeathStumbled.
/// </summary>
public enum DeathType 
{
	None = 0,
	DeathStopped,
	DeathStumbled
}
