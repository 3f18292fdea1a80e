/*
 * Drives the end-of-run score screen. On start it resets the time scale, plays the game-over music
 * if the account allows it, builds a GameEndView, fills its labels from the score properties set
 * beforehand, and wires the view's buttons to the click handlers. On iPhone a spinning loading
 * gear is then shown over the score area while leaderboard data is awaited; on other platforms the
 * connect area is shown at once. The leaderboard callbacks fill the top-five labels and switch the
 * view to the online area through setOnlineLeaderBoard. Pause and resume detach and reattach the
 * button handlers, and OnEnd tears the view down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameOverScreenState : BasicGameState
{
	private const string ID_FB_APP = "YOUR_FACEBOOK_APP_ID";

    public static bool showMission = false;

    /// <summary>
    /// Created in InitializeScene; every listener, label and loading-icon call goes through it, so
    /// it must exist before any of those steps run.
    /// </summary>
    private GameEndView _gameOverView;
    private AudioController m_audioController;
    private EnemyInjuredView m_enemyInjuredView;

    private float count = 0f;

    #region Loading Icon Variables

    /// <summary>
    /// True while the gear should spin; OnUpdate reads it each frame, initialization clears it and
    /// showLoadingIconAndPosition sets it.
    /// </summary>
    private bool l_isLoading;
    /// <summary>
    /// The "LoadingIcon" child that is rotated, while its parent loading object is the one shown,
    /// hidden and repositioned.
    /// </summary>
    private Transform l_cachedTransform;
    /// <summary>
    /// The loading object's position right after the view is built; retrieveHighScores puts the
    /// gear back here after setOnlineLeaderBoard has moved it to zero.
    /// </summary>
    private Vector3 l_scoreAreaPosition;

    #endregion

    public GameOverScreenState( GameStateManager stateManager, PlayerDataController dataController )
            : base( stateManager, dataController )
    {
    }

    #region BasicGameState implementation

    /// <summary>
    /// Set by whoever creates this state before OnStart; InitializePlayerScores reads distance,
    /// totalScore, hits, totalBlood and newHighScore, and totalScore also goes into the share text.
    /// </summary>
    public int initialScore { get; set; }

    public int totalScore { get; set; }
    public int distance { get; set; }
    public int damage { get; set; }
    public int shots { get; set; }
    public int hits { get; set; }
    public int bonusBlood { get; set; }
    public int totalBlood { get; set; }
    public bool newHighScore { get; set; }

    public override void OnStart()
    {
        InitializeScene();
        Debug.Log(_gameOverView.GetLoadingObject().transform.localPosition);
    }

    /// <summary>
    /// Only the button handlers are detached; the view stays up, and OnResume attaches them again.
    /// </summary>
    public override void OnPause()
    {
        RemoveListeners();
    }

    public override void OnResume()
    {
        AddListeners();
    }

    public override void OnUpdate()
    {
        // The turn is 360 degrees per second scaled by frame time, so a 0.5 s frame turns the gear
        // 180 degrees.
        if ( l_isLoading )
        {
            // Rotate the gear indefinitely around its own forward axis
            l_cachedTransform.Rotate( Vector3.forward * Time.deltaTime * 360, Space.Self );
        }
    }

    /// <summary>
    /// Sets the spin flag, visibility and position together so the gear only spins while it is
    /// shown.
    /// </summary>
    private void showLoadingIconAndPosition( bool show, Vector3 pos )
    {
        l_isLoading = show;
        _gameOverView.ShowLoadingObject( show );
        _gameOverView.GetLoadingObject().transform.localPosition = pos;
    }

    public override void OnEnd()
    {
        CleanUpScene();
    }

    #endregion

    protected void CreateVGUI()
    {
        _gameOverView = new GameEndView();
        _gameOverView.CreateGUI();
    }

    /// <summary>
    /// Must run after CreateVGUI because it reads the loading object from the freshly built view.
    /// </summary>
    private void initializeLoadingIconAndValues()
    {

        l_isLoading = false;
        l_scoreAreaPosition = _gameOverView.GetLoadingObject().transform.localPosition;
        l_cachedTransform = _gameOverView.GetLoadingObject().transform.FindChild( "LoadingIcon" ).transform;
    }
    
    // Initialization methods

    protected void InitializeScene()
    {
        // Resets time to normal speed; the gear rotation in OnUpdate depends on Time.deltaTime
        // advancing.
        Time.timeScale = 1;
        initializeAudio();
        CreateVGUI();
        // AddListeners and the score labels need _gameOverView, so CreateVGUI comes first; the
        // leaderboard step follows the loading-icon setup because it shows or hides the gear.
        initializeLoadingIconAndValues();
        AddListeners();
        InitializePlayerScores();
        initializeGameCenterRequests();
        CreateEnemyView();
    }

    private void CreateEnemyView()
    {
    }

	private void initializeGameCenterRequests()
	{
		// On iPhone the gear is shown over the score area while scores are awaited; elsewhere the
		// connect area replaces the score table immediately.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			reportHighScores ();
			retrieveHighScores ();
			reportAchievements ();
		} else {
			setOnlineLeaderBoard(false);
		}
	}

    private void initializeAudio()
    {
        m_audioController = new AudioController();
        m_audioController.Initialize();
        // Music only starts when the player's account has background music enabled.
        if (mDataController.getPlayerAccountData().audioBGMEnabled)
        {
            m_audioController.playBGM(AudioBGMType.GameOver, (ulong)0);
        }
    }

    protected void AddListeners()
    {
        // OnResume calls this again after OnPause removed all handlers through the view.
        _gameOverView.AddPlayClickHandler( OnClickPlay );
        _gameOverView.AddShareClickHandler( OnClickShare );
        _gameOverView.AddStoreClickHandler( OnClickStore );
        _gameOverView.AddAppClickHandler( OnClickApp );
        _gameOverView.AddGameCenterClickHandler( OnClickGameCenter );
        _gameOverView.AddConnectClickHandler( OnClickConnect );
        
    }

    protected void RemoveListeners()
    {
        _gameOverView.RemoveButtonHandlers();
    }

    protected void CleanUpScene()
    {
        // Both score areas are made visible again, player info is reset and the share callback is
        // unsubscribed before the GUI object is destroyed.
        RemoveListeners();
        _gameOverView.ShowScoreArea( true );
        _gameOverView.ShowScoreAreaConnect( true );
        mDataController.resetInfoData();
        cleanNativeDelegates();
        UnityEngine.Object.Destroy( _gameOverView.GUIObject );
    }

	private void cleanNativeDelegates()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// finishedSharing is static, so without this it would keep referring to this state
			// after the screen is gone.
			ShareSocialListener.finishedSharing -= SocialFinishedSharing;
		}
	}

    #region Private methods
    private void InitializePlayerScores()
    {
        _gameOverView.SetLabelDistace( distance );
        _gameOverView.SetLabelBestScore( totalScore );
        _gameOverView.SetLabelHit( hits );
        _gameOverView.SetLabelBloodPoint( totalBlood );
        _gameOverView.ShowHighScore( newHighScore );
        Debug.Log("THERE IS A NEW HIGH SCORE: " + newHighScore);
    }

    #endregion


	#region Common Functions for Game Center and Leaderboards

	private void setOnlineLeaderBoard(bool isOnline)
	{
		// Hides the gear if either the flag or the object's own active state says it is showing,
		// then shows exactly one area: the online table or the connect prompt.
		if(l_isLoading || _gameOverView.GetLoadingObject().activeSelf)
			showLoadingIconAndPosition(false, Vector3.zero);

		
			
		_gameOverView.ShowScoreArea(isOnline);
		_gameOverView.ShowScoreAreaConnect(!isOnline);
		
	}

	#endregion


    #region Click Events

	/// <summary>
	/// Public because OnClickPlay invokes it by name through DoReflection; the RestartState it
	/// builds targets the main menu.
	/// </summary>
	public void ChangeStateNow()
	{
		RestartState restartState = new RestartState( mStateManager, mDataController );
		restartState.state = GAME_STATE.MAINMENU;
		mStateManager.ChangeState( restartState );
	}
    private void OnClickPlay( GameObject go )
    {
		ActivityLoader.Start(ActivityLoader.Style.LightLarge);
		// DateTime.Now.Second is only the seconds part of the clock, 0 to 59.
		static_loading_timing.instance.time_stamp_loading = DateTime.Now.Second;
		Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
		// The switch is deferred 0.1 s and found by the name string, so renaming ChangeStateNow
		// would stop Play from working.
		static_coroutine.getInstance.DoReflection(this, "ChangeStateNow", null, .1f);
    }

    private void OnClickShare( GameObject go )
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			ShareSocial.CreateListener();
			// Removing before adding leaves exactly one subscription however often Share is
			// pressed.
			ShareSocialListener.finishedSharing -= SocialFinishedSharing;
			ShareSocialListener.finishedSharing += SocialFinishedSharing;
			
			SocialParameters();
		}

    }

    private void OnClickStore( GameObject go )
    {
		// PushState keeps this state beneath the weapon menu; OnPause and OnResume detach and
		// reattach the buttons around it.
		mStateManager.PushState( new WeaponMenuState( mStateManager, mDataController ) );
    }

    private void OnClickApp( GameObject go )
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MoreApps.OpenWindow();
		}
	}
    
	private void OnClickGameCenter(GameObject go)
	{
	}
	private void OnClickConnect( GameObject go )
	{
		Debug.Log("Connect");
		// Shows the online area, which hides the gear, then retrieveHighScores shows the gear over
		// it again.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			setOnlineLeaderBoard(true);
			retrieveHighScores();
		}
	}
    #endregion

    #region Social Methods
	private void SocialParameters()
	{

		ShareSocial.OpenSocialMenu("I've Scored " + totalScore + " in RR", "Facebook plugin for Unity iOS", "Unity Plugins", "A sample post from a Unity iOS device", "http://studio.example",
			"http://studio.example/logo.gif", ID_FB_APP, string.Empty);
	}
    #endregion

	private void reportHighScores()
	{

	}
	
	private void reportAchievements()
	{
	
	}

	private void retrieveHighScores()
	{
		// Only shows the gear at the saved score-area position; the retrieve callbacks hide it
		// again through setOnlineLeaderBoard.
		showLoadingIconAndPosition(true, l_scoreAreaPosition);
	}

	#region GameKit Delegates
    
	void MoreAppsFinishedBrowsing ()
	{
	}
    void SocialFinishedSharing()
	{
	}
    
	/// <summary>
	/// Failure path: hides the gear and falls back to the connect area.
	/// </summary>
	void didNotRetrieveHighScores()
	{
	setOnlineLeaderBoard (false);
	}
	
	void onRetrieveScores(List<string> topScores)
	{
		// Labels are filled in order and the rest up to five are blanked, so 3 scores fill labels
		// 0 to 2 and clear 3 and 4.
		for(int i = 0; i < topScores.Count; i++)
			_gameOverView.GetTopScoreLabels()[i].text = topScores[i];
		if(topScores.Count < 5)
		{
			for(int i = topScores.Count; i < 5; i++)
				_gameOverView.GetTopScoreLabels()[i].text = string.Empty;
		}
		setOnlineLeaderBoard(true);
	}
	void onRetrieveScorersName(List<string> topScorers)
	{
		for(int i = 0; i < topScorers.Count; i++)
			_gameOverView.GetTopLabels()[i].text = (i + 1) + " " + topScorers[i];
		if(topScorers.Count < 5)
		{
			for(int i = topScorers.Count; i < 5; i++)
				_gameOverView.GetTopLabels()[i].text = string.Empty;
		}
		setOnlineLeaderBoard(true);
	}
	void onReportAchievementsResponded(List<string> achievementsList)
	{

	}
	
    /// <summary>
    /// These handlers only write the request message or result to the log.
    /// </summary>
    private void FacebookRequestStarted( string message )
    {
        Debug.Log("Facebook Request Message: " + message);
    }

    private  void FacebookGraphRequestResult(object result, string error)
    {

        Debug.Log("Facebook Graph Result: " + result + "Error: " + error);
    }

    private void TwitterRequestStarted( string message )
    {
        Debug.Log("Twitter Request Message: " + message);
    }
    
    private  void TwitterRequestResult(object result)
    {
        Debug.Log("Twitter Request Result" + result);
    }
    #endregion

}
