/*
 * Shows the multiplayer game-over screen and fills it from PlayerInfoDO. It replaces the screen's
 * own background with a shared background view. After the fade-in finishes and a 2 second delay,
 * it changes to the main menu and reports the score to Skillz. OnStart hides the activity loader
 * before the controller is initialized with its fade callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverMultiState : BasicGameState 
{
    /// <summary>
    /// Set once the shared background exists, and checked before the controller's own background is
    /// destroyed.
    /// </summary>
    private bool  _hasCommonBackground;
    private GameOverMultiGUIController _gameOverMultiGUIController;
    private CommonBackgroundView _commonBackgroundView;

    public GameOverMultiState(GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController) 
    {
    }

    public override void OnStart() 
    {
        //hide activity loader, if it is active
        ActivityLoader.Stop();

        InitializeState();
        SetValues();
        InitCommonBackgroundView();
    }

    void InitializeState()
    {
        _gameOverMultiGUIController = GetSingleComponent<GameOverMultiGUIController>();
        _gameOverMultiGUIController.Initialize();
        // The fade-in calls OnSceneTransitionFinished by name when it ends.
        _gameOverMultiGUIController.SetSceneAnimation(FadeType.FadeIn, 0.5f, this, "OnSceneTransitionFinished");
        static_audiomanager.getInstance.stop_allsfx();
    }

    void SetValues()
    {
        // Passes the game-over type, level score, remaining time, blood-drop bonus and total score
        // straight to the GUI.
        PlayerInfoDO playerInfoDO = mDataController.getPlayerInfoData();
        _gameOverMultiGUIController.SetValues(
                                              playerInfoDO.gameOverType,
                                              playerInfoDO.levelScore,
                                              playerInfoDO.remainingTime,
                                              playerInfoDO.bloodDropBonus,
                                              playerInfoDO.totalScore);
    }

    #region Common Background

    void InitCommonBackgroundView()
    {
        _commonBackgroundView = new CommonBackgroundView();
        _commonBackgroundView.CreateGUI();
        _hasCommonBackground = true;

        DestroyGameOverBackground();
    }

    void DestroyGameOverBackground()
    {
        // The null check avoids destroying a background object that is not present.
        if(_hasCommonBackground && _gameOverMultiGUIController.GetBackgroundGO() != null)
            GameObject.Destroy(_gameOverMultiGUIController.GetBackgroundGO());
    }

    #endregion

    public override void OnEnd() 
    {
        _gameOverMultiGUIController.Destroy();
        static_audiomanager.getInstance.stop_bgm();
    }
    #region Callbacks

    public void OnSceneTransitionFinished()
    {
        // Hands GoToMainMenu to static_coroutine by name, with 2 as the last argument.
        static_coroutine.getInstance.DoReflection(this,"GoToMainMenu", null, 2f);
    }

	public void GoToMainMenu()
	{
		RestartState restartState = new RestartState(mStateManager, mDataController);
		restartState.state = GAME_STATE.MAINMENU;
		mStateManager.ChangeState(restartState);

        // The score is reported right after the state change is requested, using the same data
        // controller.
        ReportScoreToSkillz();
	}

    /// <summary>
    /// The final score is sent as a number with the stats, and again as a string under "score" in
    /// the custom format.
    /// </summary>
    public void ReportScoreToSkillz()
    {
        //Disable any skillz instances after the game.
        Skillz.Active = false;

        PlayerInfoDO playerInfoDO = mDataController.getPlayerInfoData();
        int finalScore = playerInfoDO.totalScore;
        Dictionary<string, string> initialPlayerStats = new Dictionary<string, string>();
        Dictionary<string, string> customScoreFormat = new Dictionary<string, string>();

        initialPlayerStats.Add("initial_score", playerInfoDO.levelScore.ToString());

        // time_score is the part of the total above the level score when enemy life reached zero,
        // and 0 otherwise. For example, a level score of 1200 and a total of 1500 with enemyLife 0
        // give "300".
        if (playerInfoDO.enemyLife <= 0)
        {
            initialPlayerStats.Add("time_score", (playerInfoDO.totalScore - playerInfoDO.levelScore).ToString());
        }
        else
        {
            initialPlayerStats.Add("time_score", 0.ToString());
        }

        customScoreFormat.Add("score", finalScore.ToString());

        Skillz.ReportStats(finalScore, initialPlayerStats);
        Skillz.ReportFinalScore(customScoreFormat);
    }

    #endregion
}
