/*
 * Runs the in-game pause menu as a state. On start it builds the pause view, wires its six buttons
 * and the shared yes/no popup, and fades the panel in, then lays a common background over it and
 * removes the view's own background. The store, credits, weapon and options buttons push another
 * state on top, and OnPause and OnResume hide and restore the panel and its handlers. Resume and
 * quit both fade the panel and background out and finish in callbacks named by string: resume pops
 * this state, and quit goes through a loading spinner to GameOverState. OnEnd removes handlers and
 * destroys both GUI roots.
 */
using UnityEngine;
using System;
public class PauseGameState : BasicGameState
{
	private const float FADEINOUT_INTERVAL = 0.5f;
	private PauseMenuView _pauseMenuView;
	private CommonBackgroundView m_commonBackgroundView;
	/// <summary>
	/// Set true by InitCommonBackGroundView. It gates destroying the view's own background and is
	/// passed on to OptionsState.
	/// </summary>
	private bool _hasCommonBackground = false;
	
	private PopupMessageController m_pauseGamePopupMessageController;
	public PauseGameState(GameStateManager stateManager, PlayerDataController dataController) :
		base(stateManager, dataController)
	{
	}
	
	public override void OnStart()
	{
		// InitializeScene must run first, because InitCommonBackGroundView ends by reading
		// _pauseMenuView to destroy its background, and that field is null before CreateGUI.
		InitializeScene();
		InitCommonBackGroundView();
	}
	
	public override void OnPause()
	{
		// Handlers for both the menu and the shared popup manager are dropped while paused, so
		// clicks cannot reach this state; OnResume adds them back.
		RemoveListeners();
		RemovePopupScreenListener();
		_pauseMenuView.GetPausePanel().SetActive(false);
	}
	
	public override void OnResume()
	{
		_pauseMenuView.GetPausePanel().SetActive(true);
		AddListeners();
		AddPopupScreenListener();
	}
	
	public override void OnUpdate()
	{
		
	}
	
	public override void OnEnd()
	{
		CleanUpScene();	
	}
	
	protected void InitializeScene()
	{
		CreateGUI();
		AddListeners();
		AddPopupScreenListener();
		// Fades the panel to full alpha over FADEINOUT_INTERVAL (0.5 s).
		TweenAlpha.Begin(_pauseMenuView.GetPausePanel(), FADEINOUT_INTERVAL, 1);
	}
	
	protected void CreateGUI()
	{
		_pauseMenuView = new PauseMenuView();
		_pauseMenuView.CreateGUI();
	}
	
	protected void AddListeners()
	{
		_pauseMenuView.AddResumeClickHandler(new UIEventListener.VoidDelegate(OnClickResume));
		_pauseMenuView.AddQuitClickHandler(new UIEventListener.VoidDelegate(OnClickQuit));
		_pauseMenuView.AddChangeWeaponClickHandler(new UIEventListener.VoidDelegate(OnClickChangeWeapon));
		_pauseMenuView.AddOptionsClickHandler(new UIEventListener.VoidDelegate(OnClickOptions));
		_pauseMenuView.AddStoreButtonClickHandler(new UIEventListener.VoidDelegate(OnClickStore));
		_pauseMenuView.AddCreditButtonClickHandler(new UIEventListener.VoidDelegate(OnClickCredits));
	}
	
	private void AddPopupScreenListener()
	{
		// The popup manager is a singleton. These yes/no handlers serve the quit confirmation
		// opened by OnClickQuit, and RemovePopupScreenListener clears them.
		static_popupMessage_manager.getInstance.AddYesNoButtonClickHandler(onClickPopupYes, onClickPopupNo);
	}
	
	private void InitCommonBackGroundView()
	{
		m_commonBackgroundView = new CommonBackgroundView();
		m_commonBackgroundView.CreateGUI();		
		_hasCommonBackground = true;
		destroyOriginalBackground();
	}
	
	private void destroyOriginalBackground()
	{
		// Its only caller sets the flag just before, so this branch runs on start; the null check
		// skips a view that has no background object.
		if(_hasCommonBackground)
		{
			Debug.Log("Background destroyed");
			if(_pauseMenuView.GetBackgroundGO() != null)
			{
				UnityEngine.Object.Destroy(_pauseMenuView.GetBackgroundGO()); 
			}
			
		}
	}
	
	protected void RemoveListeners()
	{
		_pauseMenuView.RemoveButtonHandlers();
	}
	
	private void RemovePopupScreenListener()
	{
		static_popupMessage_manager.getInstance.RemoveButtonClickHandlers();
	}
	
	protected void CleanUpScene()
	{
		RemoveListeners();
		RemovePopupScreenListener();
		UnityEngine.Object.Destroy(_pauseMenuView.GUIObject);
		UnityEngine.Object.Destroy(m_commonBackgroundView.CommonBackgroundGO);
	}
	
	private void OnClickResume(GameObject go)
	{
		// Handlers come off first so another click during the 0.5 s fade cannot start a second
		// fade. The state is left by onClickResumeAnimationFinished, which is named as a string
		// for the fade callback, so renaming it breaks resume without a compile error.
		RemoveListeners();
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		setCommonBackgroundFadeAnimation("onClickResumeAnimationFinished", false);
		TweenAlpha.Begin(_pauseMenuView.GetPausePanel(), FADEINOUT_INTERVAL, 0f);
	}
	
	public void onClickResumeAnimationFinished()
	{
		// Pops this state, returning control to the state beneath it on the manager's stack.
		mStateManager.PopState();
	}
	
	private void OnClickQuit(GameObject go)
	{
		// Menu handlers stay off while the confirmation popup shows. onClickPopupNo re-adds them,
		// and onClickPopupYes leaves them off because the state is being exited.
		RemoveListeners();
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		static_popupMessage_manager.getInstance.setImageSpriteToPreset(PopupMessageType.QuitConfirmation);
	}
	
	private void onClickPopupYes(GameObject go)
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		static_popupMessage_manager.getInstance.setMessageWindowActive(false);
		// Passing true selects FadeToColor to black for the quit path, while the panel fades out
		// alongside it.
		setCommonBackgroundFadeAnimation("onClickQuitAnimationFinished",true);
		TweenAlpha.Begin(_pauseMenuView.GetPausePanel(), FADEINOUT_INTERVAL, 0f);
	}
	
	private void onClickPopupNo(GameObject go)
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_Pause, 0.0f);
		AddListeners();
		static_popupMessage_manager.getInstance.setMessageWindowActive(false);
	}
	
	public void ChangeStateNow()
	{
		mStateManager.ChangeState(new GameOverState(mStateManager, mDataController));
	}
	
	public void onClickQuitAnimationFinished()	
	{
		// Restores a normal time scale before leaving. DateTime.Now.Second keeps only the seconds
		// field (0–59), so a clock reading 10:15:42 stores 42. ChangeStateNow is then run by name
		// 0.1 s later, so it must keep that name.
		Time.timeScale = 1;
		Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
		ActivityLoader.Start(ActivityLoader.Style.LightLarge);
		static_loading_timing.instance.time_stamp_loading = DateTime.Now.Second;
		static_coroutine.getInstance.DoReflection(this,"ChangeStateNow",null,0.1f);
	}
	
	private void OnClickStore(GameObject go)
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		mStateManager.PushState(new StoreState(mStateManager, mDataController));
	}
	
	private void OnClickCredits(GameObject go)
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		mStateManager.PushState(new CreditState(mStateManager, mDataController));
	}
	
	private void OnClickChangeWeapon(GameObject go)
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		mStateManager.PushState(new WeaponMenuState(mStateManager, mDataController));
	}
	
	private void OnClickOptions(GameObject go)
	{
		Debug.Log("Options Button Clicked");
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		OptionsState optionsState = new OptionsState(mStateManager, mDataController);
		// Tells the options state that a common background is already on screen.
		if(_hasCommonBackground)
		{
			optionsState.setHasCommonBackground();
		}
		mStateManager.PushState(optionsState);
	}
	
	public void setCommonBackgroundFadeAnimation(string callbackFunction, bool fadeToWhite)
	{
		FadeAnimation fadeAnimation = null;
		// The result of AddComponent is used if it is non-null; otherwise the FadeAnimation
		// already on the background is fetched. Either way, Initialize runs before the new values
		// are set. When fadeToWhite is true the effect is FadeToColor to black; when false it is
		// FadeOut to clear, both over 0.5 s. When the fade ends, callbackFunction is handed to the
		// animation by name with this object as target.
		if((fadeAnimation = m_commonBackgroundView.getBackgroundGO().AddComponent<FadeAnimation>()) == null)
		{
			fadeAnimation = m_commonBackgroundView.getBackgroundGO().GetComponent<FadeAnimation>();			
		}
		fadeAnimation.Initialize();		
		fadeAnimation.setValues(fadeToWhite ? FadeType.FadeToColor : FadeType.FadeOut, 0.5f, fadeToWhite?Color.black:Color.clear);
		fadeAnimation.addCallBack(this, callbackFunction);
		fadeAnimation.StartAnimation();
	}
}
