/// <summary>
/// Numbers five item kinds, Knife at 0 through RedsRevenge at 4.
/// </summary>
public enum ItemType
{
	Knife = 0,
	Shuriken,
	Gun,
	ForceField,
	RedsRevenge
}
