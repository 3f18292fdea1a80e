// Replacement of NGUI (UI library): NGUITools, the one helper the game calls.
public static class NGUITools
{
	// A random whole number from min to max, both included.
	public static int RandomRange(int min, int max)
	{
		if (min >= max) return min;
		return UnityEngine.Random.Range(min, max + 1);
	}
}
