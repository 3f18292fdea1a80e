/*
 * Acts as a loading state between runs. On start it shows an intro background that survives the
 * scene load, silences audio and schedules a reload of the game scene. After the scene loads, it
 * changes to a fresh running state or to the main menu, depending on the state property.
 */
using UnityEngine;
public class RestartState : BasicGameState
{
	private EnemyController m_enemyController;
	private PlayerController m_playerController;
	private WorldGenerator m_worldGenerator;
	private AudioController m_audioController;
	private CameraController g_mainCamera;
	
	private const string SCREENSHOT_SPRITE = "ScreenShot";
	private const string SCREENSHOT_NAME = "rr_ss";		
	private UISprite loadingSprite;
	private IntroBackgroundController m_introBackgroundController;
	private bool _inTutorial =false;
	
	public RestartState(GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController)
	{
		
	}
	
	/// <summary>
	/// Chooses the destination and must be set before the state starts: OnStart uses it to pick the
	/// delay, and InitializeScene uses it to pick the branch. Any value other than GAME or MAINMENU
	/// leads to no state change after the load.
	/// </summary>
	public GAME_STATE state
	{
		get;
		set;
	}
	
	public void LoadLevelNow()
	{
		Application.LoadLevel(GameApplication.SCENE_GAME);
	}
	
	public override void OnStart()
	{
		initializeBackground();
		// The two listed device model strings and main-menu returns reload after 0.1 s, while
		// every other case waits 4.0 s with the loading background up. LoadLevelNow is scheduled
		// by its name string, so renaming it breaks the reload.
		if(SystemInfo.deviceModel == "iPhone3,1" || SystemInfo.deviceModel == "iPod3,1" || state == GAME_STATE.MAINMENU) 
		{
			static_coroutine.getInstance.DoReflection(this,"LoadLevelNow",null,0.1f);
		}
		else 
		{
			static_coroutine.getInstance.DoReflection(this,"LoadLevelNow",null,4.0f);
		}
	}
	
	public override void OnSceneLoad()
	{
		_inTutorial = mDataController.getPlayerAccountData().inTutorial;
		InitializeScene();
	}
	
	private void initializeBackground()
	{
		m_introBackgroundController = this.GetSingleComponent<IntroBackgroundController>();
		m_introBackgroundController.Initialize();
		// Kept alive across Application.LoadLevel so the background stays visible while the game
		// scene loads.
		Object.DontDestroyOnLoad(m_introBackgroundController.GetBackgroundView());
		// Both the music and all sound effects are stopped before the loading background is shown.
		static_audiomanager.getInstance.stop_bgm();
		static_audiomanager.getInstance.stop_allsfx();
		m_introBackgroundController.GetBackgroundView().GetComponentInChildren<UISprite>().enabled = true;
		// Records the current background sprite name on the shared static_loading_timing instance.
		static_loading_timing.instance.loading_image =m_introBackgroundController.getBackgroundSprite().spriteName;
		// With CameraClearFlags.Color the camera clears to its solid background colour each frame
		// instead of keeping earlier contents.
		m_introBackgroundController.GetBackgroundView().GetComponentInChildren<Camera>().clearFlags = CameraClearFlags.Color;
	}
	
	public void fadeInAnimationFinished()
	{
		
	}
	
	private void setRandomScreenShotImage()
	{
		int screenShotNum = UnityEngine.Random.Range(0, 4);
		switch(screenShotNum)
		{
		case 0:
			loadingSprite.spriteName = SCREENSHOT_NAME + 1;
			break;
		case 1:
			loadingSprite.spriteName = SCREENSHOT_NAME + 2;
			break;
		case 2:
			loadingSprite.spriteName = SCREENSHOT_NAME + 3;
			break;
		case 3:
			loadingSprite.spriteName = SCREENSHOT_NAME + 4;
			break;
		}
	}
	
	
	
	private void InitializeControllers()
	{
		m_enemyController = this.GetSingleComponent<EnemyController>();
		m_enemyController.Initialize(_inTutorial);
		
		m_playerController = this.GetSingleComponent<PlayerController>();
		m_playerController.Initialize(m_enemyController.GetEnemy());
		
		m_audioController = this.GetSingleComponent<AudioController>();
		m_audioController.Initialize();
		
		g_mainCamera = Camera.mainCamera.gameObject.GetComponent<CameraController>();
		g_mainCamera.Initialize(m_playerController.GetPlayer());
		
	}
	
	protected void InitializeScene()
	{
		// The property is read again here after the load; this works because the same state object
		// is still current.
		if(state == GAME_STATE.GAME)
		{
			RestartGame();
		}
		else if(state == GAME_STATE.MAINMENU)
		{
			BackToMainMenu();
		}
	}
	
	private void RestartGame()
	{
		// When Skillz.Active is set, the next state is GameRunningMultiState, otherwise
		// GameRunningState; both receive the same manager and data controller.
		if (Skillz.Active)
		{
			GameRunningMultiState gameRunningMultiState = new GameRunningMultiState(mStateManager, mDataController);
			mStateManager.ChangeState(gameRunningMultiState);
		}
		else
		{
			GameRunningState gameRunningState = new GameRunningState(mStateManager, mDataController);
			mStateManager.ChangeState(gameRunningState);
		}

	}
	
	private void BackToMainMenu()
	{
		MainMenuState mainMenuState = new MainMenuState(mStateManager, mDataController );
		mStateManager.ChangeState(mainMenuState);
	}
	
	public override void OnEnd()
	{
		Debug.Log("CALLED BY WHO");
	}
}
