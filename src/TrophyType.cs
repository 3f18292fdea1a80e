/*
 * Five trophy parts numbered 0 to 4, so zEnumCount gets the value 5, their count.
 */
using UnityEngine;

public enum TrophyType{
	Head = 0,
	Arm = 1,
	Body = 2,
	Leg = 3,
	Soul = 4,
	
	zEnumCount
};
