/*
 * The game's one sound player, kept across scene loads. Music plays on the AudioSource of
 * g_instance_parent, loaded by resource path and looped; sound effects play on AudioSources of a
 * child object, a free one reused or a new one added, and play_sfx hands the source back. With
 * music or effects switched off, nothing new is heard: the source is still set up and handed back,
 * and what was playing stops. Switching music on again plays the music that play_bgm last asked
 * for, unless stop_bgm stopped it.
 */
using UnityEngine;

public class static_audiomanager
{
	private static static_audiomanager _instance = null;
	public static static_audiomanager getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new static_audiomanager();
			}
			return _instance;
		}
	}

	public GameObject g_instance_parent;

	private GameObject _sfxParent;
	private bool _bgmOn = true;
	private bool _sfxOn = true;
	// Music was asked for by play_bgm and not stopped since.
	private bool _bgmPlaying;

	private static_audiomanager()
	{
		g_instance_parent = new GameObject("static_audiomanager");
		GameObject.DontDestroyOnLoad(g_instance_parent);
		g_instance_parent.AddComponent<AudioSource>().loop = true;

		_sfxParent = new GameObject("sfx");
		_sfxParent.transform.parent = g_instance_parent.transform;
	}

	private AudioSource bgmSource
	{
		get { return g_instance_parent.GetComponent<AudioSource>(); }
	}

	public void play_bgm(string path)
	{
		AudioSource bgm = bgmSource;
		bgm.Stop();
		bgm.clip = Resources.Load(path) as AudioClip;
		bgm.loop = true;
		bgm.volume = 1f;
		_bgmPlaying = true;
		if (_bgmOn)
		{
			bgm.Play();
		}
	}

	public void stop_bgm()
	{
		_bgmPlaying = false;
		bgmSource.Stop();
	}

	public AudioSource play_sfx(AudioClip clip, bool loop = false)
	{
		AudioSource source = null;
		foreach (AudioSource s in _sfxParent.GetComponents<AudioSource>())
		{
			if (!s.isPlaying)
			{
				source = s;
				break;
			}
		}
		if (source == null)
		{
			source = _sfxParent.AddComponent<AudioSource>();
		}
		source.clip = clip;
		source.loop = loop;
		source.volume = 1f;
		if (_sfxOn)
		{
			source.Play();
		}
		return source;
	}

	public void play_sfx_delayed(AudioClip clip, float delay)
	{
		static_coroutine.getInstance.DoReflection(this, "play_sfx", new object[] { clip, false }, delay);
	}

	public void stop_allsfx()
	{
		foreach (AudioSource s in _sfxParent.GetComponents<AudioSource>())
		{
			s.Stop();
		}
	}

	public bool isBGMOn()
	{
		return _bgmOn;
	}

	public void setBGMOn(bool flag)
	{
		_bgmOn = flag;
		AudioSource bgm = bgmSource;
		if (!flag)
		{
			bgm.Stop();
		}
		else if (_bgmPlaying && !bgm.isPlaying)
		{
			bgm.Play();
		}
	}

	public void setSFXOn(bool flag)
	{
		_sfxOn = flag;
		if (!flag)
		{
			stop_allsfx();
		}
	}

	public bool toggleBGM()
	{
		setBGMOn(!_bgmOn);
		return _bgmOn;
	}

	public bool toggleSFX()
	{
		setSFXOn(!_sfxOn);
		return _sfxOn;
	}
}
