/// <summary>
/// Starts at 1, so each value equals its day number; default(RewardType) is 0, which names no
/// member.
/// </summary>
public enum RewardType
{
	Day1 = 1,
	Day2,
	Day3,
	Day4,
	Day5
}
