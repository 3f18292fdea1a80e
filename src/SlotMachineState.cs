/*
 * Drives the slot-machine bonus screen. On start it sets up the slot controller and a common
 * background, wires the spin button, starts the controller, listens for the result signal and
 * plays the slot BGM. OnPause and OnEnd undo the button, controller and signal steps, OnResume
 * redoes them, and OnEnd also destroys the controller. A result index of 0 or less fades to black
 * and restarts the game; a positive index changes to SlotPopupState, handing over the bonus type
 * and the background.
 */
using UnityEngine;
using System;
public class SlotMachineState : BasicGameState
{	
	private SlotMachineController m_slotMachineController = null;	
	
	/// <summary>
	/// Public so a caller can supply an existing background before OnStart; initializeState creates
	/// one only when this is null.
	/// </summary>
	public CommonBackgroundView m_commonBackgroundView;	
	
	public SlotMachineState(GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController)
	{
	}
	
	public override void OnStart ()
	{		
		initializeState();
		addButtonHandlers();
		startControllers();
		addSignals();
		initializeBGM();
	}
	
	public override void OnEnd ()
	{
		removeButtonHandlers();
		stopControllers();
		removeSignals();
		
		m_slotMachineController.Destroy();
	}
	
	public override void OnResume ()
	{
		addButtonHandlers();
		startControllers();
		addSignals();
	}
	
	public override void OnPause ()
	{
		removeButtonHandlers();
		stopControllers();
		removeSignals();
	}
	
	private void initializeState()
	{
		m_slotMachineController = this.GetSingleComponent<SlotMachineController>();
		m_slotMachineController.Initialize();
		
		if(m_commonBackgroundView == null)
		{
			m_commonBackgroundView = new CommonBackgroundView();
			m_commonBackgroundView.CreateGUI();
		}
		
		m_slotMachineController.DestroyRedBackground();
		
		// The slot graphics fade in over 0.85 s.
		m_slotMachineController.setFadeAnimation(FadeType.FadeIn, 0.85f);		
	}
	
	private void startControllers()
	{
		m_slotMachineController.StartState();
	}
	
	private void stopControllers()
	{
		m_slotMachineController.StopState();
	}	
	
	private void addButtonHandlers()
	{
		m_slotMachineController.AddSwitchButtonHandler(OnClickSwitchButton);
	}
	
	private void removeButtonHandlers()
	{
		m_slotMachineController.RemoveButtonHandlers();
	}
	
	private void addSignals()
	{
		PlayerSignals.slotMachineSignal.add(onSlotMachineResult);
	}
	
	private void removeSignals()
	{
		PlayerSignals.slotMachineSignal.remove(onSlotMachineResult);
	}
	
	private void OnClickSwitchButton(GameObject go)
	{
		playSFX(SFXType.SFX_OK);
		// Handlers are removed once the spin starts, so the switch button cannot start another
		// spin; only OnResume adds them back.
		m_slotMachineController.initSpinStart();		
		removeButtonHandlers();
	}
	
	private void onSlotMachineResult(int slotMachineBonusTypeIndex)
	{
		Debug.Log("onSlotMachineResult");	
		AudioSource bgm = static_audiomanager.getInstance.g_instance_parent.GetComponent<AudioSource>();
		// Music is lowered to 0.3 volume as soon as a result arrives.
		bgm.volume = 0.3f;

		// For example, index 0 fades the background to black over 0.8 s and then calls
		// onSlotMachineWinAnimationFinished by name, while the slot graphics fade out over 0.5 s.
		// Index 2 is instead cast to SlotMachineBonusType and shown in the popup.
		if(slotMachineBonusTypeIndex <= 0)
		{			
			FadeAnimation.setAnimation(m_commonBackgroundView.getBackgroundGO(), FadeType.FadeToColor, 0.8f, Color.black, this, "onSlotMachineWinAnimationFinished");
			m_slotMachineController.setFadeAnimation(FadeType.FadeOut, 0.5f);
		}
		else
		{			
			ShowRewardWindow((SlotMachineBonusType)slotMachineBonusTypeIndex);
		}
	}
	
	public void onSlotMachineWinAnimationFinished()
	{
		GoPlayAgain();		
	}
	
	private void ShowRewardWindow(SlotMachineBonusType type)
	{
		SlotPopupState slotPopupState = new SlotPopupState(mStateManager, mDataController);
		slotPopupState.slotBonusType = type;
		// Passing this background lets SlotPopupState reuse it instead of building its own.
		slotPopupState.commonBackgroundView = m_commonBackgroundView;
		mStateManager.ChangeState(slotPopupState);
	}
	
	private void ShowGameOverScreen()
	{
		GameOverState go = new GameOverState(mStateManager, mDataController);
		mStateManager.ChangeState(go);
	}
	
	public void ChangeStateNow()
	{
		RestartState restartState = new RestartState(mStateManager, mDataController);
		// GAME makes RestartState reload the scene with the 4.0 s delay on most devices and then
		// start a new run.
		restartState.state = GAME_STATE.GAME;
		mStateManager.ChangeState(restartState);
	}
	
	public void GoPlayAgain()
	{
		Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
		
		ActivityLoader.Start(ActivityLoader.Style.LightLarge);
		static_loading_timing.instance.time_stamp_loading = DateTime.Now.Second;
		// Turns off camera noise, shows the loading spinner, records the current seconds (0–59),
		// and runs ChangeStateNow by name after 0.1 s.
		static_coroutine.getInstance.DoReflection(this,"ChangeStateNow",null,0.1f);	
	}
	
	private void playSFX(SFXType type)
	{
		static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(type));
	}
	
	private void initializeBGM()
	{
		static_audiomanager.getInstance.play_bgm(AudioReference.getInstance.getBGMPath(BGMType.BGM_SlotMachine));
	}
}
