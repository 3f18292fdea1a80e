/*
 * Runs the results screen after a run, using a GameOverGUIController taken from the scene. OnStart
 * stops the loading spinner, initializes the controller with a 0.5 s fade-in, sends the player's
 * result to the labels and to Skillz, then builds the shared background and removes the
 * controller's own. When the fade-in finishes, OnSceneTransitionFinished either ends a Skillz
 * match by going to the menu and reporting the final score, or attaches the button handlers. Each
 * button either pushes a sub-state over this one or starts fades whose callbacks, named as
 * strings, change state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameOverState : BasicGameState
{
    private GameOverGUIController _gameOverGuiController;
	private CommonBackgroundView m_commonBackgroundView;

    /// <summary>
    /// Set once InitCommonBackGroundView has built the shared background; pushed sub-states are
    /// told about it and destroyGameOverBackground checks it.
    /// </summary>
    private bool _hasCommonBackground;

    public GameOverState( GameStateManager stateManager, PlayerDataController dataController ) 
        : base( stateManager, dataController )
    {
    }

    #region Unity lifecycle

    public override void OnStart()
    {

		// Stops any loading spinner still running when this state begins.
		ActivityLoader.Stop();

        InitializeState();
        setPlayerScores();
        InitCommonBackGroundView();

    }

    #endregion
    
    private void InitializeState()
    {
        _gameOverGuiController = GetSingleComponent<GameOverGUIController>();
        _gameOverGuiController.Initialize();
        // OnSceneTransitionFinished is a string callback, so it must stay public under that name;
        // buttons are only attached once it runs, so clicks during the fade-in reach none of this
        // state's handlers.
        _gameOverGuiController.setSceneAnimation( FadeType.FadeIn,0.5f, this, "OnSceneTransitionFinished" );
		static_audiomanager.getInstance.stop_allsfx();
    }

	private  void InitCommonBackGroundView ()
	{
		m_commonBackgroundView = new CommonBackgroundView();
		
		m_commonBackgroundView.CreateGUI();
		
		_hasCommonBackground = true;
		// Runs only after the flag is set, since destroyGameOverBackground does nothing while it
		// is false.
		destroyGameOverBackground();
	}
    #region Scene Animation

    private void destroyGameOverBackground()
    {
        if ( _hasCommonBackground )
        {
            Debug.Log( "Background destroyed" );
            // The controller may have no background object, so the destroy is skipped in that
            // case.
            if ( _gameOverGuiController.getBackgroundGO() != null )
            {
                GameObject.Destroy( _gameOverGuiController.getBackgroundGO() );
            }
        }
    }
    #endregion
    #region Player scores

    void setPlayerScores()
    {
        PlayerInfoDO playerInfo = mDataController.getPlayerInfoData();
        Debug.LogWarning("GAMEOVER  " + playerInfo.bloodDropBonus + " " + mDataController.getPlayerAccountData().bloodPoints);
        // bloodDropBonus serves as the run's score both here and in the final Skillz report;
        // remainingTime is sent as text under "timeLeft", so 12 becomes "12".
        _gameOverGuiController.setPlayerScores( playerInfo.gameOverType,  playerInfo.remainingTime, playerInfo.bloodDropBonus,
                                               mDataController.getPlayerAccountData().bloodPoints, mDataController.getTrophyCount() );
        Dictionary<string, string> skillzData = new Dictionary<string, string>();
        skillzData.Add("timeLeft", playerInfo.remainingTime.ToString());
        Skillz.ReportStats(playerInfo.bloodDropBonus, skillzData);

    }

    #endregion
    #region Event handlers

    /// <summary>
    /// Called only when no Skillz match is active; the controller's own setup runs before the six
    /// callbacks are attached.
    /// </summary>
    private void AddButtonHandlers()
    {
        _gameOverGuiController.AddButtonHandlers();

        _gameOverGuiController.addPlayAgainButtonClickHandler( onPlayAgainButtonClicked );
        _gameOverGuiController.addShopButtonClickHandler( onShopButtonClicked );
        _gameOverGuiController.addTrophyButtonClickHandler( onTrophyButtonClicked );
        _gameOverGuiController.addOptionsButtonClickHandler( onOptionsButtonClicked );
        _gameOverGuiController.addHomeButtonClickHandler( onHomeButtonClicked );
        _gameOverGuiController.addAppsButtonClickHandler( onAppsButtonClicked );
    }

    private void RemoveButtonHandlers()
    {
        _gameOverGuiController.RemoveButtonHandlers();
    }

    #endregion

    #region Controllers
    private void StartControllers()
    {
        _gameOverGuiController.StartState();
    }

    private void StopControllers()
    {
        _gameOverGuiController.StopState();
    }
    #endregion




    /// <summary>
    /// Music is stopped on leaving; sound effects were already stopped in InitializeState.
    /// </summary>
    public override void OnEnd()
    {
        _gameOverGuiController.Destroy();
        RemoveButtonHandlers();
		static_audiomanager.getInstance.stop_bgm();
    }

    /// <summary>
    /// Pushed states cover this one, so the panel is only hidden and the button handlers stay
    /// attached.
    /// </summary>
    public  override void OnPause()
    {
        _gameOverGuiController.setPanelActive( false );
    }

    public override void OnResume()
    {
        _gameOverGuiController.setPanelActive( true );
    }

    public override void OnUpdate()
    {
    }

    public void OnSceneTransitionFinished()
    {
        // In a Skillz match the buttons never appear: the state switches to the main menu at once,
        // Active is cleared, and bloodDropBonus is reported as the final score.
        if ( Skillz.Active )
        {
            PlayerInfoDO playerInfo = mDataController.getPlayerInfoData();
            ChangeStateNow();
            Skillz.Active = false;
            Dictionary<string, string> finalScore = new Dictionary<string, string>();
            finalScore.Add("score", playerInfo.bloodDropBonus.ToString());
            Skillz.ReportFinalScore(finalScore);
        }
        else
        {
            AddButtonHandlers();
        }
    }

    /// <summary>
    /// Acts only when the shared background exists and the controller has been set up.
    /// </summary>
    public void setHasCommonBackground()
    {
        if ( _hasCommonBackground && _gameOverGuiController != null )
        {
            _gameOverGuiController.DestroyRedBackground();
        }
    }

    public void setCommonBackgroundFadeAnimation(string callbackFunction)
    {
        FadeAnimation fa;
		// AddComponent is tried first with GetComponent as the fallback; either way the fade is
		// reset to black over 0.8 s before the named callback is registered.
		if((fa = m_commonBackgroundView.getBackgroundGO().AddComponent<FadeAnimation>()) == null)
		{
			fa = m_commonBackgroundView.getBackgroundGO().GetComponent<FadeAnimation>();
		}
        fa.Initialize();
        fa.setValues( FadeType.FadeToColor, 0.8f, Color.black );
        fa.addCallBack( this, callbackFunction );

        fa.StartAnimation( true );
    }

    #region Event handlers

    private void onHomeButtonClicked( GameObject go )
    {
        UnityEngine.Debug.Log( "Home Button Clicked" );

        // Handlers go first so a second tap cannot start another pair of animations.
        RemoveButtonHandlers();

        playSFX( SFXType.SFX_OK );

        // Two animations run together: the panel slides down over 0.7 s and then destroys the
        // controller, while the background fades over 0.8 s and then leads to the main menu.
        _gameOverGuiController.setSlideAnimation(SlideType.Down, 0.7f, false, this, "onFirstPlayAgainFadeOutAnimationFinished");
        setCommonBackgroundFadeAnimation("onHomeFadeOutAnimationFinished");

    }

    public  void onFirstPlayAgainFadeOutAnimationFinished()
    {
        _gameOverGuiController.Destroy();
    }

	public void ChangeStateNow()
	{
		RestartState restartState = new RestartState( mStateManager, mDataController );
		restartState.state = GAME_STATE.MAINMENU;
		mStateManager.ChangeState( restartState );
	}
    public  void onHomeFadeOutAnimationFinished()
    {
		ActivityLoader.Start(ActivityLoader.Style.LightLarge);
		static_loading_timing.instance.time_stamp_loading = DateTime.Now.Second;
		Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
		// Deferred 0.1 s and found by name, so ChangeStateNow must stay public under that name.
		static_coroutine.getInstance.DoReflection(this, "ChangeStateNow", null, .1f);
    }
	/// <summary>
	/// Invoked by name 0.5 s after Play Again is tapped.
	/// </summary>
	public void ShowLoading()
	{
		Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
		
		ActivityLoader.Start (ActivityLoader.Style.LightLarge);
	}
    private void onPlayAgainButtonClicked( GameObject go )
    {
        UnityEngine.Debug.Log( "Play Again Button Clicked" );

		RemoveButtonHandlers();
		// The spinner appears 0.5 s after the tap, while the 0.8 s fades are still running.
		static_coroutine.getInstance.DoReflection(this, "ShowLoading", null, .5f);

        playSFX( SFXType.SFX_OK );

        _gameOverGuiController.setFadeAnimation( FadeType.FadeOut, 0.8f );
		// Stores the current seconds field plus one, so at 30 seconds it stores 31.
		static_loading_timing.instance.time_stamp_loading = DateTime.Now.Second + 1;
        setCommonBackgroundFadeAnimation( "onPlayAgainFadeOutAnimationFinished" );
    }

    public void onPlayAgainFadeOutAnimationFinished()
    {
        // change state
        RestartState restartState = new RestartState( mStateManager, mDataController );
        // GAME rather than MAINMENU, so this RestartState targets a new run.
        restartState.state = GAME_STATE.GAME;
        mStateManager.ChangeState( restartState );

    }

    private void onTrophyButtonClicked( GameObject go )
    {
        UnityEngine.Debug.Log( "Trophy Button Clicked" );

        playSFX( SFXType.SFX_OK );

        TrophyRoomState trophyRoomState = new TrophyRoomState( mStateManager, mDataController );
        // The flag is passed on so the pushed state knows the shared background is already
        // present.
        if ( _hasCommonBackground )
        {
            trophyRoomState.setHasCommonBackground();
        }

        mStateManager.PushState( trophyRoomState );
    }

    private void onAppsButtonClicked( GameObject go )
    {
        UnityEngine.Debug.Log( "More Apps Clicked" );

        playSFX( SFXType.SFX_OK );

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MoreApps.OpenWindow();
		}
    }

	void MoreAppsFinishedBrowsing ()
	{
	}
    private void onShopButtonClicked( GameObject go )
    {
        UnityEngine.Debug.Log( "Shop Button Clicked" );

        playSFX( SFXType.SFX_OK );

        StoreState storeState = new StoreState( mStateManager, mDataController );
        if ( _hasCommonBackground )
        {
            storeState.setHasCommonBackground();
        }

        mStateManager.PushState( storeState );
    }

    private void onOptionsButtonClicked( GameObject go )
    {
        UnityEngine.Debug.Log( "Options Button Clicked" );

        playSFX( SFXType.SFX_OK );

        OptionsState optionsState = new OptionsState( mStateManager, mDataController );

        if ( _hasCommonBackground )
        {
            optionsState.setHasCommonBackground();
        }

        mStateManager.PushState( optionsState );
    }
    #endregion

    #region SFX management

    private void playSFX( SFXType type )
    {
        // Looks up the clip for the given type and plays it through the shared audio manager.
        static_audiomanager.getInstance.play_sfx( AudioReference.getInstance.getSFXClip( type ), false );
    }

    #endregion

}
