/*
 * Lazily creates one shared instance that maps SFX and BGM enum values to resources under fixed
 * folders. SFX clips are loaded up front, while BGM entries keep only the path string. The play
 * methods look up a value and pass it to static_audiomanager's play calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioReference
{
	#region Singleton
	private static AudioReference instance = null;
	public static AudioReference getInstance 
	{ 
		get
		{
			if (instance == null)
			{
                Debug.Log("AudioReference Not Initialized");
				instance = new AudioReference();
            }
			return instance;
		}
    }
	
	string sfxPath = "Audio/Revised/SFX/";
	string bgmPath = "Audio/Revised/BGM/";
	
	AudioReference()
	{
		if(audioClipDict == null)
		{
			setSFXDictionary();
		}
		if(bgmDict == null)
		{
			setBGMDictionary();
		}
	}
	#endregion
	
	#region Constructor
	
	private Dictionary<SFXType, AudioClip> audioClipDict;
	private Dictionary<BGMType, string> bgmDict;
	
	#endregion
	
	public AudioClip getSFXClip(SFXType type)
	{
		if(audioClipDict == null)
		{
			setSFXDictionary();
		}
		return audioClipDict[type];
	}
	
	public string getBGMPath(BGMType type)
	{
		if(bgmDict == null)
		{
			setBGMDictionary();
		}
		return bgmDict[type];
	}
	
	public void playBGM (BGMType type)
    {
		static_audiomanager.getInstance.play_bgm(getBGMPath(type));
	}
	
	public AudioSource playSFX(SFXType type, float delay=0)
	{
		AudioSource source = static_audiomanager.getInstance.play_sfx(getSFXClip(type),false);
		// The delay is applied only when the returned source is already playing; PlayDelayed then
		// restarts it after delay seconds.
		if(delay > 0 && source.isPlaying)
		{
			source.PlayDelayed(delay);
		}
		return source;
	}
	
	private void setBGMDictionary()
	{
		bgmDict = new Dictionary<BGMType, string>();
		
		// Keys are the enum values 0 to 10, each mapped to bgmPath plus that value's name. This
		// assumes the enum's first 11 members are numbered 0 to 10.
		for(int sum=11,i=0;i<sum;i++)
		{
            Debug.Log(bgmPath + ((BGMType)i).ToString());
			bgmDict.Add((BGMType)i, bgmPath+((BGMType)i).ToString());
		}
	}
	
	private void setSFXDictionary()
	{
		audioClipDict = new Dictionary<SFXType, AudioClip>();
		
		for(int sum = 38,i=0;i<sum;i++)
		{
			audioClipDict.Add((SFXType)i, Resources.Load(sfxPath+((SFXType)i).ToString()) as AudioClip);
		}
	}
}
