/// <summary>
/// Three bonus kinds plus None, which is last at 3, not 0.
/// </summary>
public enum QTEBonuseType
{
	Booster = 0,
	Bullets,
	Bloodpoints,
	None
}
