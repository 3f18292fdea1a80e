/*
 * Slot machine bonus kinds; None is 0, so a default value means no bonus.
 */
using UnityEngine;

public enum SlotMachineBonusType{
	None = 0,
	Booster,
	Bullets
}
