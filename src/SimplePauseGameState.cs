/*
 * Runs a reduced pause menu with only resume and quit, using the same flow as the full pause
 * state. It builds the view, wires its buttons and the shared yes/no popup, fades in, then covers
 * it with a common background and removes the view's own. Resume fades everything out and pops
 * this state from a fade callback named by string. Confirming quit fades to black, then after 0.1
 * s replaces this state with a RestartState bound for the main menu and aborts the Skillz game.
 */
using UnityEngine;
using System;
public class SimplePauseGameState : BasicGameState
{
	private const float FADEINOUT_INTERVAL = 0.5f;
	/// <summary>
	/// Set true by InitCommonBackGroundView, which allows destroyOriginalBackground to act.
	/// </summary>
	private bool _hasCommonBackground = false;
	
	private SimplePauseMenuView _simplePauseMenuView;
	private CommonBackgroundView _commonBackgroundView;
	
	public SimplePauseGameState(GameStateManager stateManager, PlayerDataController dataController) :
		base(stateManager, dataController)
	{
	}
	
	public override void OnStart()
	{
		// This order is required, because destroyOriginalBackground reads _simplePauseMenuView,
		// which exists only after CreateGUI in InitializeScene.
		InitializeScene();
		InitCommonBackGroundView();
	}
	
	public override void OnPause()
	{
		// Menu and popup handlers are removed while paused and the panel hidden; OnResume restores
		// both in the opposite order.
		RemoveListeners();
		RemovePopupScreenListener();
		_simplePauseMenuView.GetPausePanel().SetActive(false);
	}
	
	public override void OnResume()
	{
		_simplePauseMenuView.GetPausePanel().SetActive(true);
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
		// Fades the panel in to full alpha over 0.5 s.
		TweenAlpha.Begin(_simplePauseMenuView.GetPausePanel(), FADEINOUT_INTERVAL, 1);
	}
	
	protected void CreateGUI()
	{
		_simplePauseMenuView = new SimplePauseMenuView();
		_simplePauseMenuView.CreateGUI();
	}
	
	protected void AddListeners()
	{
		_simplePauseMenuView.AddResumeClickHandler(new UIEventListener.VoidDelegate(OnClickResume));
		_simplePauseMenuView.AddQuitClickHandler(new UIEventListener.VoidDelegate(OnClickQuit));
	}
	
	protected void RemoveListeners()
	{
		_simplePauseMenuView.RemoveButtonHandlers();
	}
	
	private void AddPopupScreenListener()
	{
		static_popupMessage_manager.getInstance.AddYesNoButtonClickHandler(onClickPopupYes, onClickPopupNo);
	}
	
	private void InitCommonBackGroundView()
	{
		_commonBackgroundView = new CommonBackgroundView();
		_commonBackgroundView.CreateGUI();		
		_hasCommonBackground = true;
		destroyOriginalBackground();
	}
	
	private void destroyOriginalBackground()
	{
		// Its only caller sets the flag first, so the branch runs on start; the null check covers
		// a view without a background object.
		if(_hasCommonBackground)
		{
			Debug.Log("Background destroyed");
			if(_simplePauseMenuView.GetBackgroundGO() != null)
			{
				UnityEngine.Object.Destroy(_simplePauseMenuView.GetBackgroundGO()); 
			}
			
		}
	}
	
	private void RemovePopupScreenListener()
	{
		static_popupMessage_manager.getInstance.RemoveButtonClickHandlers();
	}
	
	protected void CleanUpScene()
	{
		RemoveListeners();
		RemovePopupScreenListener();
		UnityEngine.Object.Destroy(_simplePauseMenuView.GUIObject);
		UnityEngine.Object.Destroy(_commonBackgroundView.CommonBackgroundGO);
	}
	
	private void OnClickResume(GameObject go)
	{
		// Removing handlers first stops a second click from starting another fade.
		// onClickResumeAnimationFinished is reached only through its string name in the fade
		// callback.
		RemoveListeners();
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		setCommonBackgroundFadeAnimation("onClickResumeAnimationFinished", false);
		TweenAlpha.Begin(_simplePauseMenuView.GetPausePanel(), FADEINOUT_INTERVAL, 0f);
	}
	
	public void onClickResumeAnimationFinished()
	{
		mStateManager.PopState();
	}
	
	private void OnClickQuit(GameObject go)
	{
		// Menu handlers stay off while the quit confirmation shows; only onClickPopupNo adds them
		// back.
		RemoveListeners();
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		static_popupMessage_manager.getInstance.setImageSpriteToPreset(PopupMessageType.QuitConfirmation);
	}
	
	private void onClickPopupYes(GameObject go)
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0.0f);
		static_popupMessage_manager.getInstance.setMessageWindowActive(false);
		// Passing true fades the background to black, and the panel fades out over the same 0.5 s.
		setCommonBackgroundFadeAnimation("onClickQuitAnimationFinished",true);
		TweenAlpha.Begin(_simplePauseMenuView.GetPausePanel(), FADEINOUT_INTERVAL, 0f);
	}
	
	private void onClickPopupNo(GameObject go)
	{
		// Declining restores the menu handlers that OnClickQuit removed and hides the popup; the
		// popup's own handlers stay registered for a later quit.
		AudioReference.getInstance.playSFX(SFXType.SFX_Pause, 0.0f);
		AddListeners();
		static_popupMessage_manager.getInstance.setMessageWindowActive(false);
	}
	
	public void closePausePanel()
	{
		// MAINMENU gives the restart state its short 0.1 s reload delay and its main-menu branch.
		// The state change is made before Skillz.AbortGame is called.
		RestartState restartState = new RestartState(mStateManager, mDataController);
		restartState.state = GAME_STATE.MAINMENU;
		mStateManager.ChangeState(restartState);
		
		Skillz.AbortGame();

	}
	public void onClickQuitAnimationFinished()	
	{
		// Restores Time.timeScale to 1 and records only the current seconds (0–59).
		// closePausePanel runs 0.1 s later by name, with no loading spinner started here.
		Time.timeScale = 1;
		Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
		
		static_loading_timing.instance.time_stamp_loading = DateTime.Now.Second;
		static_coroutine.getInstance.DoReflection(this,"closePausePanel",null,0.1f);
	}
	
	
	public void setCommonBackgroundFadeAnimation(string callbackFunction, bool fadeToWhite)
	{
		FadeAnimation fadeAnimation = null;
		// Uses a new FadeAnimation when AddComponent returns one, otherwise the existing one. A
		// true flag fades to black and a false one fades out to clear over 0.5 s, then calls the
		// named method on this object.
		if((fadeAnimation = _commonBackgroundView.getBackgroundGO().AddComponent<FadeAnimation>()) == null)
		{
			fadeAnimation = _commonBackgroundView.getBackgroundGO().GetComponent<FadeAnimation>();			
		}
		fadeAnimation.Initialize();		
		fadeAnimation.setValues(fadeToWhite ? FadeType.FadeToColor : FadeType.FadeOut, 0.5f, fadeToWhite?Color.black:Color.clear);
		fadeAnimation.addCallBack(this, callbackFunction);
		fadeAnimation.StartAnimation();
	}
}
