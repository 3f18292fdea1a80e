/*
 * Starts a 0.1-second Timer whose signal ends the intro by going to the main menu through a
 * RestartState. On iPhone it also creates an intro background from a prefab and plays a
 * full-screen movie that input can cancel. OnUpdate ticks the timer every frame on every platform.
 * OnEnd destroys the background only on iPhone, the one platform where it was created.
 */
using UnityEngine;

public class IntroState : BasicGameState
{
    private Timer m_videoDelayTimer;
    GameObject _introBackground;
    
	public IntroState(GameStateManager stateManager, PlayerDataController dataController) :  base(stateManager, dataController)
	{
		
	}
	
	public override void OnStart()
	{
        if ( Application.platform != RuntimePlatform.IPhonePlayer)
        {
            m_videoDelayTimer = new Timer();
            m_videoDelayTimer.timeSignal.add(onEndIntro);
            m_videoDelayTimer.setTimer(0.1f);
            m_videoDelayTimer.isEnabled = true;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _introBackground = (GameObject)GameObject.Instantiate(
                Resources.Load("Prefabs/GUI/IntroBackground") as GameObject);
            m_videoDelayTimer = new Timer();
            m_videoDelayTimer.timeSignal.add(onEndIntro);
            m_videoDelayTimer.setTimer(0.1f);
            m_videoDelayTimer.isEnabled = true;
            playIPhoneVideo();
        }
	}
    
    private void playIPhoneVideo()
    {
        Handheld.PlayFullScreenMovie("RRIntro.m4v", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
    }
    
    private void onContinueButtonClicked(GameObject gameObject)
    {
        endIntro();
    }
    
    private void onEndIntro(object obj)
    {
        // The handler detaches itself and turns the timer off, so the signal cannot end the intro
        // a second time.
        if ( m_videoDelayTimer != null && m_videoDelayTimer.timeSignal != null )
        {
            m_videoDelayTimer.timeSignal.remove(onEndIntro);
            m_videoDelayTimer.isEnabled = false;
        }
        endIntro();
    }
    
    private void endIntro()
    {
        // The log runs only in the editor; the move to the main menu below runs on every platform.
        if ( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("On Clicked Pressed");
        }
        RestartState state = new RestartState(mStateManager, mDataController);
        state.state = GAME_STATE.MAINMENU;
        mStateManager.ChangeState(state);
    }

    public override void OnUpdate()
    {
        if ( Application.platform != RuntimePlatform.IPhonePlayer)
        {
            // Both branches of OnStart create the timer, so it is non-null here once OnStart has
            // run.
            m_videoDelayTimer.update();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_videoDelayTimer.update();
        }
        
    }
	
	public override void OnPause()
	{
        
	}
	
	public override void OnResume()
	{

	}
	
	public override void OnEnd()
	{
        destroy();
	}
    
    public void destroy()
    {
        if ( Application.platform == RuntimePlatform.IPhonePlayer)
        {    
            Object.Destroy(_introBackground);
        }
    }
	
}
