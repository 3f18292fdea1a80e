/*
 * Four weapon size classes numbered 0 to 3 in order, with SmallWeapon first.
 */
using UnityEngine;

public enum WeaponSizeType{
	SmallWeapon,
	SmallGuns,
	MediumGuns,
	BigGuns
}
