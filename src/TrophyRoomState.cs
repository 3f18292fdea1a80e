/*
 * Shows the trophy room: on start it sets up the controller with a fade-in, attaches close, next
 * and previous handlers, marks each trophy as locked or unlocked with its name and acquisition
 * date, and hides the "shade" object. OnEnd restores the shade's earlier visibility. Close fades
 * out and pops this state when the fade finishes, returning to the state beneath it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrophyRoomState : BasicGameState {

	public TrophyRoomState(GameStateManager stateManager, PlayerDataController dataController)
		: base(stateManager, dataController) {
		
	}
	
	public override void OnStart() {
		InitControllers();
		AddButtonHandlers();
		StartControllers();
		setUnlockedTrophies();
		setHasCommonBackground();
		// The shade's visibility is saved before it is hidden so OnEnd can restore it; both
		// lookups need a scene object named "shade" with a renderer.
		shadeShown = GameObject.Find("shade").renderer.enabled;
		GameObject.Find("shade").renderer.enabled = false;
	}
	
	public override void OnEnd() {
		StopControllers();
		GameObject.Find("shade").renderer.enabled = shadeShown;
		RemoveButtonHandlers();

		m_trophyRoomController.Destroy();
	}
	
	public override void OnPause() {
		StopControllers();
		RemoveButtonHandlers();
	}
	
	public override void OnResume() {
		AddButtonHandlers();
		StartControllers();
	}
	
	private void InitControllers() {
		m_trophyRoomController = GetSingleComponent<TrophyRoomController>();
		m_trophyRoomController.Initialize();

		m_trophyRoomController.setFadeAnimation(FadeType.FadeIn, 0.8f, null, null);
	}
	
	// Buttons
	private void AddButtonHandlers() {
		m_trophyRoomController.AddCloseButtonClickHandler(onClickClose);
		m_trophyRoomController.AddNextButtonClickHandler(onClickNext);
		m_trophyRoomController.AddPreviousButtonClickHandler(onClickPrevious);
	}
	
	private void RemoveButtonHandlers() {
		m_trophyRoomController.RemoveButtonHandlers();
	}
	
	private void StartControllers() {
		m_trophyRoomController.StartState();
	}
	
	private void StopControllers() {
		m_trophyRoomController.StopState();
	}
	
	public override void OnUpdate() {
		
	}
	
	private void onClickClose(GameObject go) {
		playSFX(SFXType.SFX_Pause);
		// The string names the method run on this state when the fade ends, so
		// onClickCloseAnimationFinished must keep its name and stay public.
		m_trophyRoomController.setFadeAnimation(FadeType.FadeOut, 0.8f, this, "onClickCloseAnimationFinished");
	}

	private void onClickNext(GameObject go) {
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0);
		m_trophyRoomController.nextPanel();
	}

	private void onClickPrevious(GameObject go) {
		AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0);
		m_trophyRoomController.previousPanel();
	}

	public void onClickCloseAnimationFinished() {
		mStateManager.PopState();	
	}

	private void setUnlockedTrophies() {
		Dictionary<string, TrophyDC> trophyDictionary = mDataController.getPlayerAccountData().trophyDict;
		List<string> trophyKeyList = mDataController.getPlayerAccountData().trophyKeyList;
		
		// Trophies are visited in trophyKeyList order, which requires the list to hold at least as
		// many keys as the dictionary has entries.
		for (int i = 0; i < trophyDictionary.Count; i++) {
			TrophyDC tdc = trophyDictionary[trophyKeyList[i]];
			m_trophyRoomController.setTrophyUnlocked(tdc.trophyType, !tdc.isLocked, tdc.name, tdc.dateAcquired);
		}
	}

	public void setHasCommonBackground() {
		if ((_hasCommonBackground = true) && m_trophyRoomController != null) {
			m_trophyRoomController.DestroyRedBackground();
		}
	}

	private bool _hasCommonBackground;
	private TrophyRoomController m_trophyRoomController;
	private bool shadeShown =false;

	private void playSFX(SFXType type) {
		static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(type));
	}
}
