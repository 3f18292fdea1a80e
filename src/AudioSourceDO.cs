/*
 * Holds AudioProxy's three AudioSources plus the BGM and EFX queue lists and indices; BGM queue
 * play starts enabled and EFX queue play starts disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioSourceDO
{
	public AudioSource bgmAudioSource;
	public AudioSource sfxAudioSource;
	public AudioSource efxAudioSource;
	
	public bool enableBGMQueuePlay = true;
	public List<AudioBGMType> bgmQueueList;
	public int bgmQueueIndex;
	
    public List <AudioEFXType> efxQueueList;
    public bool enableEFXQueuePlay;
    public int efxQueueIndex;
	
	public AudioSourceDO ()
	{

	}
}
