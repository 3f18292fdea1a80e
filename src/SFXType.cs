/*
 * Names each sound effect as an enum constant numbered by declaration order from 0, so inserting a
 * member shifts the value of every member after it.
 */
using UnityEngine;


public enum SFXType
{
	SFX_OK,
	SFX_Pause,
	SFX_1991,
	SFX_DryShot,
	SFX_Knife,
	SFX_M4,
	SFX_M92,
	SFX_Mp5,
	SFX_Shotgun,
	SFX_Tar21,

	SFX_Cactus_Impact,
	SFX_Tombstone_Impact,
	SFX_Tree_Impact,
	SFX_GetItem,
	SFX_Gun_Pickup,
	SFX_RightItem,
	SFX_WrongItem,
	
	SFX_Cemetery_Ambience,
	SFX_Cemetery_Drums,
	SFX_Desert_Ambience,
	SFX_Desert_Drums,
	SFX_Jungle_Ambience,
	SFX_Jungle_Drums,
	
	SFX_High_Hit,
	SFX_Low_Hit,
	
	SFX_Cash_Register,
	SFX_Countdown_Beep_Start,
	SFX_Countdown_Beep,
	
	SFX_Knife_Hit,
	SFX_Booster,
	SFX_Swish,
	SFX_WoodenBox,
	SFX_BP_get,
	SFX_BULLET_get,
	SFX_BOOSTER_get,
	SFX_tabSound,
	SFX_Impact,
	SFX_Splat,

	/// <summary>
	/// SFX_Last follows the other 38 members, so its value is 38, which equals their count.
	/// </summary>
	SFX_Last
};
