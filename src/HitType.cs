/*
 * Numbers seven body regions, from Head at 0 to LowerBody at 6.
 */
using UnityEngine;

public enum HitType
{
	Head = 0,
	ArmLeft,
	ArmRight,
	LegLeft,
	LegRight,
	UpperBody,
	LowerBody
}
