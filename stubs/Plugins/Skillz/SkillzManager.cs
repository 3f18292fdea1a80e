// Stand-in for the Skillz SDK's manager: only its terrain numbers, as a match message gives them (see Skillz.cs).
public class SkillzManager
{
	public enum TerrainType { FOREST = 1, DESERT = 2, CEMETERY = 3 }
}
