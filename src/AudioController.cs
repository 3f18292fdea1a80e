/*
 * Plays the game's audio through an AudioProxy, which Initialize must build before any other call.
 * Music and ambient effects each use one looping AudioSource. In queue mode the current queued
 * music clip plays and a MonoTimer component is armed with its length, and the clip-end handlers
 * step the queue index and re-arm it. Sound effects go to the shared static_audiomanager, and
 * per-type minimum gaps rate-limit them. The helpers at the end pick random weapon sound variants.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioController : BasicController 
{
    private AudioProxy _audioProxy;
    private MonoTimer _bgmTimer;
    private MonoTimer _efxTimer;

    #region controller methods
    /// <summary>
    /// Minimum seconds between plays for each throttled type; a type not in this table is never
    /// throttled. timing_stamp holds the Time.time of the last accepted play and must have the same
    /// keys, because playSFX indexes it whenever timing_sfx has the type.
    /// </summary>
    private Dictionary<AudioSFXType, float> timing_sfx = new Dictionary<AudioSFXType, float>();
    private Dictionary<AudioSFXType, float> timing_stamp = new Dictionary<AudioSFXType, float>();

    public override void Initialize()
    {
        // Repeat calls return here, so Add never meets a duplicate key, which would throw.
        if (isInitialized) return;
        base.Initialize();

        timing_sfx.Add(AudioSFXType.C_WolfHit, 0.08f);
        // A stamp of 0 means the first wolf hit plays as soon as Time.time passes 0.08.
        timing_stamp.Add(AudioSFXType.C_WolfHit, 0);
        initController();
    }

    private void initController()
    {
        _audioProxy = new AudioProxy();
        _audioProxy.init();
    }
    #endregion

    #region bgm
    /// <summary>
    /// The delay goes to AudioSource.Play(ulong), which counts it in samples at 44.1 kHz, not in
    /// seconds. A type missing from bgmDictionary throws KeyNotFoundException.
    /// </summary>
    public void playBGM(AudioBGMType bgmType, ulong delay = 0)
    {
        stopBGM();

        AudioSource bgmAudio = _audioProxy.AudioSourceDO.bgmAudioSource;
        bgmAudio.clip = _audioProxy.SoundLoaderDO.bgmDictionary[bgmType];
        bgmAudio.loop = true;
        bgmAudio.Play( delay );
    }

    /// <summary>
    /// The timer is created only once; later calls just re-arm it for the current queue entry.
    /// </summary>
    public void playQueuedBGM()
    {
        stopBGM();

        if (_audioProxy.AudioSourceDO.enableBGMQueuePlay)
        {
            if (_bgmTimer == null)
                startBGMTimer();
            setBGM();
        }
    }

    private void startBGMTimer()
    {
        _bgmTimer = gameObject.AddComponent<MonoTimer>();
        setBGM();
        _bgmTimer.isEnabled = true;
        // A fresh signal replaces any earlier one, which drops every listener the old signal held.
        _bgmTimer.timeSignal = new Signal<object> ();
        _bgmTimer.timeSignal.add(onBGMClipEnd);
    }

    /// <summary>
    /// Plays the current track and arms the timer for its length in seconds; bgmQueueIndex must be
    /// a valid index into bgmQueueList.
    /// </summary>
    private void setBGM()
    {
        int index = _audioProxy.AudioSourceDO.bgmQueueIndex;
        AudioBGMType bgmType = _audioProxy.AudioSourceDO.bgmQueueList[index];
        _bgmTimer.resetTimer();
        _bgmTimer.setTimer(_audioProxy.SoundLoaderDO.bgmDictionary[bgmType].length);
        playBGM(bgmType);
    }

    private void onBGMClipEnd(object obj)
    {
        // With three tracks at index 2, (2+1)%3 gives 0, which wraps back to the first track; an
        // empty list makes the modulo throw DivideByZeroException.
        _audioProxy.AudioSourceDO.bgmQueueIndex = (_audioProxy.AudioSourceDO.bgmQueueIndex+1)%_audioProxy.AudioSourceDO.bgmQueueList.Count;
        setBGM();
    }

    /// <summary>
    /// After DestroyImmediate, Unity's overloaded == makes _bgmTimer compare equal to null, so a
    /// later playQueuedBGM builds a new timer.
    /// </summary>
    public void stopBGMQueue()
    {
        if (_bgmTimer != null)
        {
            _bgmTimer.isEnabled = false;
            _bgmTimer.timeSignal.remove(onBGMClipEnd);
            GameObject.DestroyImmediate(_bgmTimer);
        }
    }

    /// <summary>
    /// Only the timer stops; the music keeps playing and the queue index is kept.
    /// </summary>
    public void pauseBGMQueue()
    {
        if (_bgmTimer != null)
        {
            _bgmTimer.isEnabled = false;
        }
    }

    public void stopBGM()
    {
        _audioProxy.AudioSourceDO.bgmAudioSource.Stop();
    }

    public void pauseBGM()
    {
        _audioProxy.AudioSourceDO.bgmAudioSource.Pause();
    }
    #endregion
    
    #region sfx
    public void playSFX(AudioSFXType sfxType)
    {
        if (timing_sfx.ContainsKey(sfxType))
        {
            // With a gap of 0.08 and a last stamp of 1.00, a call at 1.05 is dropped and a call at
            // 1.09 plays and moves the stamp to 1.09. Dropped calls leave the stamp unchanged.
            if (timing_stamp[sfxType] + timing_sfx[sfxType] < Time.time)
            {
                timing_stamp[sfxType] = Time.time;
                static_audiomanager.getInstance.play_sfx(_audioProxy.SoundLoaderDO.sfxDictionary[sfxType], false);
            }
        }
        else
        {
            static_audiomanager.getInstance.play_sfx(_audioProxy.SoundLoaderDO.sfxDictionary[sfxType], false);
        }
    }

    public void stopSFX()
    {
        _audioProxy.AudioSourceDO.sfxAudioSource.Stop();
    }

    public void pauseSFX()
    {
        _audioProxy.AudioSourceDO.sfxAudioSource.Pause();
    }

    public void setSFXVolume(float volume)
    {
        _audioProxy.AudioSourceDO.sfxAudioSource.volume = volume;
    }
    #endregion
    #region efx
    /// <summary>
    /// This method doesn't stop the current effect first; it swaps the clip and restarts the loop.
    /// Its delay is also counted in samples.
    /// </summary>
    public void playEFX(AudioEFXType efxType, ulong delay = 0)
    {
        AudioSource efxAudio = _audioProxy.AudioSourceDO.efxAudioSource;
        efxAudio.clip = _audioProxy.SoundLoaderDO.efxDictionary[efxType];
        efxAudio.loop = true;
        efxAudio.Play(delay);
    }

    public void playQueuedEFX()
    {
        stopEFX();

        if (_audioProxy.AudioSourceDO.enableEFXQueuePlay)
        {
            if (_efxTimer == null)
                startEFXTimer();
            setEFX();
        }
    }

    private void startEFXTimer()
    {
        _efxTimer = gameObject.AddComponent<MonoTimer>();
        setEFX();
        _efxTimer.isEnabled = true;
        _efxTimer.timeSignal = new Signal<object>();
        _efxTimer.timeSignal.add(onEFXClipEnd);
    }

    private void setEFX()
    {
        int index = _audioProxy.AudioSourceDO.efxQueueIndex;
        AudioEFXType efxType = _audioProxy.AudioSourceDO.efxQueueList[index];
        _efxTimer.resetTimer();
        _efxTimer.setTimer(_audioProxy.SoundLoaderDO.efxDictionary[efxType].length);
    }

    private void onEFXClipEnd(object obj)
    {
        // Steps through the ambient queue the same way as the music queue, wrapping to index 0
        // after the last entry.
        _audioProxy.AudioSourceDO.efxQueueIndex = (_audioProxy.AudioSourceDO.efxQueueIndex + 1) % _audioProxy.AudioSourceDO.efxQueueList.Count;
        setEFX();
    }

    public void stopEFXQueue()
    {
        if (_efxTimer != null)
        {
            _efxTimer.isEnabled = false;
            _efxTimer.timeSignal.remove(onEFXClipEnd);
            GameObject.DestroyImmediate(_efxTimer);
        }
    }

    public void pauseEFXQueue()
    {
        if (_efxTimer != null)
        {
            _efxTimer.isEnabled = false;
        }
    }

    public void stopEFX()
    {
        _audioProxy.AudioSourceDO.efxAudioSource.Stop();
    }

    public void pauseEFX()
    {
        _audioProxy.AudioSourceDO.efxAudioSource.Pause();
    }
    #endregion

    #region state
    public bool bgmIsPlaying()
    {
        return _audioProxy.AudioSourceDO.bgmAudioSource.isPlaying;
    }

    public bool sfxIsPlaying()
    {
        return _audioProxy.AudioSourceDO.sfxAudioSource.isPlaying;
    }

    public bool efxIsPlaying()
    {
        return _audioProxy.AudioSourceDO.efxAudioSource.isPlaying;
    }
    #endregion

    //prevent dangling refs
    private void destroy()
    {
        if (_bgmTimer != null)
        {
            _bgmTimer.timeSignal.remove(onBGMClipEnd);
        }
        if (_efxTimer != null)
        {
            _efxTimer.timeSignal.remove(onEFXClipEnd);
        }
    }

    public AudioSFXType getRandomKnifeThrowSound()
    {
        // The integer Random.Range excludes its upper bound, so r is 0 to 4 and each of the first
        // five throw sounds is chosen a fifth of the time.
        int r = Random.Range(0, 5);
        AudioSFXType type = AudioSFXType.W_KnifeThrow;
        switch (r)
        {
            case 0: type = AudioSFXType.W_KnifeThrow; break;
            case 1: type = AudioSFXType.W_KnifeThrow2; break;
            case 2: type = AudioSFXType.W_KnifeThrow3; break;
            case 3: type = AudioSFXType.W_KnifeThrow4; break;
            case 4: type = AudioSFXType.W_KnifeThrow5; break;
            case 5: type = AudioSFXType.W_KnifeThrow6; break;

        }
        return type;
    }

    public AudioSFXType getRandomShotgunFireSound()
    {
        // r is 0 or 1, so each of the first two shotgun variants is chosen half the time.
        int r = Random.Range(0, 2);
        AudioSFXType type = AudioSFXType.W_ShotgunFire;
        switch (r)
        {
            case 0: type = AudioSFXType.W_ShotgunFire; break;
            case 1: type = AudioSFXType.W_ShotgunFire2; break;
            case 2: type = AudioSFXType.W_ShotgunFire3; break;

        }
        return type;
    }

    public AudioSFXType getRandomAssultFireSound()
    {
        // As with the shotgun, the upper bound is excluded, so r is 0 or 1.
        int r = Random.Range(0, 2);
        AudioSFXType type = AudioSFXType.W_AssultFireSingle;
        switch (r)
        {
            case 0: type = AudioSFXType.W_AssultFireSingle; break;
            case 1: type = AudioSFXType.W_AssultFireSingle2; break;
            case 2: type = AudioSFXType.W_AssultFireSingle3; break;

        }
        return type;
    }

    public AudioSFXType getRandomLMGFireSound()
    {
        int r = Random.Range(0, 2);
        AudioSFXType type = AudioSFXType.W_MachineGunFire;
        switch (r)
        {
            case 0: type = AudioSFXType.W_MachineGunFire; break;
            case 1: type = AudioSFXType.W_MachineGunFire2; break;

        }
        return type;
    }
}
