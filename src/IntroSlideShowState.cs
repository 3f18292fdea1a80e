/*
 * Runs the intro slideshow through a controller component and goes to the main menu through a
 * RestartState when the player skips or the slideshow signals that it has finished. OnStart and
 * OnResume attach the skip handler, start the controller and subscribe to IntroSlideShowFinished.
 * OnPause and OnEnd undo all three, and OnEnd also destroys the controller.
 */
using UnityEngine;

public class IntroSlideShowState : BasicGameState
{
    
    private IntroSlideShowController m_introSlideShowController;

    public IntroSlideShowState(GameStateManager stateManager, PlayerDataController dataController) :  base(stateManager, dataController)
    {
        
    }

    public override void OnStart()
    {
        // The controller must be fetched and initialized first, because every later step calls
        // into it.
        InitializeState();
        AddButtonClickHandlers();
        StartControllers();
        AddSignals();
        // Only OnStart begins the slideshow; resuming restarts the controller but does not start
        // the slideshow again.
        StartIntroSlideShow();
    }

    public override void OnPause()
    {
        RemoveButtonClickHandlers();
        StopControllers();
        RemoveSignals();
    }

    public override void OnResume()
    {
        AddButtonClickHandlers();
        StartControllers();
        AddSignals();
    }

    public override void OnEnd()
    {
        RemoveButtonClickHandlers();
        StopControllers();
        RemoveSignals();
        m_introSlideShowController.Destroy();
    }

    public override void OnUpdate()
    {
        
    }

    private void InitializeState()
    {
        m_introSlideShowController = this.GetSingleComponent<IntroSlideShowController>();
        m_introSlideShowController.Initialize(IntroSlideShowType.Clean);
    }

    private void StartControllers()
    {
        Debug.Log("StartControllers");
        m_introSlideShowController.StartState();
    }

    private void StopControllers()
    {
        Debug.Log("StopControllers");
        m_introSlideShowController.StopState();
    }

    // --------- REMOVE & ADD HANDLERS ---------

    private void AddButtonClickHandlers()
    {
        m_introSlideShowController.AddSkipButtonClickHandler(onClickSkip);
    }

    private void RemoveButtonClickHandlers()
    {
        m_introSlideShowController.RemoveButtonHandlers();
    }

    // --------- REMOVE & ADD SIGNALS  ---------

    private void AddSignals()
    {
        PlayerSignals.IntroSlideShowFinished.add(onIntroEnd);
    }

    private void RemoveSignals()
    {
        PlayerSignals.IntroSlideShowFinished.remove(onIntroEnd);
    }

    // ---------  ACTIONS --------- 

    private void StartIntroSlideShow()
    {
        m_introSlideShowController.StartSlideShow();
    }

    // --------- CALLBACKS ---------
	
	private void onClickSkip(GameObject go)
	{
		moveToMainMenu();
	}

    private void onIntroEnd()
    {
        moveToMainMenu();
    }

    private void moveToMainMenu()
    {
        // Skipping and the natural end both come through here, so the main-menu target is set in
        // one place.
        RestartState state = new RestartState(mStateManager, mDataController);
        state.state = GAME_STATE.MAINMENU;
        mStateManager.ChangeState(state);
    }
}
