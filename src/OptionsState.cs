/*
 * Runs the options screen as a state pushed over the menu. OnStart builds the options GUI and
 * fades it in, and only onFadeInAnimationFinished registers the slider and button handlers. Each
 * button removes the handlers before acting and adds them back when its work or popup ends, so
 * input is ignored during a fade, a popup or a social connection. Back fades out and pops the
 * state, reset asks for confirmation and then changes to a restart state aimed at the main menu,
 * and the social buttons open or close sessions; account data is saved on pause and on end.
 */
using UnityEngine;
using System.Collections;

public class OptionsState : BasicGameState
{
    private OptionsGUIController m_optionsController;
    private bool _hasCommonBackground = false;

	public OptionsState(GameStateManager stateManager, PlayerDataController dataController):
        base(stateManager, dataController)
    {   
    }



    public override void OnStart()
    {
		InitializeState();
		
        initializeSocialAccounts();
		setHasCommonBackground();
    }

    private void InitializeState()
    {
        m_optionsController = this.GetSingleComponent<OptionsGUIController>();
        m_optionsController.Initialize();
        Debug.Log(mDataController.getPlayerAccountData().tiltSensitivity);
        // The slider shows the stored sensitivity minus 1, and onSliderValueChanged adds the 1
        // back: a stored 1.5 shows as 0.5, and a slider value of 0.3 stores 1.3.
        m_optionsController.setTiltSensitivity(mDataController.getPlayerAccountData().tiltSensitivity - 1f);
        m_optionsController.setFadeAnimation(FadeType.FadeIn, 0.5f, this, "onFadeInAnimationFinished", true);
    }

    public void onFadeInAnimationFinished()
    {
        addListeners();
    }

    private void addListeners()
    {
        m_optionsController.addSliderListener(new UISlider.OnValueChange(onSliderValueChanged));
        m_optionsController.addFacebookButtonListener(new UIEventListener.VoidDelegate(onFacebookButtonClicked));
        m_optionsController.addTwitterButtonListener(new UIEventListener.VoidDelegate(onTwitterButtonClicked));
        m_optionsController.addBackButtonListener(new UIEventListener.VoidDelegate(onBackButtonClicked));
        m_optionsController.addResetDataButtonListener(new UIEventListener.VoidDelegate(onResetDataButtonClicked));
    }

    /// <summary>
    /// Clears the handlers both through removeButtonHandlers and per delegate, and must mirror
    /// addListeners so handlers do not pile up when they are added again.
    /// </summary>
    private void removeListeners()
    {
        m_optionsController.removeButtonHandlers();
        m_optionsController.removeSliderListener(new UISlider.OnValueChange(onSliderValueChanged));
        m_optionsController.removeFacebookButtonListener(new UIEventListener.VoidDelegate(onFacebookButtonClicked));
        m_optionsController.removeTwitterButtonListener(new UIEventListener.VoidDelegate(onTwitterButtonClicked));
        m_optionsController.removeBackButtonListener(new UIEventListener.VoidDelegate(onBackButtonClicked));
        m_optionsController.removeResetDataButtonListener(new UIEventListener.VoidDelegate(onResetDataButtonClicked));
    }

    private void onSliderValueChanged(float val)
    {
        Debug.Log("Slider values changed: " + val);
        mDataController.setTiltSensitivity((val) + 1f);
    }

    private void onBackButtonClicked(GameObject obj)
    {
        Debug.Log("Back button clicked");
        playSFX(SFXType.SFX_Pause);
        removeListeners();
        m_optionsController.setFadeAnimation(FadeType.FadeOut, 0.6f, this, "onBackButtonAnimationFinished", true);
    }

    /// <summary>
    /// Handlers stay removed while the yes/no popup is open; only onNoButtonClicked restores them,
    /// because Yes leaves the screen.
    /// </summary>
    private void onResetDataButtonClicked(GameObject obj)
    {
        Debug.Log("Reset Data Clicked");
        playSFX(SFXType.SFX_OK);
        removeListeners();
        static_popupMessage_manager.getInstance.setImageSpriteToPreset(PopupMessageType.ResetData, true);
        static_popupMessage_manager.getInstance.AddYesNoButtonClickHandler(new UIEventListener.VoidDelegate(onYesButtonClicked), new UIEventListener.VoidDelegate(onNoButtonClicked));
    }

    private void onYesButtonClicked(GameObject go)
    {
        playSFX(SFXType.SFX_OK);
        static_popupMessage_manager.getInstance.setMessageWindowActive(false);
        m_optionsController.setFadeAnimation(FadeType.FadeOut, 0.6f, this, "onResetDataButtonConfirmed", true);
        static_popupMessage_manager.getInstance.RemoveButtonClickHandlers();
    }

    /// <summary>
    /// Called by name when the fade after Yes ends. Account data is reset and the state changes to
    /// RestartState with MAINMENU as its target.
    /// </summary>
    public void onResetDataButtonConfirmed()
    {
        mDataController.resetAccountData();
        RestartState rstate = new RestartState(mStateManager, mDataController);
        rstate.state = GAME_STATE.MAINMENU;
        mStateManager.ChangeState(rstate);
    }

    private void onNoButtonClicked(GameObject go)
    {
        addListeners();
        playSFX(SFXType.SFX_Pause);
        static_popupMessage_manager.getInstance.setMessageWindowActive(false);
    }

    public void onBackButtonAnimationFinished()
    {
        Debug.Log("AfterAnimation");
        mStateManager.PopState();
    }

    private void onFacebookButtonClicked(GameObject go)
    {
        playSFX(SFXType.SFX_OK);
        removeListeners();
        CoroutineUtility.StartCoroutineStatic(processFacebookConnection());
    }

    private void onTwitterButtonClicked(GameObject go)
    {
        Debug.Log("------------------------------------------------- Twitter button clicked");
        playSFX(SFXType.SFX_OK);
        removeListeners();
        CoroutineUtility.StartCoroutineStatic(processTwitterConnection());
    }

    /// <summary>
    /// The buttons mirror the current session states when the screen opens.
    /// </summary>
    private void initializeSocialAccounts()
    {
        m_optionsController.setFacebookConnected(Facebook.HasOpenSession());
        m_optionsController.setTwitterConnected(Twitter.HasOpenSession);
    }

    /// <summary>
    /// Closing a session happens at once. Opening shows a loader, marks the account disconnected
    /// and deletes the saved session first, and sets it connected and saves the session only when
    /// both the session open and the user-info request succeed. Handlers come back on every path.
    /// </summary>
    private IEnumerator processFacebookConnection()
    {
        if (Facebook.HasOpenSession())
        {
            Debug.Log("Facebook Close Session Will Start");
            Facebook.CloseSession();
            m_optionsController.setFacebookConnected(false);
            SocialManager.DeleteFacebookSession();
            addListeners();
        }
        else
        {
            Debug.Log("Facebook Open Session Will Start");
            ActivityLoader.Start(ActivityLoader.Style.LightLarge);
            yield return CoroutineUtility.StartCoroutineStatic(Facebook.OpenSession("YOUR_FACEBOOK_APP_ID"));

            m_optionsController.setFacebookConnected(false);
            SocialManager.DeleteFacebookSession();
            if (Facebook.lastResult.success)
            {
                yield return CoroutineUtility.StartCoroutineStatic(Facebook.GetUserInfo());
                if (Facebook.lastResult.success)
                {
                    Debug.Log("Facebook Connected And Facebook Session Opened");
                    m_optionsController.setFacebookConnected(true);
                    SocialManager.SaveFacebookSession();
                }
                
            }

			// Stop our ActivityLoader
			ActivityLoader.Stop ();
            addListeners();
        }
    }

    /// <summary>
    /// Handles a user-info result: on success it marks the account connected and saves the session,
    /// and on failure it only restores the handlers.
    /// </summary>
    private IEnumerator onFacebookGetUserInfoFinished(bool flag)
    {
        Debug.Log("Facebook Get User Info " + (flag ? "Successful" : "Failure"));
        if (flag)
        {
                m_optionsController.setFacebookConnected(true);
				SocialManager.SaveFacebookSession();
        }
        else
        {
            addListeners();
        }
		yield break;
    }

    /// <summary>
    /// Twitter.HasOpenSession is set here by hand: true after a successful account-info request,
    /// false when closing.
    /// </summary>
    private IEnumerator processTwitterConnection()
    {
        if (!Twitter.HasOpenSession)
        {
            ActivityLoader.Start(ActivityLoader.Style.LightLarge);


            yield return CoroutineUtility.StartCoroutineStatic(Twitter.GetAccountInfo());

            if (Twitter.lastResult.success)
            {
                m_optionsController.setTwitterConnected(true);
                Twitter.HasOpenSession = true;
            }

            ActivityLoader.Stop();
            addListeners();
        }
        else
        {
            Twitter.HasOpenSession = false;
            Twitter.CloseSession();
            m_optionsController.setTwitterConnected(false);
            addListeners();
        }
    }

    public override void OnUpdate()
    {
        
    }

    /// <summary>
    /// Saves settings, detaches the handlers and destroys the options GUI.
    /// </summary>
    public override void OnEnd()
    {
        mDataController.saveAccountData();
        removeListeners();
        m_optionsController.Destroy();
    }

    public override void OnResume()
    {
    }

    public override void OnPause()
    {
        mDataController.saveAccountData();
    }

	/// <summary>
	/// Acts only when _hasCommonBackground is true and the controller exists; OnStart calls it
	/// after InitializeState, so the controller is set by then.
	/// </summary>
	public void setHasCommonBackground()
	{
        if (_hasCommonBackground && m_optionsController != null)
        {
			// Call Script to Destroy the Red Animation.
			m_optionsController.DestroyRedBackground();
		}
	}

	private void playSFX(SFXType type)
	{
		static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(type), false);
	}
}
