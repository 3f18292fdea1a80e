/// <summary>
/// Declares a bool check and a void check-and-unlock step, both on PlayerInfoDO.
/// </summary>
public interface ITrophy {
	
	void checkAndUnlock (PlayerInfoDO playerData);
	bool checkRequirement (PlayerInfoDO playerData);
}
