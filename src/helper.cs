/*
 * Math helpers.
 */
using System.Collections.Generic;
using UnityEngine;

public static class helper
{
	/// <summary>
	/// Point at t (0 to 1) on the Bezier curve of degree n whose control points are given in order,
	/// worked out by repeated linear interpolation between neighbouring points.
	/// </summary>
	public static Vector2 apply_bezier_n(float t, List<Vector2> points)
	{
		Vector2[] p = points.ToArray();
		for (int n = p.Length - 1; n > 0; n--)
		{
			for (int i = 0; i < n; i++)
			{
				p[i] = p[i] * (1f - t) + p[i + 1] * t;
			}
		}
		return p[0];
	}
}
