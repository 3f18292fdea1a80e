/*
 * Shows the instructions panel and fades it in, and only once the fade-in finishes does it attach
 * the I-understand button and the never-show checkbox. Clicking the button detaches those
 * listeners and fades the panel out. The same onFadeAnimFinished callback then finds
 * _fadeInAnimFinished already true and switches to GameRunningState. The checkbox value goes into
 * the account data, which is saved when the state ends.
 */
using UnityEngine;

public class InstructionState : BasicGameState
{
	
	
	private InstructionView m_instructionView;
	private FadeAnimation m_fadeAnim;
	private bool _fadeInAnimFinished;
	
    public CommonBackgroundView m_commonbackgroundView;
	
	
	public InstructionState(GameStateManager stateManager, PlayerDataController dataController) :  base(stateManager, dataController)
	{
		
	}
	
	public override void OnStart()
	{
		InitView();
		// Copies the checkbox's starting value into the account flag, so the flag is set even if
		// the player never toggles it.
		mDataController.getPlayerAccountData().ins_didCheckControls = m_instructionView.getNeverShowCheckbox().isChecked;
	}
	
	public override void OnEnd()
	{
		RemoveListeners();
		Object.Destroy(m_instructionView.InstructionsGO);
		mDataController.saveAccountData();
        Object.Destroy(m_commonbackgroundView.CommonBackgroundGO);
	}
	
	public override void OnPause()
	{
		RemoveListeners();
	}
	
	public override void OnResume()
	{
		AddListeners();
	}
	
	
	private void InitView()
	{
		m_instructionView = new InstructionView();
		m_instructionView.CreateGUI();
		m_fadeAnim = FadeAnimation.setAnimation(true, m_instructionView.getPanelGO(), FadeType.FadeIn, 0.8f, Color.clear, this, "onFadeAnimFinished");
	}
	
	private void AddListeners()
	{
		m_instructionView.AddIUnderstandButtonClickHandler(onClickIUnderstand);
		m_instructionView.getNeverShowCheckbox().onStateChange += onNeverShowStateChange;
	}
	
	private void RemoveListeners()
	{
		m_instructionView.RemoveButtonHandlers();
		m_instructionView.getNeverShowCheckbox().onStateChange -= onNeverShowStateChange;
	}
	
	// CALL BACKS
	private void onClickIUnderstand(GameObject go)
	{
		RemoveListeners();
		m_fadeAnim.setValues(FadeType.FadeOut, 0.8f);
		m_fadeAnim.addCallBack(this, "onFadeAnimFinished");
		m_fadeAnim.StartAnimation();
		AudioReference.getInstance.playSFX(SFXType.SFX_Pause);
	}
	
	private void onNeverShowStateChange(bool flag)
	{
		// No sound plays for checkbox changes that come before the fade-in has finished.
		if ( _fadeInAnimFinished )
			AudioReference.getInstance.playSFX(SFXType.SFX_OK);
		mDataController.getPlayerAccountData().ins_didCheckControls = flag;
	}
	
	public void onFadeAnimFinished()
	{
		if ( _fadeInAnimFinished )
		{
			//change state to running
			mStateManager.ChangeState(new GameRunningState(mStateManager, mDataController));
			return;
		}
		AddListeners();
		_fadeInAnimFinished = true;
	}

}
