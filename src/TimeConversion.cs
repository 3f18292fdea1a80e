/*
 * Time spans between two DateTimes (a minus b).
 */
using System;

public static class TimeConversion
{
	public const double DAYS_TO_MS = 24.0 * 60 * 60 * 1000;

	public static double getTimeDifferenceinMS(DateTime a, DateTime b)
	{
		return (a - b).TotalMilliseconds;
	}

	public static float getTimeDifferenceinSecs(DateTime a, DateTime b)
	{
		return (float)(a - b).TotalSeconds;
	}
}
