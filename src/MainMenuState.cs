/*
 * Runs the main menu game state. OnStart builds the gameplay controllers, the menu GUI and the
 * shared background, then starts an intro background fade and a panel fade-in, and OnUpdate drives
 * the tap-anywhere blink and the panel animation each frame. The cameras stay disabled until the
 * fade-in callback turns them back on, and Play is accepted only after the intro fade-out callback
 * sets _isFadeOutFinished. Pressing Play fades the panel and the shared background, then switches
 * to GameRunningState or to InstructionState, which inherits the shared background. The audio and
 * vibration toggles, a social app request with a point bonus, and the cheat buttons update and
 * save player account data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MainMenuState : BasicGameState
{
	/// <summary>
	/// FADEINOUT_INTERVAL is 0.7 s and is shared by the panel fade-in, both Play fade-outs and the
	/// delay before RemoveCheatButton runs.
	/// </summary>
	private const float FADEINOUT_INTERVAL = 0.7f;
	private const float FADEOUT_DURATION = 1f;

	private CommonBackgroundView m_commonBackgroundView;
	/// <summary>
	/// Set only by InitCommonBackGroundView; while it is true, the menu's own background is
	/// destroyed and pushed sub-states are told a shared background exists.
	/// </summary>
	private bool _hasCommonBackground = false;

	private MainMenuView mainMenuView;
	private EnemyController m_enemyController;
	private PlayerController m_playerController;
	private AudioController m_audioController;
	private TerrainController m_terrainController;
	private CameraController g_mainCamera;

	private AudioSource mainMenuClip;
	private IntroBackgroundController m_introBackgroundController;

	private int daysTest = 0;
	/// <summary>
	/// Read once in OnStart from account data and passed to the enemy controller.
	/// </summary>
	bool _inTutorial;

    private UISprite _tapAnywhereSprite;
    private Color _tapAnywhereCachedColor;
    /// <summary>
    /// Phase of the tap-anywhere blink. It runs past 1 up to 1.5 but is clamped to 0..1 for alpha,
    /// so values above 1 hold the sprite fully visible.
    /// </summary>
    private float _tapAnywhereLerpValue;
    /// <summary>
    /// The sign flips between +1 and -1 at each end of the blink, which decides whether the phase
    /// rises or falls.
    /// </summary>
    private float _tapAnywhereLerpMultiplier = 1f;
    private float _tapAnywhereSpeed = 1f;
    private bool _tapAnywhereIsAnimating = false;
 
    private TransformAnimation mainMenuView_Animation;

    /// <summary>
    /// Time.deltaTime is captured once per frame in OnUpdate and used by the blink step.
    /// </summary>
    private float _cachedDeltaTime;

    private FadeAnimation _playFadeAnimation;
    /// <summary>
    /// Together with _isFadeOutFinished this gates OnClickPlay, so the fade-out and the state
    /// change start once and only after the intro background has faded away.
    /// </summary>
    private bool _isPlayClicked;
    private bool _isFadeOutFinished;

    private UISprite _sfxSprite, _bgmSprite, _vibeSprite;
    private string _bgmSpriteNamePrefix = "mm_bgm_";
    private string _sfxSpriteNamePrefix = "mm_soundeffect_";
    private string _VibeSpriteNamePrefix = "mm_vibe_";

    /// <summary>
    /// These cameras are disabled during the panel fade-in and re-enabled by
    /// fadeInAnimationFinished.
    /// </summary>
    private List<Camera> _cameraList = new List<Camera>();
    private string _fogSemiBGGOName = "fog_semibackground";
    private string _playerEnemyGOName = "player_enemy";

    private FadeAnimation commonBGFadeAnimation;
    /// <summary>
    /// Cached in OnStart; it picks whether the shared background fades out or fades to black when
    /// Play is pressed.
    /// </summary>
    private bool ins_didCheckControls;

	public MainMenuState(GameStateManager stateManager, PlayerDataController dataController)
		: base(stateManager, dataController)
	{
	}

	/// <summary>
	/// Order matters here: InitializeScene creates mainMenuView, which InitCheatButtons, the
	/// animation setup and InitializeMainCameras all read.
	/// </summary>
	public override void OnStart()
	{
		Debug.Log("MainMenu Started");
		
		Debug.Log(static_deviceLanguageGetter.getInstance.GetLanguage());
        FlurryManager.FlurryConnect("YOUR_FLURRY_API_KEY");
        
        _inTutorial = mDataController.getPlayerAccountData().inTutorial;
       
		InitializeScene();
		InitCheatButtons();

        InitializeAnimations();
        InitializeMainCameras();

        ins_didCheckControls = mDataController.getPlayerAccountData().ins_didCheckControls;

		// Stop the Activity loader
		ActivityLoader.Stop();

        // Invoked by name after 0.7 s; it hides both cheat buttons whatever InitCheatButtons set.
        static_coroutine.getInstance.DoReflection(this, "RemoveCheatButton", null, FADEINOUT_INTERVAL);
	}

	/// <summary>
	/// Re-registers the button handlers removed in OnPause and replays the panel alpha fade from 0
	/// to 1.
	/// </summary>
	public override void OnResume()
	{
		Debug.Log("OnResume");
		AddListeners();
        mainMenuView_Animation.startAnimation();
	}

	/// <summary>
	/// Removes the handlers and destroys the menu GUI root; the shared background is not touched
	/// here.
	/// </summary>
	public override void OnEnd()
	{
		CleanUpScene();
        stopBGM();
	}

    /// <summary>
    /// Both named objects must exist in the scene, since GetComponent is called directly on the
    /// result of GameObject.Find.
    /// </summary>
    private void InitializeMainCameras()
    {
        _cameraList.Add(GameObject.Find(_fogSemiBGGOName).GetComponent<Camera>());
        _cameraList.Add(GameObject.Find(_playerEnemyGOName).GetComponent<Camera>());
        _cameraList.Add(Camera.mainCamera);

        
        for(int i = 0; i < _cameraList.Count; i++)
        {
            _cameraList[i].enabled = false;
        }
    }

    /// <summary>
    /// Starts the intro background timer, caches the tap-anywhere sprite, then starts the panel
    /// fade-in; all three need mainMenuView to exist.
    /// </summary>
    private void InitializeAnimations()
    {
         initializeFadeOutTransition();
         InitializeTapAnywhereAnimation();
         InitializeFadeInTransition();
    }

    /// <summary>
    /// Adds FadeAnimation components at Play time. The panel fades out in 0.7 s, and the shared
    /// background fades out if controls were already checked or fades to black otherwise, in which
    /// case it is later handed to InstructionState.
    /// </summary>
    private void playFadeOutAnimation()
    {
        _playFadeAnimation = mainMenuView.GetMainMenuPanel().AddComponent<FadeAnimation>();
        _playFadeAnimation.Initialize();
        _playFadeAnimation.setValues(FadeType.FadeOut, FADEINOUT_INTERVAL);
        // Only the panel fade carries the callback, so the state change waits on it and not on the
        // background fade.
        _playFadeAnimation.addCallBack(this, "onPlayFadeAnimationFinished", null, true);


        commonBGFadeAnimation = m_commonBackgroundView.getBackgroundGO().AddComponent<FadeAnimation>();
        commonBGFadeAnimation.Initialize();
        commonBGFadeAnimation.setValues(ins_didCheckControls?FadeType.FadeOut:FadeType.FadeToColor, FADEINOUT_INTERVAL, Color.black);


        _playFadeAnimation.StartAnimation(true, 0f);
        commonBGFadeAnimation.StartAnimation(true, 0f);
    }

    /// <summary>
    /// Blinking stays off until fadeInAnimationFinished. At speed 5, starting from phase 0.1, the
    /// first rise to full alpha takes 0.9 / 5 = 0.18 s.
    /// </summary>
    private void InitializeTapAnywhereAnimation()
    {
        _tapAnywhereIsAnimating = false;

        _tapAnywhereSprite = mainMenuView.GetTapAnywhereGO().GetComponent<UISprite>();
        // The sprite's original colour is cached as the fully visible end of the lerp.
        _tapAnywhereCachedColor = _tapAnywhereSprite.color;

        _tapAnywhereSpeed = 5f;
        _tapAnywhereLerpValue = 0.1f;
    }

    private void InitializeFadeInTransition()
    {
        // Panel alpha goes from 0 to 1 over 0.7 s. OnUpdate advances it each frame through
        // UpdateAnimation, and when it ends it calls fadeInAnimationFinished by name.
        mainMenuView_Animation = new TransformAnimation(mainMenuView.GetMainMenuPanel().transform, FADEINOUT_INTERVAL);
        mainMenuView_Animation.Initialize(mainMenuView.GetMainMenuPanel().transform, FADEINOUT_INTERVAL);
        mainMenuView_Animation.addAlphaAnimation(0f, 1f);
         
        mainMenuView_Animation.addCallBack(this, "fadeInAnimationFinished", null);
        mainMenuView_Animation.startAnimation();

    }

	private void initializeFadeOutTransition()
	{
		// Sets up the intro background over the menu and schedules its 1 s fade-out through
		// StartFade3sec.
		m_introBackgroundController = this.GetSingleComponent<IntroBackgroundController>();
		m_introBackgroundController.Initialize();
        // A loading image left by the previous screen replaces the default sprite once; clearing
        // it afterwards means the next entry falls back to the default.
        if (static_loading_timing.instance.loading_image != string.Empty)
        {
            m_introBackgroundController.getBackgroundSprite().spriteName = static_loading_timing.instance.loading_image;
        }
        static_loading_timing.instance.loading_image = string.Empty;
		m_introBackgroundController.getBackgroundSprite().MakePixelPerfect();
        // These two device model strings start the fade after 0.1 s; every other device waits 3 s.
        if (SystemInfo.deviceModel == "iPhone3,1" || SystemInfo.deviceModel == "iPod3,1")
        {
            static_coroutine.getInstance.DoReflection(this, "StartFade3sec", null, 0.1f);   
        }
        else
        {
            static_coroutine.getInstance.DoReflection(this, "StartFade3sec", null, 3f);
        }
		
	}

    private void InitializeFBAppReqBlinkAnimation()
    {
        // Blink timings of 0.5 and 1.1 are passed to setTime; this runs only when sharing is
        // available.
        mainMenuView.GetFBAppRequestBlinkingAnimation().setTime(0.5f, 1.1f);
        mainMenuView.GetFBAppRequestBlinkingAnimation().StartAnimation(true);
    }

    private void destroyMainMenuBackground()
    {
        // Acts only once a shared background exists; the menu view's own background GameObject is
        // then destroyed if it is present.
        if (_hasCommonBackground)
        {
            Debug.Log("Background destroyed");
            if (mainMenuView.GetBackgroundGO() != null)
            {
                GameObject.Destroy(mainMenuView.GetBackgroundGO());
            }
            
        }
    }

    private void InitializeFBAppRequestConditions()
    {
        // When sharing is unavailable, the request button is hidden instead of blinking.
        if(mDataController.isFacebookShareAvailable())
        {
            InitializeFBAppReqBlinkAnimation();
        }
        else
        {
            mainMenuView.GetFBRequestButton().SetActive(false);
        }
    }



	
	
	public override void OnUpdate()
	{
        // deltaTime must be cached before the blink step reads it.
        _cachedDeltaTime = Time.deltaTime;
        updateTapAnywhereBlinkAnimation();
        mainMenuView_Animation.UpdateAnimation();
		
	}

    /// <summary>
    /// Called by name from the delay scheduled in initializeFadeOutTransition; it fades the intro
    /// background out over 1 s and then reports to fadeOutAnimationFinished.
    /// </summary>
    public void StartFade3sec()
    {
        m_introBackgroundController.setFadeAnimation(
            FadeType.FadeOut,
            1f,
            this,
            "fadeOutAnimationFinished");
    }

    /// <summary>
    /// Runs at the end of the panel fade-in. It starts the blink, turns on the cameras disabled in
    /// InitializeMainCameras, enables noise without shading on the main camera, and sets up the
    /// request button.
    /// </summary>
    public void fadeInAnimationFinished()
    {
        _tapAnywhereIsAnimating = true;
        for (int i = 0; i < _cameraList.Count; i++)
        {
            _cameraList[i].enabled = true;
        }
        Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(true);
        Camera.mainCamera.GetComponent<noise_controller>().ToggleShade(false);
        InitializeFBAppRequestConditions();
    }

    /// <summary>
    /// Unlocks OnClickPlay and removes the intro background.
    /// </summary>
    public void fadeOutAnimationFinished()
    {
        _isFadeOutFinished = true;
        m_introBackgroundController.Destroy();
    }
    
	/// <summary>
	/// Trace at 50 fps (dt 0.02, speed 5): the phase gains 0.1 per frame and goes from 0 to 1 in
	/// about 10 frames, then stays clamped at 1 for about 5 more. On passing 1.5 it is reset to 1
	/// with the sign flipped, falls below 0 in about 10 frames, is reset to 0, and rises again.
	/// </summary>
	public void updateTapAnywhereBlinkAnimation()
    {
        
        if (_tapAnywhereIsAnimating)
        {
            // Bounds are checked before the step, so the phase can overshoot by one frame's step;
            // the reset snaps it back into range.
            if (_tapAnywhereLerpValue > 1.5f || _tapAnywhereLerpValue < 0f)
            {
                _tapAnywhereLerpMultiplier = -_tapAnywhereLerpMultiplier;
                _tapAnywhereLerpValue = _tapAnywhereLerpValue > 1.5f ? 1f : 0f;
            }

            _tapAnywhereLerpValue += _tapAnywhereLerpMultiplier * _cachedDeltaTime * _tapAnywhereSpeed;
            
            float lerpValue = Mathf.Clamp(_tapAnywhereLerpValue, 0f, 1f);
            
            _tapAnywhereSprite.color = Color.Lerp(Color.clear, _tapAnywhereCachedColor, lerpValue);
        }

    }

	/// <summary>
	/// Removes the handlers and fades the panel alpha to 0 over 0.35 s; OnResume restores both.
	/// </summary>
	public override void OnPause()
	{
		Debug.Log("OnPause");
		RemoveListeners();
		TweenAlpha.Begin(mainMenuView.GetMainMenuPanel(), 0.35f, 0f);
	}

	/// <summary>
	/// Order follows the dependencies: the player needs the enemy, and the terrain needs the
	/// player's transform and the trophy count. The player's collider is switched off while on the
	/// menu.
	/// </summary>
	private void InitializeControllers()
	{
		m_enemyController = this.GetSingleComponent<EnemyController>();
		m_enemyController.Initialize(_inTutorial);

		m_playerController = this.GetSingleComponent<PlayerController>();
		m_playerController.Initialize(m_enemyController.GetEnemy());
		m_playerController.pColliderEnable(false);

		this.GetSingleComponent<ObstacleController>().Initialize();

		m_terrainController = this.GetSingleComponent<TerrainController>();
		m_terrainController.Initialize(m_playerController.GetPlayer().transform, mDataController.getTrophyCount());


		m_audioController = this.GetSingleComponent<AudioController>();
		m_audioController.Initialize();
	}

	/// <summary>
	/// The camera controller is initialized last because it needs the player created by
	/// InitializeControllers.
	/// </summary>
	protected void InitializeScene()
	{
		g_mainCamera = Camera.mainCamera.gameObject.GetComponent<CameraController>();
		InitializeControllers();
		CreateGUI();
		InitButtonListeners();
		
		playerMainMenuBGM();
        InitAudio();
		g_mainCamera.Initialize(m_playerController.GetPlayer());
	}

	protected void CleanUpScene()
	{
		RemoveListeners();
		GameObject.Destroy(mainMenuView.GUIObject);
	}

	/// <summary>
	/// The shared background must be created before destroyMainMenuBackground, which checks the
	/// flag that creation sets.
	/// </summary>
	protected void CreateGUI()
	{
		mainMenuView = new MainMenuView();
		mainMenuView.CreateGUI();
		InitCommonBackGroundView();
		destroyMainMenuBackground();
	}

    /// <summary>
    /// Sprite names are the prefix plus "on" or "off"; for example, BGM enabled gives "mm_bgm_on".
    /// The click handlers rebuild the names the same way after each toggle.
    /// </summary>
    private void InitAudio()
    {
        _bgmSprite = mainMenuView.GetBgmButtonGO().GetComponentInChildren<UISprite>();
        _sfxSprite = mainMenuView.GetSfxButtonGO().GetComponentInChildren<UISprite>();
        _vibeSprite = mainMenuView.GetVibeButton().GetComponentInChildren<UISprite>();
        bool bgmEnabled = mDataController.getPlayerAccountData().audioBGMEnabled;
        bool sfxEnabled = mDataController.getPlayerAccountData().audioSFXEnabled;
        bool vibeEnabled = mDataController.getPlayerAccountData().vibeEnabled;

        _bgmSprite.spriteName = _bgmSpriteNamePrefix + (bgmEnabled ? "on" : "off");
        _sfxSprite.spriteName = _sfxSpriteNamePrefix + (sfxEnabled ? "on" : "off");
        _vibeSprite.spriteName = _VibeSpriteNamePrefix + (vibeEnabled ? "on" : "off");
        _vibeSprite.MakePixelPerfect();
        mDataController.initAudio();
    }

	public void InitCommonBackGroundView()
	{
		m_commonBackgroundView = new CommonBackgroundView();
		m_commonBackgroundView.CreateGUI();
		_hasCommonBackground = true;
	}

	/// <summary>
	/// Called on start and again on every resume, after RemoveListeners has cleared the view's
	/// handlers.
	/// </summary>
	protected void InitButtonListeners()
	{
		mainMenuView.AddPlayClickHandler(new UIEventListener.VoidDelegate(OnClickPlay));
		mainMenuView.AddMultiplayerClickHandler(new UIEventListener.VoidDelegate(OnClickMultiplayer));
		mainMenuView.AddBGMClickHandler(new UIEventListener.VoidDelegate(OnClickBGM));
		mainMenuView.AddSFXClickHandler(new UIEventListener.VoidDelegate(OnClickSFX));
		mainMenuView.AddVibeBClickHandler(new UIEventListener.VoidDelegate(OnClickVibe));
        mainMenuView.AddFBRequestClickHandler(new UIEventListener.VoidDelegate(OnFbRequestButtonClicked));
	}

    public void RemoveCheatButton()
    {
        mainMenuView.GetAddBloodPoint().SetActive(false);
        mainMenuView.GetTrophyEnd().SetActive(false);
    }

	/// <summary>
	/// Cheat buttons are shown and wired only when onCheat returns true; otherwise they are hidden
	/// and no handler is added.
	/// </summary>
	protected void InitCheatButtons()
	{
	
		bool showCheatButtons = mDataController.onCheat();
		mainMenuView.GetAddBloodPoint().SetActive(showCheatButtons);
		mainMenuView.GetTrophyEnd().SetActive(showCheatButtons);
		if(!showCheatButtons)return;

		

		mainMenuView.AddSetTrophytButtonClickHandler(new UIEventListener.VoidDelegate(OnClickTophy));
		mainMenuView.AddBloodPointButtonClickHandler(new UIEventListener.VoidDelegate(OnClickBP));
	}
	
	protected void AddListeners()
	{
		InitButtonListeners();
	}

	protected void RemoveListeners()
	{
		mainMenuView.RemoveButtonHandlers();
	}

    public void Disable_Controller()
    {
    }
	/// <summary>
	/// Ignored until the intro background fade has finished, and ignored after the first accepted
	/// press.
	/// </summary>
	private void OnClickPlay(GameObject go)
	{
        if (_isFadeOutFinished && !_isPlayClicked)
        {
            Skillz.Active = false;
            _isPlayClicked = true;
            playFadeOutAnimation();
        }
	}

    private void OnClickMultiplayer(GameObject go)
    {
        Skillz.StartSkillzActivity();
    }

    /// <summary>
    /// toggleAudioBGM returns the new setting, which picks the sprite; the change is saved
    /// immediately.
    /// </summary>
    private void OnClickBGM(GameObject go)
    {
        Debug.Log("OnClickBGM");
        bool isBGM = mDataController.toggleAudioBGM();
        _bgmSprite.spriteName = _bgmSpriteNamePrefix + (isBGM ? "on" : "off");
        static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_OK), false);
        mDataController.saveAccountData();
    }

    private void OnClickSFX(GameObject go)
    {
        Debug.Log("OnClickSFX");
        bool isSFX = mDataController.toggleAudioSFX();
        _sfxSprite.spriteName = _sfxSpriteNamePrefix + (isSFX ? "on" : "off");
        static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_OK), false);
        mDataController.saveAccountData();
    }

    private void OnClickVibe(GameObject go)
    {
        Debug.Log("OnClickVibe");
        bool isVibe = mDataController.toggleVibe();
        _vibeSprite.spriteName = _VibeSpriteNamePrefix + (isVibe ? "on" : "off");
        _vibeSprite.MakePixelPerfect();
        static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_OK), false);
        mDataController.saveAccountData();
    }

    /// <summary>
    /// Runs when the panel's Play fade ends and rereads ins_didCheckControls from account data. If
    /// it is set, the game starts and the shared background is destroyed; otherwise
    /// InstructionState takes over and receives the shared background view.
    /// </summary>
    public void onPlayFadeAnimationFinished()
    {
        static_coroutine.getInstance.DoReflection(this, "Disable_Controller", null, 5f);
        if(mDataController.getPlayerAccountData().ins_didCheckControls)
        {
            GameRunningState gameRunningState = new GameRunningState(this.mStateManager, this.mDataController);
            mStateManager.ChangeState(gameRunningState);
            GameObject.Destroy(m_commonBackgroundView.CommonBackgroundGO);
        }
        else
        {
            InstructionState iState = new InstructionState(mStateManager, mDataController);
            iState.m_commonbackgroundView = m_commonBackgroundView;
            mStateManager.ChangeState(iState);
        }
    }

    /// <summary>
    /// Acts only on press-down. It pushes the store on top of the menu and passes on the
    /// shared-background flag.
    /// </summary>
    private void OnClickStore(GameObject go, bool pressed)
    {
        if (pressed)
        {

            Debug.Log(pressed);
            mainMenuView.ShowStoreTapped(false);
            StoreState storeState = new StoreState(mStateManager, mDataController);
            if (_hasCommonBackground)
            {
                storeState.setHasCommonBackground();
            }
            mStateManager.PushState(storeState);
        }
	}

    private void OnClickTrophyRoom(GameObject go)
    {
        Debug.Log("OnClickTrophyRoom");
        TrophyRoomState trophyRoomState = new TrophyRoomState(mStateManager, mDataController);
        if (_hasCommonBackground)
        {
            trophyRoomState.setHasCommonBackground();
        }
        mStateManager.PushState(trophyRoomState);
	}

    private void OnClickReward(GameObject go)
	{
		mStateManager.PushState (new CreditState (mStateManager, mDataController));
	}

    /// <summary>
    /// Pushes options on top of the menu, which keeps the menu on the stack; the flag is passed
    /// when a shared background exists.
    /// </summary>
    private void OnClickOptions(GameObject go)
    {
        OptionsState optionState = new OptionsState(mStateManager, mDataController);
        if (_hasCommonBackground)
        {
            optionState.setHasCommonBackground();
        }
        mStateManager.PushState(optionState);
	}

    private void OnClickHowToPlay(GameObject go)
    {
    }

    /// <summary>
    /// Unlocks the first 24 keys of trophyKeyList (tophyDictCount minus 1), counting each one that
    /// was locked. The episode is set to Soul and the counter is stored modulo 5, so 3 plus 9 newly
    /// unlocked gives 12, stored as 2.
    /// </summary>
    private void OnClickTophy(GameObject go)
    {
        Debug.Log("EPISODE: " + mDataController.getEpisode().ToString() + "\r\nTROPHY COUNT: " + mDataController.getTrophyCount());
		
        Dictionary<string, TrophyDC> tophyDict = new Dictionary<string,TrophyDC>();
		tophyDict = mDataController.getPlayerAccountData().trophyDict;
        List<string> trophyKeyList = new List<string>();
		trophyKeyList = mDataController.getPlayerAccountData().trophyKeyList;

        TrophyType currentEpisode = mDataController.getPlayerAccountData().currentEpisode;
        int currentEpisodeTrophyCounter = mDataController.getPlayerAccountData().episodeTrophyCounter;
        // trophyKeyList must hold at least 24 keys, each present in trophyDict, or the indexing
        // throws.
        int tophyDictCount = 25;

        for (int i = 0; i < tophyDictCount-1; i++)
        {
            string key = trophyKeyList[i];
            if (tophyDict[key].isLocked)
            {
                tophyDict[key].isLocked = false;
                currentEpisodeTrophyCounter++;
            }
            
        }

		mDataController.setEpisode(TrophyType.Soul);
        mDataController.setEpisodeTrophyCounter(currentEpisodeTrophyCounter % 5);
        Debug.Log("EPISODE: " + mDataController.getEpisode().ToString() + "\r\nTROPHY COUNT: " + mDataController.getTrophyCount());
	}

    private void OnClickBP(GameObject go)
    {
		mDataController.addBloodPoints(100000);
    }

    private void playerMainMenuBGM()
    {
        static_audiomanager.getInstance.play_bgm(AudioReference.getInstance.getBGMPath(BGMType.BGM_MainMenu));
    }

    /// <summary>
    /// Stops the music only when the BGM setting is off; otherwise it is not stopped here.
    /// </summary>
    private void stopBGM()
    {
        if(!mDataController.getPlayerAccountData().audioBGMEnabled)
        {
            m_audioController.stopBGM();
        }
    }

    private void OnFbRequestButtonClicked(GameObject go)
    {
        // The notified flag is set before the request and regardless of its result.
        mDataController.getPlayerAccountData().ins_didNotifyAppRequest = true;
        CoroutineUtility.StartCoroutineStatic(ProcessFbRequest(go));
    }

    /// <summary>
    /// On iPhone and Android, the button handlers are removed while the request dialog is open and
    /// restored after it closes, whether or not it succeeded. On other platforms the bonus is
    /// granted without a dialog.
    /// </summary>
    private IEnumerator ProcessFbRequest(GameObject go)
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            RemoveListeners();
            yield return CoroutineUtility.StartCoroutineStatic(Facebook.PresentWebDialogRequest("Try Playing Red Revenge", "Red Revenge"));
            if (Facebook.lastResult.success)
            {
                fbRequestSuccessful();
            }
            AddListeners();
        }
        else
        {
            fbRequestSuccessful();
        }
    }

    /// <summary>
    /// Grants FBAppRequestBPBonus, counts the request and stamps its time, then retires the button
    /// before saving. The blink stops, the sprite is swapped, the button moves to (395, -230, 0),
    /// and its UIButton and collider are disabled so it cannot be pressed again.
    /// </summary>
    private void fbRequestSuccessful()
    {
        long fbAppRequestBPBonus = mDataController.getPlayerInfoData().FBAppRequestBPBonus;
        mDataController.getPlayerAccountData().fbAppRequestCounter++;
        mDataController.addBloodPoints(fbAppRequestBPBonus);
        mDataController.getPlayerAccountData().lastTimeFBAppRequest = DateTime.Now;

        mainMenuView.GetFBAppRequestBlinkingAnimation().StartAnimation(false);
        mainMenuView.GetFBAppRequestBlinkingAnimation().gameObject.SetActive(false);
        UISprite s = mainMenuView.GetFBRequestButton().transform.FindChild("SpriteBloodSplat_Smile").GetComponent<UISprite>();

        s.spriteName = "fbar_invited";
        s.MakePixelPerfect();
        mainMenuView.GetFBRequestButton().transform.localPosition = Vector3.down * 230f + Vector3.right * 395f;
        mainMenuView.GetFBRequestButton().GetComponent<UIButton>().enabled = false;
        mainMenuView.GetFBRequestButton().collider.enabled = false;
        mDataController.saveAccountData();


    }
}
