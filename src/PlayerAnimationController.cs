/*
 * Plays the player's legacy Unity Animation clips through an AnimationController wrapper. init
 * must run first: it resolves clip names from RedAnimType, assigns layers and wrap modes, adds
 * mixing transforms to the weapon-change clip and creates the hit and firing timers. Callers then
 * request run, jump, fire, hit, weapon-change and death clips. last_animation stops the guarded
 * methods from restarting a clip that is already playing, and the timers clear it when a firing or
 * hit clip is nearly done, so run or jump can start again. update must be called every frame for
 * those timers to fire, and once playedDeadAnimation is set, firing and jumping up are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerAnimationController {
    public string runRef = string.Empty;
    public string changeWeaponRef = string.Empty;
    public string jumpUpRef = string.Empty;
    public string jumpDownRef = string.Empty;

    public string fireShotgunRef = string.Empty;
    public string fireShotgunLeftRef = string.Empty;
    public string fireShotgunRightRef = string.Empty;

    public string fireSmallGunRef = string.Empty;
    public string fireSmallGunLeftRef = string.Empty;
    public string fireSmallGunRightRef = string.Empty;

    public string fireBigGunRef = string.Empty;
    public string fireBigGunLeftRef = string.Empty;
    public string fireBigGunRightRef = string.Empty;

    public string knifeThrowBackRef = string.Empty;
    public string knifeThrowBackLeftRef = string.Empty;
    public string knifeThrowBackRightRef = string.Empty;

    public string knifeThrowRef = string.Empty;
    public string knifeThrowLeftRef = string.Empty;
    public string knifeThrowRightRef = string.Empty;

    public string deathRef = string.Empty;
    public string deathStumbledRef = string.Empty;
    public string deathStoppedRef = string.Empty;

    public string hitRef = string.Empty;

    /// <summary>
    /// Bounds checked against the weight argument of the firing and knife coroutines; minDirection
    /// is the divisor used to turn that weight into a clip weight.
    /// </summary>
    public float minThreshold = -9;
    public float maxThreshold = 9;
    public float minDirection = -45;
    public float maxDirection = 45;
    public float animationPlaybackSpeed = 2;

    /// <summary>
    /// Read only once, inside init, so they must be filled beforehand; recursive entries include
    /// each bone's children and non-recursive entries cover only the bone itself.
    /// </summary>
    public List<Transform> nonRecursiveMix = new List<Transform>();
	public List<Transform> recursiveMix = new List<Transform>();
    public List<Transform> nonMix = new List<Transform>();

    public bool canMove = true;
    private float _delay = 0.5f;
    private Timer _hitTimer;
    private Timer _firingTimer;
    private AnimationController _ac;
    /// <summary>
    /// Name of the last clip started by a guarded method; an empty string means the next request
    /// always plays.
    /// </summary>
    private string last_animation = string.Empty;
	
	private CharacterController _controller;
    public bool playedDeadAnimation;
    public bool playedHitAnimation;

	public Transform weaponChangeMix;
	public Transform firingMix;
    public bool isPaused;
    private bool running_already = false;

    /// <summary>
    /// Order matters: the name fields must be filled before the layer and mixing steps, which index
    /// _ac.anim by those names. Until init runs, update, hit and the firing methods have no timers
    /// to use.
    /// </summary>
    public void init(AnimationController ac)
    {
   		_ac = ac;
        _ac.setWrapMode(WrapMode.Once);
        setReferences();
		setAnimationProperties();
		setAnimationTransformMixes();
        setAnimationTimers();
    }

    private void setAnimationTimers()
    {
        _firingTimer = new Timer();
        _hitTimer = new Timer();
    }

    /// <summary>
    /// The timer is set to 95% of the clip length, so a 0.8 second clip finishes the timer after
    /// 0.76 seconds. The handler is added here and removed again when it fires.
    /// </summary>
    private void setHitTimer(float animLength)
    {
        _hitTimer.setTimer(animLength * 0.95f);
        _hitTimer.isEnabled = true;
        _hitTimer.timeSignal.add(onHitTimeElapsed);
    }

    private void setFiringTimer(float animLength)
    {
        _firingTimer.setTimer(animLength * 0.95f);
        _firingTimer.isEnabled = true;
        _firingTimer.timeSignal.add(onFiringElapsed);
    }

    /// <summary>
    /// Turns the timer into a one-shot: disables it, unsubscribes and resets it, then clears
    /// last_animation so that run or jump will play on its next call.
    /// </summary>
    private void onFiringElapsed(object obj)
    {
        _firingTimer.isEnabled = false;
        _firingTimer.timeSignal.remove(onFiringElapsed);
        _firingTimer.resetTimer();
        last_animation = string.Empty;
    }

    private void onHitTimeElapsed(object obj)
    {
        _hitTimer.isEnabled = false;
        _hitTimer.timeSignal.remove(onHitTimeElapsed);
        _hitTimer.resetTimer();
        last_animation = string.Empty;
    }

    /// <summary>
    /// Only the hit handler is removed here; the firing handler unsubscribes itself when its timer
    /// elapses.
    /// </summary>
    public void removeSignals()
    {
        _hitTimer.timeSignal.remove(onHitTimeElapsed);
    }

    public void update()
    {
        _hitTimer.update();
        _firingTimer.update();
    }

    private void setReferences()
    {
        // Only these thirteen names are filled from RedAnimType; the Left and Right variants keep
        // their empty default.
        runRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.Run);
        changeWeaponRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.ChangingWeapon);
        fireShotgunRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.FiringShotgun);
        fireSmallGunRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.FiringSmallGun);
        fireBigGunRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.Firing);
        knifeThrowRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.KnifeThrow);
        knifeThrowBackRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.KnifeThrowFromBack);
        jumpUpRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.JumpUp);
        jumpDownRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.JumpDown);
        deathRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.Death);
        deathStoppedRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.DeathStopped);
        deathStumbledRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.DeathStumbled);
        hitRef = Cast.enumToStr(typeof(RedAnimType), RedAnimType.Hit);
    }

	private void setAnimationTransformMixes()
	{
		// With mixing transforms, the weapon-change clip animates only the listed bones, while the
		// layer-0 clips drive the rest of the body.
		int l = recursiveMix.Count;
        for (int i = 0; i < l; i++)
			_ac.anim[changeWeaponRef].AddMixingTransform(recursiveMix[i], true);
		
		l = nonRecursiveMix.Count;
		for (int i = 0; i < l; i++)
			_ac.anim[changeWeaponRef].AddMixingTransform(nonRecursiveMix[i], false);
	}

	private void setAnimationProperties()
	{
		// Layer numbers follow Unity's legacy rule that higher layers take weight first, so death
		// on layer 3 overrides weapon change on layer 1 and the movement and firing clips on layer
		// 0.
		_ac.anim[jumpUpRef].layer = 0;
		_ac.anim[jumpDownRef].layer = 0;
		_ac.anim[runRef].layer = 0;
		_ac.anim[fireSmallGunRef].layer = 0;
		_ac.anim[fireShotgunRef].layer = 0;
		_ac.anim[fireBigGunRef].layer = 0;
		_ac.anim[knifeThrowRef].layer = 0;
		_ac.anim[changeWeaponRef].layer = 1;
        _ac.anim[deathRef].layer = 3;
        _ac.anim[deathStumbledRef].layer = 3;
        _ac.anim[deathStoppedRef].layer = 3;

        _ac.anim[deathRef].wrapMode = WrapMode.Once;
        _ac.anim[deathStumbledRef].wrapMode = WrapMode.Once;
        _ac.anim[deathStoppedRef].wrapMode = WrapMode.Once;
        _ac.anim[hitRef].wrapMode = WrapMode.Once;
	}

    /// <summary>
    /// Chooses a clip from the weapon size: SmallGuns plays the small-gun clip, MediumGuns the
    /// shotgun clip, BigGuns the Firing clip and SmallWeapon a random knife throw; any other size
    /// plays nothing. Each played clip starts the firing timer.
    /// </summary>
    public void fireBasedOnSize(WeaponSizeType size, float weight)
    {
        if (!playedDeadAnimation)
        {
            _ac.anim.wrapMode = WrapMode.Once;
            switch (size)
            {
                case WeaponSizeType.SmallGuns:
                    _ac.setAnimation(fireSmallGunRef);
                    setFiringTimer(_ac.anim[fireSmallGunRef].length);
                    break;
                case WeaponSizeType.MediumGuns:
                    _ac.setAnimation(fireShotgunRef);
                    setFiringTimer(_ac.anim[fireShotgunRef].length);
                    break;
                case WeaponSizeType.BigGuns:
                    _ac.setAnimation(fireBigGunRef);
                    setFiringTimer(_ac.anim[fireBigGunRef].length);
                    break;
                case WeaponSizeType.SmallWeapon:
                    throwRandomKnife();
                    break;
                default:
                    break;
            }
        }
    }

    private void throwRandomKnife()
    {
        // The integer overload excludes the upper bound, so this yields 0 or 1, each with equal
        // chance.
        int knifeType = UnityEngine.Random.Range(0, 2);
        switch (knifeType)
        {
            case 0:
                _ac.setAnimation(knifeThrowRef);
                setFiringTimer(_ac.anim[knifeThrowRef].length);
                break;
            case 1:
                _ac.setAnimation(knifeThrowBackRef);
                setFiringTimer(_ac.anim[knifeThrowBackRef].length);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A weight outside the range minThreshold..maxThreshold (-9..9 by default) sets the clip
    /// weight to reverseWeight; a weight inside it sets the weight to 1. Each branch waits for the
    /// cross-fade coroutine to finish before clearing running_already.
    /// </summary>
    IEnumerator fireSmallGun(float weight)
    {
        float normalWeight = setNormalWeight(weight);
        float reverseWeight = setReveseWeight(weight);

        if (weight < minThreshold)
        {
            _ac.anim[fireSmallGunRef].weight = reverseWeight;
            _ac.setAnimation(fireSmallGunLeftRef);
            // Yielding the started coroutine suspends this one until it completes, so
            // running_already is cleared only afterwards.
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(fireSmallGunRef));
            running_already = false;
        }
        else if (weight > maxThreshold)
        {
            _ac.anim[fireSmallGunRef].weight = reverseWeight;
            _ac.setAnimation(fireSmallGunRightRef);
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(fireSmallGunRef));
            running_already = false;
        }
        else
        {
            _ac.anim[fireSmallGunRef].weight = 1;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(fireSmallGunRef));
            running_already = false;
        }
    }

    IEnumerator fireMediumGuns(float weight)
    {
        float normalWeight = setNormalWeight(weight);
        float reverseWeight = setReveseWeight(weight);

        if (weight < minThreshold)
        {
            _ac.anim[fireShotgunRef].weight = reverseWeight;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(fireShotgunRef));
            running_already = false;
        }
        else if (weight > maxThreshold)
        {
            _ac.anim[fireShotgunRef].weight = reverseWeight;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(fireShotgunRef));
            running_already = false;
        }
        else
        {
            // Unlike the small-gun and knife versions, the in-range branch here sets the clip
            // weight to 0 rather than 1.
            _ac.anim[fireShotgunRef].weight = 0;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(fireShotgunRef));
            running_already = false;
        }
    }

    IEnumerator fireBigGun(float weight)
    {
        float normalWeight = setNormalWeight(weight);
        float reverseWeight = setReveseWeight(weight);

        if (weight < minThreshold)
        {
            _ac.anim[fireBigGunRef].weight = reverseWeight;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(fireBigGunRef));
            running_already = false;
        }
        else if (weight > maxThreshold)
        {
            _ac.anim[fireBigGunRef].weight = reverseWeight;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(fireBigGunRef));
            running_already = false;
        }
        else
        {
            _ac.anim[fireBigGunRef].weight = 0;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(fireBigGunRef));
            running_already = false;
        }
    }

    IEnumerator throwKnife(float weight)
    {
        float normalWeight = setNormalWeight(weight);
        float reverseWeight = setReveseWeight(weight);
        // Range(0, 100) gives 0 to 99, so values below 50 pick the side throw and the rest pick
        // the throw from the back, half each.
        int random = UnityEngine.Random.Range(0, 100);
        if (random < 50)
        {
            yield return CoroutineUtility.StartCoroutineStatic(throwKnifeSide(weight, normalWeight, reverseWeight));
        }
        else//Back
        {
            yield return CoroutineUtility.StartCoroutineStatic(throwBackKnife(weight, normalWeight, reverseWeight));
        }
    }

    IEnumerator throwBackKnife(float weight, float normalWeight, float reverseWeight)
    {
        if (weight < minThreshold)
        {
            _ac.anim[knifeThrowBackRef].weight = reverseWeight;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(knifeThrowBackRef));
            running_already = false;
        }
        else if (weight > maxThreshold)
        {
            _ac.anim[knifeThrowBackRef].weight = reverseWeight;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(knifeThrowBackRef));
            running_already = false;
        }
        else
        {
            _ac.anim[knifeThrowBackRef].weight = 1;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(knifeThrowBackRef));
            running_already = false;
        }
    }

    IEnumerator throwKnifeSide(float weight, float normalWeight, float reverseWeight)
    {
        if (weight < minThreshold)
        {
            _ac.anim[knifeThrowRef].weight = reverseWeight;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(knifeThrowRef));
            running_already = false;
        }
        else if (weight > maxThreshold)
        {
            _ac.anim[knifeThrowRef].weight = reverseWeight;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(knifeThrowRef));
            running_already = false;
        }
        else
        {
            _ac.anim[knifeThrowRef].weight = 1;
            yield return CoroutineUtility.StartCoroutineStatic(_ac.anim.WhileCrossFading(knifeThrowRef));
            running_already = false;
        }
    }

    /// <summary>
    /// Returns the weight as a fraction of minDirection, clamped to 0..0.9; for example -27 / -45 =
    /// 0.6.
    /// </summary>
    private float setNormalWeight(float weight)
    {
        return Mathf.Clamp(Mathf.Abs(weight / minDirection), 0, 0.9f);
    }

    /// <summary>
    /// Returns the complement of the normal weight, clamped to 0..0.9; for example 18 / -45 = -0.4,
    /// whose absolute value is 0.4, and |1 - 0.4| = 0.6.
    /// </summary>
    private float setReveseWeight(float weight)
    {
        return Mathf.Clamp(Mathf.Abs(1 - Mathf.Abs(weight / minDirection)), 0, 0.9f);
    }

    /// <summary>
    /// Plays the hit clip directly with Play rather than through setAnimation. The hit timer then
    /// clears last_animation when 95% of the clip has elapsed.
    /// </summary>
    public void hit(WeaponSizeType size)
    {
        _ac.anim.wrapMode = WrapMode.Once;
        _ac.anim.Play(hitRef);
        setHitTimer(_ac.anim[hitRef].length);
    }

    public void death(DeathType deathType)
    {
        // Set before the switch, so any death type other than the two handled below still marks
        // the player dead but plays no clip.
        playedDeadAnimation = true;

        switch (deathType)
        {
            case DeathType.DeathStopped:
                deathStopped();
                break;
            case DeathType.DeathStumbled:
                deathStumbled();
                break;
        }
    }

    public void deathStumbled()
    {
        if (last_animation == deathStumbledRef)
        {
            return;
        }
        last_animation = deathStumbledRef;
        playedDeadAnimation = true;
        // Speed is forced to 1 and every clip is stopped before the stumble clip plays;
        // deathStopped does neither and relies on Play's default behaviour.
        _ac.anim[deathStumbledRef].speed = 1;
        _ac.anim.Stop();
        _ac.anim.Play(deathStumbledRef);
    }

    public void deathStopped()
    {
        if (last_animation == deathStoppedRef)
        {
            return;
        }
        last_animation = deathStoppedRef;
        playedDeadAnimation = true;
        _ac.anim.Play(deathStoppedRef);

    }

    public void changeWeapon()
    {
        // Clearing the guard means the next run or jump call replays its clip after the
        // weapon-change clip on layer 1.
        last_animation = string.Empty;
        _ac.setAnimation(changeWeaponRef);
    }

    public void jumpup()
    {
        if (!playedDeadAnimation && canMove)
        {
            if (last_animation == jumpUpRef)
            {
                return;
            }
            last_animation = jumpUpRef;
            // Disabling the hit timer keeps its handler from clearing last_animation during the
            // jump, so a repeated jumpup call is still ignored.
            _hitTimer.isEnabled = false;
            _ac.setWrapMode(WrapMode.Once);
            _ac.anim.Play(jumpUpRef);
        }
    }

    public void jumpdown()
    {
        // Unlike jumpup, this still plays after death or when canMove is false.
        if (last_animation == jumpDownRef)
        {
            return;
        }
        last_animation = jumpDownRef;
        _ac.setWrapMode(WrapMode.Once);
        _ac.anim.Play(jumpDownRef);
        running_already = false;
    }

    public void run()
    {
        if (last_animation == runRef)
        {
            return;
        }
        last_animation = runRef;
        _ac.setWrapMode(WrapMode.Loop);
        _ac.anim[runRef].speed = 1;
        // The cross-fade lasts 10% of the clip length, so a 0.6 second run clip blends in over
        // 0.06 seconds. StopAll stops clips on every layer, not just layer 0.
        _ac.anim.CrossFade(runRef, _ac.anim[runRef].length * 0.1f, PlayMode.StopAll);
        running_already = true;
    }

    public void stopAnimation()
    {
        isPaused = true;
        running_already = false;
        _ac.anim.Stop();
    }

    public void resumeAnimation()
    {
        isPaused = false;
        running_already = false;
        // No clip is restarted here; clearing last_animation only lets the next run, jump or death
        // call play again.
        last_animation = string.Empty;
    }

    public bool isElapsed(string animRef, float delay)
    {
        // True once the clip's time reaches its length plus delay; for a 1.2 second clip and a
        // delay of 0.5, the clip's time must reach 1.7.
        return _ac.anim[animRef].time >= _ac.anim[animRef].length + delay;
    }
}
