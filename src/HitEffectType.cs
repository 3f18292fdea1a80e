/// <summary>
/// Two outcomes, Hit and Miss, implicitly numbered 0 and 1.
/// </summary>
public enum HitEffectType
{
	Hit,
	Miss
}
