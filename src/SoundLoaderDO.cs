/*
 * Holds the BGM, SFX and EFX dictionaries from enum to clip that AudioProxy fills during init.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundLoaderDO
{
	public Dictionary<AudioBGMType, AudioClip> bgmDictionary;
	public Dictionary<AudioSFXType, AudioClip> sfxDictionary;
	public Dictionary<AudioEFXType, AudioClip> efxDictionary;
	
	public SoundLoaderDO ()
	{
		
	}
}
