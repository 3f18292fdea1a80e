/// <summary>
/// Numbers eleven music entries from zero; BGM_Last equals 11, their count.
/// </summary>
public enum BGMType
{
	BGM_Cemetery = 0,
	BGM_Cemetery_v2,
	BGM_Desert,
	BGM_Desert_v2,
    BGM_Jungle,
	BGM_MainMenu,
	BGM_SlotMachine,
	
	BGM_Jungle_Ambience,
	BGM_Desert_Ambience,
	BGM_Cemetery_Ambience,
	BGM_Ending_v2,
	
	BGM_Last
}
