/// <summary>
/// Five body-part groups, Head at 0 through Tails at 4.
/// </summary>
public enum PartType
{
	Head = 0,
	Arms,
	Legs,
	Body,
	Tails	
}
