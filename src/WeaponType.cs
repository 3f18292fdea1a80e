/*
 * Seven weapon kinds with explicit values running from Knife at 0 to Sniper at 6.
 */
using UnityEngine;

public enum WeaponType
{
	Knife = 0,
	Shuriken = 1,
	Shotgun = 2,
	Handgun = 3,
	Assult = 4,
	MachineGun = 5,
	Sniper = 6	
};
