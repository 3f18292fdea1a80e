/*
 * Sets up audio at runtime. init records the main camera, attaches three AudioSources to it with
 * default BGM and EFX queues, and then loads the BGM and SFX clips from Resources into
 * dictionaries keyed by enum. The results live in three data objects exposed as properties. The
 * sound loader can only be read from outside, while the source and reference objects can be
 * replaced. All three properties return null until init has run, because no field has an
 * initializer.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioProxy
{
	private SoundLoaderDO _soundLoaderDO;
	private AudioSourceDO _audioSourceDO;
	private AudioReferenceDO _audioReferenceDO;

	public AudioProxy ()
	{
	}
	#region References Properties

	/// <summary>
	/// Read-only, because only initSoundLoader assigns this field.
	/// </summary>
	public SoundLoaderDO SoundLoaderDO {
		get {
			return _soundLoaderDO;
		}
	}

	public AudioSourceDO AudioSourceDO {
		get {
			return _audioSourceDO;
		}
		set {
			_audioSourceDO = value;
		}
	}

	public AudioReferenceDO AudioReferenceDO {
		get {
			return _audioReferenceDO;
		}
		set {
			_audioReferenceDO = value;
		}
	}

	#endregion
	#region Init Method

	/// <summary>
	/// Order matters: initReferences sets the camera that initAudioSource adds components to, while
	/// initSoundLoader uses neither of them. Each call replaces all three data objects and adds
	/// three more AudioSources to the same camera.
	/// </summary>
	public void init ()
	{
		initReferences ();
		initAudioSource ();	// MUST BE RUNNED AFTER INITREFERENCES
		initSoundLoader ();
	}

	private void initReferences ()
	{
		_audioReferenceDO = new AudioReferenceDO ();
		// A main camera must exist when init runs; reading gameObject from a null camera throws.
		_audioReferenceDO.mainCamera = Camera.mainCamera.gameObject;
	}

	private void initSoundLoader ()
	{
		// Every Add throws ArgumentException if the same enum key is added twice, so each key may
		// appear only once in this method.
		_soundLoaderDO = new SoundLoaderDO();
		
		// BGM
		_soundLoaderDO.bgmDictionary = new Dictionary<AudioBGMType, AudioClip> ();
		// Paths are relative to a Resources folder and have no file extension. Resources.Load
		// returns null for a missing asset, and the as AudioClip cast also gives null for an asset
		// that is not a clip, so a bad path stores a null clip here instead of failing.
		_soundLoaderDO.bgmDictionary.Add (AudioBGMType.MainMenu, Resources.Load ("Audio/BGM/loop_94") as AudioClip);
		_soundLoaderDO.bgmDictionary.Add (AudioBGMType.City, Resources.Load ("Audio/BGM/loop_55") as AudioClip);
		_soundLoaderDO.bgmDictionary.Add (AudioBGMType.Forest, Resources.Load ("Audio/BGM/loop_47") as AudioClip);
		_soundLoaderDO.bgmDictionary.Add (AudioBGMType.Village, Resources.Load ("Audio/BGM/loop_103") as AudioClip);
		_soundLoaderDO.bgmDictionary.Add (AudioBGMType.Desert, Resources.Load ("Audio/BGM/loop_17") as AudioClip);
		_soundLoaderDO.bgmDictionary.Add (AudioBGMType.GameOver, Resources.Load ("Audio/BGM/loop_115") as AudioClip);
		_soundLoaderDO.bgmDictionary.Add (AudioBGMType.GrassLand, Resources.Load ("Audio/BGM/loop_46") as AudioClip);

		// SFX
		_soundLoaderDO.sfxDictionary = new Dictionary<AudioSFXType, AudioClip> ();
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_KnifeThrow, Resources.Load ("Audio/SFX/Knife/SFX_KnifeThrow_Swish") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_KnifeThrow2, Resources.Load ("Audio/SFX/Knife/SFX_KnifeThrow_Wish") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_KnifeThrow3, Resources.Load ("Audio/SFX/Knife/SFX_KnifeThrow_Woosh") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_KnifeThrow4, Resources.Load ("Audio/SFX/Knife/SFX_KnifeThrow_Womp") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_KnifeThrow5, Resources.Load ("Audio/SFX/Knife/SFX_KnifeThrow_Womp2") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_KnifeThrow6, Resources.Load ("Audio/SFX/Knife/SFX_KnifeThrow_Womp3") as AudioClip);
		
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_PistolFire, Resources.Load ("Audio/SFX/Handgun/SFX_HandgunFire") as AudioClip);
		// Change and reload share one clip for each gun type, because both entries load the reload
		// file.
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_PistolChange, Resources.Load ("Audio/SFX/Handgun/SFX_HandgunReload") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_PistolReload, Resources.Load ("Audio/SFX/Handgun/SFX_HandgunReload") as AudioClip);
		
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_ShotgunFire, Resources.Load ("Audio/SFX/Shotgun/SFX_ShotgunFire") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_ShotgunFire2, Resources.Load ("Audio/SFX/Shotgun/SFX_ShotgunFire2") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_ShotgunFire3, Resources.Load ("Audio/SFX/Shotgun/SFX_ShotgunFire3") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_ShotgunChange, Resources.Load ("Audio/SFX/Shotgun/SFX_ShotgunReload") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_ShotgunReload, Resources.Load ("Audio/SFX/Shotgun/SFX_ShotgunReload") as AudioClip);
		
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_AssultFireSingle, Resources.Load ("Audio/SFX/Assault/SFX_AssultFireSingle") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_AssultFireSingle2, Resources.Load ("Audio/SFX/Assault/SFX_AssultFireSingle2") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_AssultFireSingle3, Resources.Load ("Audio/SFX/Assault/SFX_AssultFireSingle3") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_AssultFireRapid, Resources.Load ("Audio/SFX/Assault/SFX_AssultFireRapid") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_AssultFireRapid2, Resources.Load ("Audio/SFX/Assault/SFX_AssultFireRapid2") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_AssultChange, Resources.Load ("Audio/SFX/Assault/SFX_AssultReload") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_AssultReload, Resources.Load ("Audio/SFX/Assault/SFX_AssultReload") as AudioClip);
		
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_MachineGunFire, Resources.Load ("Audio/SFX/MachineGun/SFX_LMGFire") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_MachineGunFire2, Resources.Load ("Audio/SFX/MachineGun/SFX_LMGFire2") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_MachineGunChange, Resources.Load ("Audio/SFX/MachineGun/SFX_LMGReload") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_MachineGunReload, Resources.Load ("Audio/SFX/MachineGun/SFX_LMGReload") as AudioClip);

		// General weapon switching reuses the common reload clip.
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.W_GeneralChangeWeapon, Resources.Load ("Audio/SFX/Common/SFX_Reload") as AudioClip);

		// Player
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.C_RedJump, Resources.Load ("Audio/SFX/Player/SFX_Jump_Mario") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.C_RedDeath, Resources.Load ("Audio/SFX/Player/SFX_Hit_BoneCrush") as AudioClip);
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.C_RedHit, Resources.Load ("Audio/SFX/Player/SFX_Hit_Crack") as AudioClip);

		// Enemy
		_soundLoaderDO.sfxDictionary.Add (AudioSFXType.C_WolfHit, Resources.Load ("Audio/SFX/Enemy/SFX_Hit_Spread") as AudioClip);
		
		// EFX
		_soundLoaderDO.efxDictionary = new Dictionary<AudioEFXType, AudioClip> ();
	}
	
	/// <summary>
	/// Builds a new BGM queue with four entries in this order. bgmQueueIndex keeps its default of
	/// 0, so index 0 points at Default.
	/// </summary>
	private void setDefaultBGMQueue ()
	{
		_audioSourceDO.bgmQueueList = new List<AudioBGMType> ();
		_audioSourceDO.bgmQueueList.Add (AudioBGMType.Default);
		_audioSourceDO.bgmQueueList.Add (AudioBGMType.MainMenu);
		_audioSourceDO.bgmQueueList.Add (AudioBGMType.AdrenalineShot);
		_audioSourceDO.bgmQueueList.Add (AudioBGMType.WonderfulTale);
	}

	/// <summary>
	/// Creates an empty EFX queue, and enableEFXQueuePlay keeps its default of false.
	/// </summary>
	private void setDefaultEFXQueue ()
	{
		_audioSourceDO.efxQueueList = new List<AudioEFXType> ();
	}
	
	/// <summary>
	/// Three separate AudioSources on one camera let BGM, EFX and SFX each keep their own clip,
	/// volume and playback without stopping one another.
	/// </summary>
	private void initAudioSource ()
	{
		_audioSourceDO = new AudioSourceDO ();
		_audioSourceDO.bgmAudioSource = _audioReferenceDO.mainCamera.AddComponent<AudioSource> ();
		_audioSourceDO.efxAudioSource = _audioReferenceDO.mainCamera.AddComponent<AudioSource> ();
		_audioSourceDO.sfxAudioSource = _audioReferenceDO.mainCamera.AddComponent<AudioSource> ();
		// Both queue setters write into _audioSourceDO, so they must run after it is created
		// above.
		setDefaultBGMQueue ();
		setDefaultEFXQueue ();
	}
	#endregion
}
