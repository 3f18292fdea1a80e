/// <summary>
/// Three positions numbered left 0, right 1, center 2, so center comes last.
/// </summary>
public enum CharacterPosition
{
	left = 0,
	right,
	center
}
