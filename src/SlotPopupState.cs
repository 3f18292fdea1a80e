/*
 * Shows the slot-machine reward popup. It builds the popup view, reuses or creates a common
 * background, slides the panel down, and immediately credits the reward for slotBonusType to the
 * player's data while setting the matching reward image. The continue button fades the panel and
 * background out; when the panel fade ends, GoPlayAgain schedules a change to a RestartState that
 * starts a new game. OnEnd stops the background music, removes the handler and destroys the popup
 * GUI.
 */
using UnityEngine;
using System;
public class SlotPopupState : BasicGameState
{	
	private SlotPopupView _slotPopupView;
	
	public SlotPopupState (GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController)
	{
	}
	
	/// <summary>
	/// Both properties must be set before OnStart, which reads them during InitializeScene; a null
	/// background makes CreateGUI build a new one.
	/// </summary>
	public SlotMachineBonusType slotBonusType
	{
		get;
		set;
	}
	
	public CommonBackgroundView commonBackgroundView
	{
		get;
		set;
	}
	
	public override void OnStart()
	{
		InitializeScene();
	}
	
	public override void OnPause()
	{
		RemoveListeners();
	}
	
	public override void OnResume()
	{
		AddListeners();
	}	
	
	public override void OnEnd()
	{
		CleanUpScene();	
	}
	
	protected void InitializeScene()
	{
		CreateGUI();
		AddListeners();
		Debug.Log("SLOT BONUS TYPE:" + slotBonusType);
		// The reward is granted as the popup opens, not on continue, so it is credited even if
		// continue is never pressed.
		GetReward(slotBonusType);
		
	}
	
	protected void CreateGUI()
	{
		_slotPopupView = new SlotPopupView();
		_slotPopupView.CreateGUI();
		
		if(commonBackgroundView == null)
		{
			commonBackgroundView = new CommonBackgroundView();
			commonBackgroundView.CreateGUI();
		}
		
		// The view's own background is destroyed so the shared common background shows in its
		// place.
		UnityEngine.Object.Destroy(_slotPopupView.GetBackgroundGO());
		
		// The panel slides down into view over 0.5 s.
		SlideAnimation.setAnimation(_slotPopupView.GetPanelGO(), SlideType.Down, 0.5f, true, 0, null, null);
	}
	
	protected void AddListeners()
	{
		_slotPopupView.AddContinueButtonClickHandler(OnClickContinue);
	}
	
	protected void RemoveListeners()
	{
		_slotPopupView.RemoveButtonHandlers();
	}

	
	protected void CleanUpScene()
	{
		stopBGM();
		RemoveListeners();
		UnityEngine.Object.Destroy(_slotPopupView.GUIObject);		
	}
	
	private void OnClickContinue(GameObject go)
	{		
		playSFX(SFXType.SFX_Pause);
		
		// Only the panel fade (0.8 s) has a callback, so the background's 0.7 s fade to black
		// finishes first and GoPlayAgain runs after both. GoPlayAgain is found by its string name
		// and must keep it.
		FadeAnimation.setAnimation(_slotPopupView.GetPanelGO(), FadeType.FadeOut, 0.8f, Color.clear, this, "GoPlayAgain");
		FadeAnimation.setAnimation(commonBackgroundView.getBackgroundGO(), FadeType.FadeToColor, 0.7f, Color.black);
	}
	
	private void ShowGameOverScreen()
	{
		GameOverState go = new GameOverState(mStateManager, mDataController);
		mStateManager.ChangeState(go);
	}
	
	public void ChangeStateNow()
	{
		RestartState restartState = new RestartState(mStateManager, mDataController);
		restartState.state = GAME_STATE.GAME;
		mStateManager.ChangeState(restartState);
	}
	
	public void GoPlayAgain()
	{
		Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
		
		ActivityLoader.Start(ActivityLoader.Style.LightLarge);
		static_loading_timing.instance.time_stamp_loading = DateTime.Now.Second;
		static_coroutine.getInstance.DoReflection(this,"ChangeStateNow",null,0.1f);	
	}
	
	private void GetReward(SlotMachineBonusType type)
	{
		// Reward amounts are read from a fresh SlotMachineConfigDO.
		SlotMachineConfigDO slotDO = new SlotMachineConfigDO();
		
		Debug.Log("Reward Type: " + type);
		switch(type)
		{
		case SlotMachineBonusType.Bullets:
			// Random.Range(0,3) returns 0, 1 or 2. A 0 adds small-gun ammo, a 1 medium-gun ammo
			// and a 2 big-gun ammo, each with its own sprite and offset.
			int rand = UnityEngine.Random.Range(0,3);
			if(rand == 0)
			{
				mDataController.addSharedAmmoCount(WeaponSizeType.SmallGuns, slotDO.bullets9m);
				_slotPopupView.GetRewardImage().spriteName = "sr_reward_9mm";	
				
				_slotPopupView.GetRewardImage().transform.localPosition = new Vector3(0.0f, -37f, -10.0f);
			}
			else if(rand == 1)
			{
				mDataController.addSharedAmmoCount(WeaponSizeType.MediumGuns, slotDO.shotgunShellsBonus);
				_slotPopupView.GetRewardImage().spriteName = "sr_reward_shotshell";	
				
				_slotPopupView.GetRewardImage().transform.localPosition = new Vector3(0.0f, -25f, -10.0f);
			}
			else
			{
				mDataController.addSharedAmmoCount(WeaponSizeType.BigGuns, slotDO.natoBullets);
				_slotPopupView.GetRewardImage().spriteName = "sr_reward_5.56mm";	
				
				_slotPopupView.GetRewardImage().transform.localPosition = new Vector3(5.5f, -18.0f, -10.0f);
			}
			
			break;
		case SlotMachineBonusType.Booster:
			mDataController.addBoosterCount(slotDO.boosterBonus);
			_slotPopupView.GetRewardImage().spriteName = "sr_reward_booster";	
			_slotPopupView.GetRewardImage().transform.localPosition = new Vector3(0.0f, -20f, -10.0f);
			break;
		// None, like any value not listed, grants nothing and leaves the image sprite unchanged.
		case SlotMachineBonusType.None:
			
			break;
		}
		
		// Resizes the image to its new sprite's native pixel size after the swap.
		_slotPopupView.GetRewardImage().MakePixelPerfect();
	}
	
	private void playSFX(SFXType type)
	{
		static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(type));
	}
	
	private void stopBGM()
	{
		// Stops the AudioSource on the audio manager's parent object, the same source
		// SlotMachineState lowered to 0.3.
		static_audiomanager.getInstance.g_instance_parent.GetComponent<AudioSource>().Stop();
	}
}
