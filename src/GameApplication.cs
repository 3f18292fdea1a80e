/*
 * Application root that sets up global controllers and drives a GameStateManager. Init warms up
 * shaders, initializes Game Center and caps the frame rate at 60. It then picks the starting
 * state, either from gameState when willForceGameState is set or from the loaded scene's name.
 * Every state is built with the lazily created state manager and player data controller. Update
 * forwards to the current state each frame, and each scene load resets player info data before the
 * manager receives the level index.
 */
using UnityEngine;

[AddComponentMenu("Game/GameApplication")]
public class GameApplication : MainApp<GameApplication> {
	
	public const string SCENE_INTRO = "Intro";
	public const string SCENE_MAIN_MENU = "MainMenu";
	public const string SCENE_GAME = "Game";

    /// <summary>
    /// This signifies whether we will force the loading of the game state
    /// based on the gameState variable
    /// </summary>
    public bool willForceGameState = false;

	/// <summary>
	/// Read by LoadGameState() when the start is forced; the scene-based start overwrites it to
	/// match the scene.
	/// </summary>
	public GAME_STATE gameState = GAME_STATE.INTRO;

	public bool onCheat = false;
    private PlayerDataController _dataController;
	
	public GameStateManager stateManager
	{
		get
		{
			// Created on first access, so any caller of this property gets a manager even before
			// Init.
			if (_stateManager == null)
			{
				_stateManager = new GameStateManager();
			}
			
			return (_stateManager as GameStateManager);
		}
	}
	
	protected PlayerDataController dataController
	{
		get
		{
			// Added as a component on this object on first read and given the cheat flag and
			// system language then, so onCheat must be set before anything first reads this
			// property.
			if(_dataController == null) {
				_dataController = this.gameObject.AddComponent<PlayerDataController>();
				_dataController.initController();
				_dataController.setCheat(onCheat);
				_dataController.setLocale(Application.systemLanguage.ToString());
			}
			
			return _dataController;
		}
	}
	
	public override void Init()
	{
		base.Init();

		// Controllers come first so shader warmup and the frame cap are in place before the first
		// state is entered.
		this.InitGameControllers();
		this.InitGameState();

		static_audiomanager.getInstance.isBGMOn();
	}
	
	private void InitGameControllers()
	{
		Shader.WarmupAllShaders();
		GameCenterManager.Instance.Initialize();
		
		Application.targetFrameRate = 60;
	}

    private void InitGameState()
    {
        if (willForceGameState)
        {
            LoadGameState();
        }
        else
        {
            LoadGameStateBasedOnSceneName();
        }
    }

    private void OnLevelWasLoaded(int level)
    {
        // Player info data is reset before the manager is told about the new level.
        this.dataController.resetInfoData();

        this.stateManager.LoadLevel(level);
    }

    /// <summary>
    /// Loads the state held in the gameState variable
    /// </summary>
    public void LoadGameState()
    {
        LoadGameState(gameState);
    }

    /// <summary>
    /// Loads the specified state
    /// </summary>
    /// <param name="state">The specified state</param>
    public void LoadGameState(GAME_STATE state)
    {
        switch (state)
        {
            case GAME_STATE.INTRO:
                Debug.Log("Intro Loaded");
                stateManager.ChangeState(new IntroSlideState(stateManager, dataController));
                break;
            case GAME_STATE.MAINMENU:
                stateManager.ChangeState(new MainMenuState(stateManager, dataController));
                break;
            case GAME_STATE.GAME:
                stateManager.ChangeState(new GameRunningState(stateManager, dataController));
                break;
            case GAME_STATE.GAMERESTART:
                // A restart is a RestartState whose target is GAME.
                RestartState restart = new RestartState(stateManager, dataController);
                restart.state = GAME_STATE.GAME;

                stateManager.ChangeState(restart);
                break;
            case GAME_STATE.TROPHYPOPUP:
                stateManager.ChangeState(new TrophyPopupState(stateManager, dataController));
                break;
            case GAME_STATE.TROPHYROOM:
                stateManager.ChangeState(new TrophyRoomState(stateManager, dataController));
                break;
            case GAME_STATE.OPTIONS:
                stateManager.ChangeState(new OptionsState(stateManager, dataController));
                break;
            case GAME_STATE.SLOTMACHINE:
                stateManager.ChangeState(new SlotMachineState(stateManager, dataController));
                break;
			case GAME_STATE.GAMEEND:
                stateManager.ChangeState(new GameOverState(stateManager, dataController));
                break;
        }
    }

    private void LoadGameStateBasedOnSceneName()
    {
        Debug.Log("Loaded Level Name: " + Application.loadedLevelName);

        // A scene name matching none of the three constants leaves the state and gameState
        // unchanged.
        switch (Application.loadedLevelName)
        {
            case GameApplication.SCENE_INTRO:
                // Intro performs two changes in order and ends in IntroSlideState.
                stateManager.ChangeState(new IntroSlideShowState(stateManager, dataController));
                stateManager.ChangeState(new IntroSlideState(stateManager, dataController));
                gameState = GAME_STATE.INTRO;
                break;
            case GameApplication.SCENE_MAIN_MENU:
                stateManager.ChangeState(new MainMenuState(stateManager, dataController));
                gameState = GAME_STATE.MAINMENU;
                break;
            case GameApplication.SCENE_GAME:
                // The main camera must carry a noise_controller; noise is switched off before the
                // game state starts.
                Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
                stateManager.ChangeState(new GameRunningState(stateManager, dataController));
                gameState = GAME_STATE.GAME;
                break;
        }
    }
	
	void Update () 
    {
        // Exceptions from a state are logged with their stack trace instead of propagating, so
        // updating resumes on the next frame.
        try
        {
            stateManager.UpdateCurrentState();
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
	
	}
}
