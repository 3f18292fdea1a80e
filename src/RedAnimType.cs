/// <summary>
/// Gives each animation an explicit integer, running without gaps from 0 to 26: walking and hits,
/// firing by gun size and side, knife throws, jumps, deaths, then weapon change at 26.
/// </summary>
public enum RedAnimType
{
	Walk					= 0,
	Run						= 1,										
	Hit						= 2,
	HitWithGun              = 3,
									
	Firing					= 4,
	FiringSmallGun			= 5,							
	FiringSmallGunLeft		= 6,
	FiringSmallGunRight		= 7,							
	FiringBigGunLeft		= 8,
	FiringBigGunRight 		= 9,						
	FiringShotgun 			= 10,									
	FiringShotgunLeft 		= 11,
	FiringShotgunRight 		= 12,
	
	KnifeThrow 				= 13,
	KnifeThrowLeft 			= 14,
	KnifeThrowRight 		= 15,
	
	KnifeThrowFromBack 		= 16,
	KnifeThrowFromBackLeft 	= 17,
	KnifeThrowFromBackRight = 18,
	
	JumpUp					= 19,
	JumpDown 				= 20,
	
	Death					= 21,
	DeathStopped			= 22,
	DeathStumbled			= 23,
	DeathPistol				= 24,
	DeathBigGun				= 25,
	
	ChangingWeapon			= 26
}
