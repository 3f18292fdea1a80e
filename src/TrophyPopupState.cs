/*
 * Rolls whether the player wins a trophy for the current episode, updates and saves the trophy
 * data and episode progress, and fills the popup with the matching title, description, name and
 * body-part sprites and sound. The fields set during the roll (titleState, cached_trophy,
 * _isTrophyCollectionComplete) are read later by onClickContinue, which shares a won trophy when
 * auto-share is on and then moves either to a new SlotMachineState or, after a fade, to
 * EndingState. Button and checkbox handlers are attached on start and resume and detached on pause
 * and end.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrophyPopupState : BasicGameState
{
	public TrophyPopupState(GameStateManager stateManager, PlayerDataController dataController)
		: base(stateManager, dataController) {

	}

	/// <summary>
	/// The order matters: InitState must run first because every later step uses the controller,
	/// InitValues must run before the roll so the title and description names already carry "_JP",
	/// and InitSNS_UICheckbox must run before AddButtonHandlers because its session flags decide
	/// which checkbox handlers get attached.
	/// </summary>
	public override void OnStart() {
		InitState();
		InitValues();
		InitSNS_UICheckbox();
		AddButtonHandlers();
		getRandomTrophyReward();
		StartControllers();
	}
	
	private void InitState() {
		m_trophyPopupController = GetSingleComponent<TrophyPopupController>();
		m_trophyPopupController.Initialize();
		m_trophyPopupController.setSlideAnimation(SlideType.Down, 0.5f, true);
		m_trophyPopupController.DestroyRedBackground();

		m_commonBackgroundView = new CommonBackgroundView();
		m_commonBackgroundView.CreateGUI();
	}

	private void InitValues() {
		isJP = Static_LocalizationManager.getInstance.isJapaneseLanguage();
		// Each sprite name gets "_JP" appended, so "tp_msg_won1" becomes "tp_msg_won1_JP".
		if (isJP) {
			titleWon += "_JP";
			titleLose += "_JP";
			descWon += "_JP";
			descLose += "_JP";
		}
	}

	public override void OnEnd() {
		Debug.Log("TrophyPopupState OnEnd");
		RemoveButtonHandlers();
		StopControllers();
		m_trophyPopupController.Destroy();
	}

	public override void OnPause() {
		RemoveButtonHandlers();
		StopControllers();
	}

	public override void OnResume() {
		AddButtonHandlers();
		StartControllers();
	}

	public override void OnUpdate() {

	}

	private void InitSNS_UICheckbox() {
		// The assignments inside the arguments store the session flags read by AddButtonHandlers
		// and onClickContinue; sessions are checked only here, so a session opened while the popup
		// is shown does not change them.
		m_trophyPopupController.setFacebookCheckboxEnabled((hasFBSession = Facebook.HasOpenSession()));
		m_trophyPopupController.setTwitterCheckboxEnabled((hasTWSession = Twitter.HasOpenSession));
	}
	
	// Buttons
	private void AddButtonHandlers() {
		m_trophyPopupController.AddContinueButtonClickHandlerHandler(onClickContinue);


		// A checkbox handler is attached only when its service had an open session at start.
		if (hasFBSession)
			m_trophyPopupController.AddFacebookCheckboxHandler(onFacebookStateChange);
		if (hasTWSession)
			m_trophyPopupController.AddTwitterCheckboxHandler(onTwitterStateChange);
	}

	private void RemoveButtonHandlers() {
		m_trophyPopupController.RemoveButtonHandlers();
		
		m_trophyPopupController.RemoveShareCheckboxHandler(onShareStateChange);
		m_trophyPopupController.RemoveTwitterAndFacebookCheckboxHandler(onTwitterStateChange, onFacebookStateChange);
	}
	
	private void StartControllers() {
		m_trophyPopupController.StartState();
	}
	
	private void StopControllers() {
		m_trophyPopupController.StopState();
	}
	
	private void getRandomTrophyReward() {
		Dictionary<string, TrophyDC> trophyDictionary = mDataController.getPlayerAccountData().trophyDict;
		List<string> trophyKeyList = mDataController.getPlayerAccountData().trophyKeyList;
		TrophyType currentEpisode = mDataController.getPlayerAccountData().currentEpisode;
		int trophyCounter = mDataController.getPlayerAccountData().episodeTrophyCounter;
		string episodeTitle = string.Empty;
		bool isWin = false;
		int randomTrophyInd;
		string id = string.Empty;
		// Win chance in percent: if the cast episode value is 0 this gives 1/2*100 = 50, and for 1
		// it gives 33.3; Random.Range(0, 100) yields integers 0 to 99, so 50 of them fall below
		// 50.
		float correctChance = (1f/((int)mDataController.getEpisode() + 2f)) * 100f;
		Debug.Log((int)currentEpisode+" "+currentEpisode.ToString()+" "+correctChance+" "+trophyCounter);
		// The cheat check forces a win regardless of the roll.
		if (UnityEngine.Random.Range(0, 100) < correctChance || mDataController.onCheat()) {
			List<TrophyDC> lockedEpisodeTrophyList = new List<TrophyDC>();
			// Candidates are the trophies of the current episode that are still locked.
			foreach (TrophyDC val in trophyDictionary.Values) {
				if (val.isLocked && val.trophyType == currentEpisode) {
					lockedEpisodeTrophyList.Add(val);
				}
			}
			id = lockedEpisodeTrophyList[UnityEngine.Random.Range(0, lockedEpisodeTrophyList.Count)].id;
			isWin = true;
		} else {
			isWin = false;
			// On a loss, keys are drawn until one belongs to another episode, so the part shown as
			// wrong never comes from the current episode.
			do {
				randomTrophyInd = UnityEngine.Random.Range(0, trophyKeyList.Count);
			} while(trophyDictionary[trophyKeyList[randomTrophyInd]].trophyType == currentEpisode);
			id = trophyDictionary[trophyKeyList[randomTrophyInd]].id;
		}
		
		if (isWin) {
			playSFX(SFXType.SFX_RightItem);
			cached_trophy = trophyDictionary[id];
			// Unlocking changes the shared dictionary entry, which is written back and saved at
			// the end of this method.
			trophyDictionary[id].isLocked = false;
			episodePart = cached_trophy.name;
			setDateAcquired(cached_trophy);

			// The counter counts wins within the current episode; the fifth win completes it.
			trophyCounter += 1;
			m_trophyPopupController.setCondition(titleWon);
			
			// The ending cheat makes this win count as the fifth part of the Soul episode.
			if (mDataController.onCheat() && onEndingCheat) {
				currentEpisode = TrophyType.Soul;
				trophyCounter = 5;
			}
			string characterPartStr = "You've got the right one! Lets bring grandma back to her life";
			episodeTitle = "Grandma's ";
			// On the fifth win of the Soul episode the completion flag sends Continue to the
			// ending; for any other episode the counter resets and the stored episode advances by
			// one, while the local currentEpisode keeps the episode just won for the achievement
			// below.
			if (trophyCounter == 5) {
				if (currentEpisode == TrophyType.Soul) {
					characterPartStr = "Congratulations, You've found the last part of Grandma";
					_isTrophyCollectionComplete = true;
				} else {
					int nextEpisode = (int)currentEpisode + 1;
					mDataController.setEpisodeTrophyCounter(0);
					mDataController.setEpisode((TrophyType)nextEpisode);
				}
			} else {
				mDataController.setEpisodeTrophyCounter(trophyCounter);
			}
			m_trophyPopupController.setDescSpriteName(descWon);
			AchievementsManager.Instance.AddAchievement(currentEpisode);
			episode = (int)currentEpisode;
			titleState = titleWon;
		} else {
			playSFX(SFXType.SFX_WrongItem);
			m_trophyPopupController.setCondition(titleLose);
			m_trophyPopupController.setDescSpriteName(descLose);
			titleState = titleLose;
		}
		// For a trophy named "Left Hand" in Japanese after a win this yields
		// "tp_LeftHand_JP_Correct", while the body-part sprite keeps the space: "TC-Left Hand".
		string checkName = trophyDictionary[id].name.Replace(" ", string.Empty);
		string trophyDescSpriteName = "tp_"+checkName + (isJP ? "_JP" : string.Empty) + (isWin? "_Correct" : "_Wrong");
		string bodyPartSpriteName = _preTrophySpriteName + trophyDictionary[id].name;
		m_trophyPopupController.setNameSpriteName(trophyDescSpriteName);
		m_trophyPopupController.setBodyPartSprite(bodyPartSpriteName);
		// The account data is saved after a loss too, not only after a win.
		mDataController.setTrophyDictionary(trophyDictionary);
		mDataController.saveAccountData();
	}

	/// <summary>
	/// Builds text such as "Acquired at Forest " followed by the short time, the month-day pattern
	/// and the year; the "t" and "m" formats follow the current culture.
	/// </summary>
	private void setDateAcquired(TrophyDC tdc) {
		string dateAcquired = "Acquired at ";
		dateAcquired += "Forest ";
		dateAcquired += DateTime.Now.ToString("t")+" ";
		dateAcquired += DateTime.Now.ToString("m")+" ";
		dateAcquired += DateTime.Now.Year;
		tdc.dateAcquired = dateAcquired;
	}

	// Button click event handler
	private void onClickContinue(GameObject go) {
		playSFX(SFXType.SFX_Pause);
		Debug.Log("---------------------------------- post "+hasFBSession+SocialManager.IsAutoShareFBEnabled()+" "+hasTWSession+SocialManager.IsAutoShareTWEnabled());
		// titleState equals titleWon only when the roll was a win, so nothing is shared after a
		// loss.
		if (titleState == titleWon) {
			if ((hasFBSession && SocialManager.IsAutoShareFBEnabled()) ||
			    (hasTWSession && SocialManager.IsAutoShareTWEnabled())) {
				SocialManager.ShareAchievement(cached_trophy);
			}
		}

		if (_isTrophyCollectionComplete) {
			// The string names the method on this state that runs when the fade ends, so
			// GameFinishedFadeOutAnimationFinished must keep its name and stay public.
			FadeAnimation.setAnimation(true, m_commonBackgroundView.getBackgroundGO(), FadeType.FadeToColor, 0.3f, Color.black, this, "GameFinishedFadeOutAnimationFinished", null, true); 
			m_trophyPopupController.setFadeAnimation(FadeType.FadeOut, 0.3f, Color.black,true);
		} else {
			SlotMachineState state = new SlotMachineState(mStateManager, mDataController);
			// The background view is handed to the next state so it is reused rather than created
			// again.
			state.m_commonBackgroundView = m_commonBackgroundView;
			mStateManager.ChangeState(state);			
		}
	}

	public void GameFinishedFadeOutAnimationFinished() {
		mStateManager.ChangeState(new EndingState(mStateManager, mDataController));
	}
	
	private void onShareStateChange(bool state) {
		playSFX(SFXType.SFX_OK);
		SocialManager.EnableAutoShare(state);
	}
	
	private void onTwitterStateChange(bool state) {
		playSFX(SFXType.SFX_OK);
		SocialManager.EnableAutoShareTW(state);
	}

	private void onFacebookStateChange(bool state) {
		playSFX(SFXType.SFX_OK);
		SocialManager.EnableAutoShareFB(state);
	}

	private void playSFX(SFXType type) {
		static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(type));
	}

	
	/// <summary>
	/// Public flag set from outside this class; it has an effect only while onCheat() is also true.
	/// </summary>
	public bool onEndingCheat = false;

	private GameFinishedConfigDO _gfcdo;
	
	private TrophyPopupController m_trophyPopupController;
	
	private TrophyDC cached_trophy;
	private CommonBackgroundView m_commonBackgroundView;

	private int messageInd = 0;
	/// <summary>
	/// Set only when the final Soul part is won; read by onClickContinue to choose the ending.
	/// </summary>
	private bool _isTrophyCollectionComplete = false;

	private bool isJP = false;
	
	private string titleWon = "tp_msg_won1";
	private string titleLose = "tp_msg_lose1";
	
	private string descWon = "tp_desc_won1";
	private string descLose = "tp_desc_lose1";
	
	private string trophyRoomNamePrefix;
	private string _preTrophySpriteName = "TC-";
	
	private string titleState = string.Empty;
	private int episode = -1;
	private string episodePart = string.Empty;

	private bool hasFBSession = false;
	private bool hasTWSession = false;
}
