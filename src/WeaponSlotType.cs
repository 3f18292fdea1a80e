/*
 * Three weapon slots whose explicit values 0, 1 and 2 match zero-based positions.
 */
using UnityEngine;


public enum WeaponSlotType
{
	Slot1 = 0,
	Slot2 = 1,
	Slot3 = 2
}
