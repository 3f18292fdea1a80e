/*
 * Shows a Facebook app-request prompt with a chained intro animation, then waits for the player to
 * close it or invite friends. OnStart builds the view and starts a shade fade. That fade's
 * callback runs three scale animations in turn through onTransitionPartFinished, and the last one
 * attaches the button handlers. Closing fades out the pre-request panel and pops the state.
 * Inviting on Android or iOS runs the Facebook dialog in a coroutine, while other platforms skip
 * it. Success leads to a post-request panel whose button grants a blood-point bonus, saves and
 * pops the state. Callbacks are registered by method-name strings, so those names must match the
 * methods.
 */
using UnityEngine;
using System;
using System.Collections;

public class FBAppRequestState : BasicGameState 
{
    /// <summary>
    /// Owns every GUI object and animation this state drives; it is created in OnStart and its root
    /// object is destroyed in OnEnd.
    /// </summary>
    private FBAppRequestView 			m_fbApprequestView;
	
    public FBAppRequestState(GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController) 
    {   
    }
	
    public override void OnStart()
    {
	 	m_fbApprequestView = new FBAppRequestView();
    	m_fbApprequestView.CreateGUI();
		
		// Must run after CreateGUI, because every animation is fetched from the view.
		InitTransitionAnimations();
    }
	
	#region Animation Callbacks
	
	/// <summary>
	/// Starts the shade fade at once and the close-button fade after a 0.2 delay. Only the shade
	/// fade gets a callback, and it passes part number 1 to begin the scale chain.
	/// </summary>
	private void InitTransitionAnimations()
	{
		m_fbApprequestView.GetShadeFadeAnimation().setValues(FadeType.FadeIn, 0.3f);								  
		// The object array becomes the callback's arguments, so it has to match the single int
		// parameter of onTransitionPartFinished.
		m_fbApprequestView.GetShadeFadeAnimation().addCallBack(this, "onTransitionPartFinished", new object[] { 1 }, true);																
		m_fbApprequestView.GetShadeFadeAnimation().StartAnimation(true, 0.0f);
		
		m_fbApprequestView.GetCloseFadeAnimation().setValues(FadeType.FadeIn, 1.0f);
		m_fbApprequestView.GetCloseFadeAnimation().StartAnimation(true, 0.2f);
	}
	
	/// <summary>
	/// Called with parts 1, 2 and 3 in turn, which scale the splat, the icon message and the invite
	/// button. Parts above 1 play a splat sound as they start, and part 3's closing splat comes
	/// from onTransitionAnimationFinished.
	/// </summary>
	public void onTransitionPartFinished(int partNum)
	{
		ScaleAnimation anim = null;
		
		if(partNum > 1)
			AudioReference.getInstance.playSFX(SFXType.SFX_Splat, 0.0f);
		
		switch(partNum)
		{
			case 1: anim = m_fbApprequestView.GetSplatScaleAnimation();  			break;
			case 2: anim = m_fbApprequestView.GetIconMessageScaleAnimation();  		break;
			case 3: anim = m_fbApprequestView.GetInviteFriendsScaleAnimation();  	break;
			default:													  			break;
		}
		
		// The object is activated before animating so the hidden element appears.
		anim.gameObject.SetActive(true);
		// Shrinks from three times the current scale down to it over 0.25; for example, a
		// localScale of (1,1,1) animates from (3,3,3) to (1,1,1).
		anim.setValues((anim.transform.localScale * 3.0f), anim.transform.localScale, 0.25f, 0.01f);
		
		// The pre-increment passes the next part, so part 2 registers part 3. After part 3 the
		// chain ends in onTransitionAnimationFinished.
		if(partNum < 3)
			anim.addCallBack(this, "onTransitionPartFinished", new object[] { ++partNum  }, true); 
		else
		    anim.addCallBack(this, "onTransitionAnimationFinished", null, true);  
		
		anim.StartAnimation(true, 0.01f, false);		
	}
	
	/// <summary>
	/// Last link of the intro chain. Only now are the close and invite handlers attached, so taps
	/// during the intro are not handled.
	/// </summary>
	public void onTransitionAnimationFinished()
    {  	
		AudioReference.getInstance.playSFX(SFXType.SFX_Splat, 0.0f);
		
		//Add the Button handlers
		m_fbApprequestView.AddCloseClickHandler(new UIEventListener.VoidDelegate(onCloseClicked));
		m_fbApprequestView.AddInviteFriendsClickHandler(new UIEventListener.VoidDelegate(onInviteFriendsClicked));
		
		// Prepares the pre-request fade as a fade-out without starting it; the close and invite
		// handlers start it later.
		FadeAnimation anim = m_fbApprequestView.GetPreAppRequestFadeAnimation();
		anim.Initialize();
		anim.setValues(FadeType.FadeOut, 0.3f);   
    }
	
	/// <summary>
	/// Fades out the pre-request panel and pops the state in the exit callback. The handlers are
	/// removed so further taps are not handled while that runs.
	/// </summary>
	private void onCloseClicked(GameObject go) 
	{
        AudioReference.getInstance.playSFX(SFXType.SFX_Pause, 0.0f);
		
		m_fbApprequestView.GetPreAppRequestFadeAnimation().addCallBack(this, "OnFBAppRequestExitAnimationFinished", null, true);   
		m_fbApprequestView.GetPreAppRequestFadeAnimation().StartAnimation(true, 0.0f);  
		m_fbApprequestView.RemoveButtonHandlers();
    }
	
	private void onInviteFriendsClicked(GameObject go) 
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		m_fbApprequestView.RemoveButtonHandlers();
		
		// The Facebook dialog runs only on mobile players. Elsewhere the flow goes straight to the
		// post-request panel, as if the invite had succeeded.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			CoroutineUtility.StartCoroutineStatic(ProcessFbRequest());
			m_fbApprequestView.RemoveButtonHandlers();
		}
		else
		{
			m_fbApprequestView.GetPreAppRequestFadeAnimation().addCallBack(this, "StartPostAppRequestFadeAnimation", null, true);   
			m_fbApprequestView.GetPreAppRequestFadeAnimation().StartAnimation(true, 0.0f);  
		}
    }
	
	/// <summary>
	/// Waits for the dialog coroutine to finish, then fades out the pre-request panel whatever the
	/// result. Success shows the post-request panel; otherwise account data is saved and the state
	/// pops without the bonus.
	/// </summary>
	private IEnumerator ProcessFbRequest()
	{
		yield return CoroutineUtility.StartCoroutineStatic(Facebook.PresentWebDialogRequest("Try Playing Red Revenge",
														   "Red Revenge"));
							
		Debug.Log("---------------------------Finished invite " + Facebook.lastResult.success);
		m_fbApprequestView.GetPreAppRequestFadeAnimation().StartAnimation(true, 0.0f); 
		
		if(Facebook.lastResult.success == true)
			StartPostAppRequestFadeAnimation();
		else
		{
			mDataController.saveAccountData();
			mStateManager.PopState();
		}
		
	}
	
	/// <summary>
	/// Also reached by name as the pre-request fade callback on non-mobile platforms. Initialize is
	/// called before setValues so the same animation can be reused.
	/// </summary>
	public void StartPostAppRequestFadeAnimation()
	{
		FadeAnimation anim = m_fbApprequestView.GetPostAppRequestFadeAnimation();
		anim.Initialize();
		anim.setValues(FadeType.FadeIn, 0.3f);  
		anim.addCallBack(this, "OnPostAppRequestFadeInFinished", null, true);
		anim.StartAnimation(true, 0.0f);
	}
	
	public void OnPostAppRequestFadeInFinished()
	{
		//Add the Button handlers
		m_fbApprequestView.AddIKnowClickHandler(new UIEventListener.VoidDelegate(onIKnowClicked));
	}
	
	/// <summary>
	/// Adds the FBAppRequestBPBonus from player info to blood points and saves at once, while the
	/// fade-out plays; the state pops in the exit callback.
	/// </summary>
	private void onIKnowClicked(GameObject go) 
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		
		m_fbApprequestView.RemoveButtonHandlers();
		m_fbApprequestView.GetPostAppRequestFadeAnimation().setValues(FadeType.FadeOut, 0.3f);
		m_fbApprequestView.GetPostAppRequestFadeAnimation().addCallBack(this, "OnFBAppRequestExitAnimationFinished", null, true);   
		m_fbApprequestView.GetPostAppRequestFadeAnimation().StartAnimation(true, 0.0f); 
		
		mDataController.addBloodPoints(mDataController.getPlayerInfoData().FBAppRequestBPBonus);
		mDataController.saveAccountData();
    }

	public void OnFBAppRequestExitAnimationFinished()
    {
        mStateManager.PopState();
    }
	
	#endregion 

    public override void OnUpdate() 
	{
    }

    public override void OnPause() 
	{
    }

    public override void OnEnd() 
	{
		// Handlers are detached before the view's root object is destroyed.
		m_fbApprequestView.RemoveButtonHandlers();
        UnityEngine.Object.Destroy(m_fbApprequestView.FBAppRequestGO);
    }
}
