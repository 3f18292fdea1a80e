/**
 * Game can be played in various levels each with different difficulty
 */
public enum PLAY_LEVEL
{
	NULL = 0,
	EASY,
	MEDIUM,
	HARD,
	EXTREME
}
