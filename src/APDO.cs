/*
 * String constants naming folder segments of audio resource paths, each ending in a slash so they
 * join directly, e.g. AUDIO_MAIN + AUDIO_SFX + AUDIO_KNIFE gives "Audio/SFX/Knife/".
 */
using UnityEngine;

public class APDO 
{
    public const string AUDIO_MAIN = "Audio/";
    public const string AUDIO_BGM = "BGM/";
    public const string AUDIO_SFX = "SFX/";
    public const string AUDIO_EFX = "EFX/";

    public const string AUDIO_KNIFE = "Knife/";
    public const string AUDIO_SHOTGUN = "Shotgun/";
    public const string AUDIO_HANDGUN = "Handgun/";
    public const string AUDIO_ASSULT = "Assault/";
    public const string AUDIO_MACHINEGUN = "MachineGun/";
    public const string AUDIO_PLAYER = "Player/";
    public const string AUDIO_ENEMY = "Enemy/";
    public const string AUDIO_COMMON = "Common/";
}
