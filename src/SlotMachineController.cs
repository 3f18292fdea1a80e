/*
 * Runs the slot machine bonus screen. Initialize stops all sound effects, creates the view and
 * sets timing values, including a random per-reel speed increment. It then initializes each reel
 * with staggered speed and stop delay. initSpinStart rolls a bonus for every reel and arms each
 * reel to stop there, counting a win only when all rolls match. UpdateState plays a win or lose
 * sound once the last reel's delay has passed, then later dispatches slotMachineSignal with the
 * bonus index, or -1 on a loss.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SlotMachineController : BasicController {
    private SlotMachineView m_slotMachineView;

    private List<Reel> _reels;
    private Transform _slotMachineTrans;
    private float _time;
    private float _reelTimeDelay;
    private float _speed;
    private float _reelSpeedIncr;
    private bool _didWin;
    /// <summary>
    /// Percent thresholds out of 100; the defaults of 42 and 42 leave 16 for None.
    /// </summary>
    public int boosterChance = 42;
    public int bulletsChance = 42;
    private bool _isSpinning;
    private int _bonusIndex;
    private int bonusNum;

    private float _timeElapsed;

	private bool didPlaySound = false;

    public override void Initialize()
    {
		Debug.Log("SlotMachineController Initialize");

		static_audiomanager.getInstance.stop_allsfx();

        base.Initialize();

        // The view must exist before components are cached, and initializeValues must run before
        // setReelValues, which reads _speed, _time, _reelSpeedIncr and _reelTimeDelay.
        initializeSlotView();
        initializeValues();
        initCacheGUIComponents();
        setReelValues(_speed, _time);
    }

    private void initializeValues()
    {
        _timeElapsed = 0;
        _isSpinning = false;
        _didWin = false;
        _time = 0.5f;
        _speed = 2500;
        _reelTimeDelay = 0.5f;
        // The int overload gives 50 to 249, drawn once per Initialize.
        _reelSpeedIncr = UnityEngine.Random.Range(50, 250);
    }

    private void initCacheGUIComponents()
    {
        _slotMachineTrans = m_slotMachineView.getSlotMachineGO().GetComponent<Transform>();
    }

    /// <summary>
    /// This is primarily use to be the entry point of view
    /// </summary>
    public void initializeSlotView()
    {
        m_slotMachineView = new SlotMachineView();
        m_slotMachineView.Initialize();
    }

    private void setReelValues(float speed, float time)
    {
        if (this.m_slotMachineView == null)
        {
           initializeSlotView();
        }

        _reels = this.m_slotMachineView.getReelList();

        for(int i = 0; i < _reels.Count; i++)
        {
            // Example: with an increment of 100, reel 2 gets speed 2500 + 200 = 2700 and a stop
            // delay of 0.5 + 1.0 = 1.5 seconds.
            _reels[i].initValues(speed+i * (_reelSpeedIncr), time+i * (_reelTimeDelay));
        }
    }

    public override void UpdateState()
    {
        if(_isSpinning)
        {
            _timeElapsed += Time.deltaTime;

            // With three reels the sound plays after 0.5 + 0.5 * 3 = 2 seconds; didPlaySound keeps
            // it to once per spin.
            if(_timeElapsed > _time + _reelTimeDelay * _reels.Count && !didPlaySound)
            {
				didPlaySound = true;
                playSFX(_didWin? SFXType.SFX_RightItem : SFXType.SFX_WrongItem);
            }

            // Multiplication binds first, so three reels finish at 0.5 + 0.5 * 3 * 1.5 = 2.75
            // seconds.
            if (_timeElapsed > _time + _reelTimeDelay * _reels.Count*1.5f)
            {
                _isSpinning = false;
                _timeElapsed = 0;

				PlayerSignals.slotMachineSignal.dispatch(_didWin ? _bonusIndex : -1);

            }
        }
    }

    public void initSpinStart()
    {
        // Calls during a spin are ignored.
        if (!_isSpinning)
        {
            _isSpinning = true;
            didPlaySound = false;
            _bonusIndex = -1;
            // A spin starts as a win. The first reel fixes the target, and any later reel with a
            // different roll clears the win.
            _didWin = true;

            for (int i = 0; i < _reels.Count; i++)
            {
                int bonusIndex;
                if (_bonusIndex == -1)
                {
                    _bonusIndex = (int)getRandomBonus();
                    bonusIndex = _bonusIndex;
                }else
                {
                    bonusIndex = (int)getRandomBonus();

                    if (_bonusIndex != bonusIndex)
                    {
                        _didWin = false;
                    }
                }

                _reels[i].startSpinning(bonusIndex);
            }
        }
    }

    private SlotMachineBonusType getRandomBonus()
    {
        // Example with the defaults: 30 gives Booster, 60 gives Bullets (42 to 83) and 90 gives
        // None.
        int num = UnityEngine.Random.Range(0, 100);

        Debug.Log (num);
        if (num < boosterChance)
        {
            return SlotMachineBonusType.Booster;

        } else if (num < boosterChance + bulletsChance)
        {
            return SlotMachineBonusType.Bullets;

        } else
        {
            return SlotMachineBonusType.None;
        }
    }

    public void AddSwitchButtonHandler(UIEventListener.VoidDelegate handler)
    {
        m_slotMachineView.AddSwitchButtonHandler(handler);   
    }
    
    public void RemoveButtonHandlers()
	{
		m_slotMachineView.RemoveButtonHandlers();
	}

    public override void Destroy()
    {
        // Removes only the slot machine root object cached from the view.
        if(this._slotMachineTrans != null)
        {
			UnityEngine.Object.Destroy(this._slotMachineTrans.gameObject);
        }
    }

    public void setSlideAnimation(SlideType type, float time, bool slideIn, object classPtr, string callbackFcn)
    {
        SlideAnimation.setAnimation(m_slotMachineView.getPanelGO(), type, time, slideIn, 0, classPtr, callbackFcn);
    }

    public void setSlideAnimation(SlideType type, float time, bool slideIn)
    {
        setSlideAnimation(type, time, slideIn, null, null);
    }

    //Specific for fading

    public void setFadeAnimation(FadeType type, float time, object classPtr, string callbackFunction)
    {
        FadeAnimation.setAnimation(m_slotMachineView.getPanelGO(), type, time, Color.clear,classPtr, callbackFunction, null, true);
    }

    public void setFadeAnimation(FadeType type, float time)
    {
        setFadeAnimation(type, time, null, null);
    }

    public void DestroyRedBackground()
    {
        if(m_slotMachineView.getBackgroundGO() != null)
        {
            UnityEngine.Object.Destroy(m_slotMachineView.getBackgroundGO());
        }
    }

    private void playSFX(SFXType type)
    {
		static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(type), false);
    }

}
