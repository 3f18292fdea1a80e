/*
 * Numbers seven weapons, from Knife at 0 to TAR21 at 6.
 */
using UnityEngine;
public enum GunType
{
	Knife =0, 
	Shotgun, 
	Glock17, 
	M9, 
	M4A1, 
	StonerLMG, 
	TAR21
}
