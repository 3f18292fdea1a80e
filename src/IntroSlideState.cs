/*
 * Shows the intro slide view and handles both the skip button and the IntroSlideShowFinished
 * signal. Either way it stores the loading image name and a timestamp in static_loading_timing,
 * removes the SlideShowManager object, turns off camera noise and starts the activity spinner. A
 * delayed call by method name to ChangeState then switches to MainMenuState and stops the spinner.
 * Pausing and ending unsubscribe the signal and the button handlers. After OnEnd, the view's root
 * object is destroyed by a short-delayed call made by name.
 */
using UnityEngine;

public class IntroSlideState : BasicGameState
{
    private IntroSlideView m_introSlideView;

    private GameObject go;
    
    private string directory = "Prefabs/GUI/IntroSlideShow";
	
	public IntroSlideState(GameStateManager stateManager, PlayerDataController dataController) :  base(stateManager, dataController)
	{
		
	}
	
	public override void OnStart()
	{
		Debug.Log("OnStart");
        
        m_introSlideView = new IntroSlideView();
        m_introSlideView.CreateGUI();
        
        initAudio();
        EnableSignal(true);
        EnableClickHandlers(true);
        
        Static_LocalizationManager.getInstance.Initialize(mDataController.getLocale);
	}
    
    private void setAudioTrue()
    {
        mDataController.getPlayerAccountData().audioBGMEnabled = true;
        mDataController.getPlayerAccountData().audioSFXEnabled = true;
    }
	
	private void initAudio()
	{
		bool flag = mDataController.getPlayerAccountData().audioBGMEnabled;
	}
    
    public void DestroyNextFrame()
    {
        GameObject.Destroy(m_introSlideView.introSlideShowGO);
    }
	
	public override void OnEnd()
	{
        EnableSignal(false);
        EnableClickHandlers(false);
        
        // Destruction waits 0.03 seconds and is called by method name, so DestroyNextFrame has to
        // keep that name.
        static_coroutine.getInstance.DoReflection(this, "DestroyNextFrame", null, 0.03f);
	}
	
	public override void OnResume()
	{
        EnableSignal(true);
        EnableClickHandlers(true);
	}
	
	public override void OnPause()
	{
        EnableSignal(false);
        EnableClickHandlers(false);
	}
    
    
    // --------- CONTROLLING METHODS ---------
    
    private void EnableClickHandlers(bool flag)
    {
        if ( flag )
        {
            m_introSlideView.AddSkipButtonClickHandler(onClickSkip);
        }
        else
        {
            m_introSlideView.RemoveButtonHandlers();
        }
    }
    
    private void EnableSignal(bool flag)
    {
        if ( flag )
        {
            PlayerSignals.IntroSlideShowFinished.add(OnIntroSlideFinished);
        }
        else
        {
            PlayerSignals.IntroSlideShowFinished.remove(OnIntroSlideFinished);
        }
    }

    // --------- CALL BACK METHODS ---------
    
    private void OnIntroSlideFinished()
    {
		static_loading_timing.instance.loading_image = m_introSlideView.introSlideShowGO.GetComponentInChildren<SlideShowManager>().loading_image.GetComponent<UISprite>().spriteName;
        // Only the seconds part of the current time is stored, a value from 0 to 59.
        static_loading_timing.instance.time_stamp_loading = System.DateTime.Now.Second;
        // DestroyImmediate removes the manager within this frame, after the name of its loading
        // image has been read above.
        GameObject.DestroyImmediate(m_introSlideView.introSlideShowGO.GetComponentInChildren<SlideShowManager>().gameObject);
        Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
        ActivityLoader.Start(ActivityLoader.Style.LightLarge);
        // ChangeState is called by name after 0.1 seconds, so renaming that method breaks the move
        // to the main menu.
        static_coroutine.getInstance.DoReflection(this, "ChangeState", null, 0.1f);

    }
    public void ChangeState()
    {
        MainMenuState state = new MainMenuState(mStateManager, mDataController);
        mStateManager.ChangeState(state);
        ActivityLoader.Stop();
    }
	
	private void onClickSkip(GameObject go)
	{       
		// Unlike the signal path, skipping hides the clicked button and turns the loading image
		// sprite back on before its name is recorded.
		go.SetActive(false);
		m_introSlideView.introSlideShowGO.GetComponentInChildren<SlideShowManager>().loading_image.GetComponent<UISprite>().enabled = true;
		static_loading_timing.instance.time_stamp_loading = System.DateTime.Now.Second;
		static_loading_timing.instance.loading_image = m_introSlideView.introSlideShowGO.GetComponentInChildren<SlideShowManager>().loading_image.GetComponent<UISprite>().spriteName;
        GameObject.DestroyImmediate(m_introSlideView.introSlideShowGO.GetComponentInChildren<SlideShowManager>().gameObject);
        Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
        ActivityLoader.Start(ActivityLoader.Style.LightLarge);
        static_coroutine.getInstance.DoReflection(this, "ChangeState", null, 0.1f);
	}
}
