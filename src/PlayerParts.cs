/**
 * Body parts of the player, in the order PlayerWeaponView.initPartList fills its part list.
 */
public enum PlayerParts
{
	LEFTARM = 0,
	RIGHTARM,
	HEAD,
	LEFTLEG,
	RIGHTLEG,
	LOWERBODY,
	UPPERBODY
}
