/// <summary>
/// An enumeration that specifies the BGM types of the game
/// </summary>
public enum AudioBGMType
{
	Default 	= 0,
	MainMenu 	= 1,
	WonderfulTale = 2,
	AdrenalineShot = 3,
	Forest		= 4,
	Desert		= 5,
	Village		= 6,
	City		= 7,
	GrassLand	= 8,
	GameOver	= 9
}

/// <summary>
/// An enumeration that specifies the EFX types of the game
/// </summary>
public enum AudioEFXType
{
	Forest,
	Desert,
	City,
	Village,
	Grassland
}

/// <summary>
/// An enumeration that specifies the game types of the game
/// </summary>
public enum AudioGameType
{
	BGM,
	SFX,
	EFX
}

/// <summary>
/// An enumeration that specifies the SFX types of the game
/// </summary>
public enum AudioSFXType
{
	W_KnifeThrow,
	W_KnifeThrow2,
	W_KnifeThrow3,
	W_KnifeThrow4,
	W_KnifeThrow5,
	W_KnifeThrow6,
	W_KnifeChange,
	W_ShotgunFire,
	W_ShotgunFire2,
	W_ShotgunFire3,
	W_ShotgunChange,
	W_ShotgunReload,
	W_AssultFireSingle,
	W_AssultFireSingle2,
	W_AssultFireSingle3,
	W_AssultFireRapid,
	W_AssultFireRapid2,
	W_AssultChange,
	W_AssultReload,
	W_PistolFire,
	W_PistolChange,
	W_PistolReload,
	W_MachineGunFire,
	W_MachineGunFire2,
	W_MachineGunChange,
	W_MachineGunReload,
	W_GeneralChangeWeapon,
	C_RedFootsteps,
	C_RedTrip,
	C_RedHit,
	C_RedJump,
	C_RedDeath,
	C_RedAnnoyed,
	C_WolfAnnoyed,
	C_WolfDeath,
	C_WolfJump,
	C_WolfGrowl,
	C_WolfHurt,
	C_WolfHit,
	FX_Boost,
	FX_Shield,
	FX_AmmoPickup
}
