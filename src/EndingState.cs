/*
 * Plays the end-of-game sequence as a chain of animation callbacks. A congratulations title and
 * description scale in and the message fades out; a story sprite scrolls up from below the screen
 * and fades; the same sprite is then swapped to the staff roll and scrolls fully across, and a
 * logo sprite fades. When the last fade ends, the account is marked as having finished the game,
 * stage and trophy data are reset and saved, and a RestartState aimed at the main menu replaces
 * this state.
 */
using UnityEngine;

public class EndingState : BasicGameState
{
	private EndingView m_endingView;
	private UISprite message_TitleSprite;
   	private UISprite message_DescSprite;
	private GameObject message_GO;

	private UISprite movingText_Sprite;
	private GameObject movingText_GO;
	private MoveAnimation movingText_MoveAnim;
	private FadeAnimation movingText_FadeAnim;

	/// <summary>
	/// Durations in seconds of the story scroll and the staff-roll scroll.
	/// </summary>
	private float story_move_time = 25f;
	private float staff_move_time = 27.5f;

	public EndingState (GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController)
	{
	}
	
	public override void OnStart ()
	{
		InitializeState ();
		InitBGM();
		StartCongrats();
	}

	public override void OnEnd(){}

	/// <summary>
	/// Increments the finished-game count, returns the player to stage 1 and resets trophies, then
	/// saves, so the reset is persisted before the state changes.
	/// </summary>
	private void ResetStageData ()
	{
		mDataController.getPlayerAccountData().gameFinishedCount++;
		mDataController.getPlayerAccountData().stageNumber = 1;
		mDataController.resetTrophyData();
		mDataController.saveAccountData();
	}
	
	private void InitializeState ()
	{
		m_endingView = new EndingView();
		m_endingView.CreateGUI();
		
		message_TitleSprite = m_endingView.getMessageTitleSprite();
		message_DescSprite = m_endingView.getMessageDescSprite();
		message_GO = m_endingView.getMessageGO();
		movingText_Sprite = m_endingView.getMovingTextSprite();
		movingText_Sprite.enabled = false;		
		movingText_GO = m_endingView.getMovingTextGO();
		// For Japanese the child sprite's name gets a "_JP" suffix, selecting the localized
		// variant of the same image.
		string spriteName = movingText_GO.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
		if(Static_LocalizationManager.getInstance.isJapaneseLanguage() == true)
		{
			spriteName = spriteName + "_JP";
		}
		movingText_GO.transform.Find("Sprite").GetComponent<UISprite>().spriteName = spriteName;
	}
	
	private void InitBGM ()
	{
		static_audiomanager.getInstance.stop_allsfx();
		AudioReference.getInstance.playBGM(BGMType.BGM_Ending_v2);

	}

	public void onMessageFinishedScaling()
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_High_Hit, 0.0f);
	}


	/// <summary>
	/// Both texts start at three times their current scale and shrink back, and each plays the hit
	/// sound when done; the two calls differ only in target and in their fifth argument (0 versus
	/// 1). The message object then fades out over 1 second and continues at onCongratsFinished.
	/// </summary>
	private void StartCongrats()
	{
		ScaleAnimation.setAnimation(message_TitleSprite.gameObject, 
									message_TitleSprite.cachedTransform.localScale * 3f, 
									message_TitleSprite.cachedTransform.localScale,
									0.2f, 0, 0.02f, true, this, "onMessageFinishedScaling",
									null, true, true);
		ScaleAnimation.setAnimation(message_DescSprite.gameObject, 
									message_DescSprite.cachedTransform.localScale * 3f, 
									message_DescSprite.cachedTransform.localScale,
									0.2f, 1, 0.02f, true, this, "onMessageFinishedScaling",
									null, true, true);
		FadeAnimation.setAnimation(true, message_GO, FadeType.FadeOut, 1.0f, Color.clear,
								   this, "onCongratsFinished", null, true, 2.5f);
	}

	public override void OnUpdate ()
	{
	}

	public void onCongratsFinished()
	{		
		// Uses localScale.y as the sprite's height: it starts half its height below the screen's
		// bottom edge and moves to y = h/2 + 10. Example: a 400-unit sprite on a 600-pixel screen
		// goes from y = -500 to y = 210.
		Vector3 initPos = Vector3.down*(movingText_Sprite.cachedTransform.localScale.y/2 + Screen.height/2);
		Vector3 halfPos = Vector3.up*(movingText_Sprite.cachedTransform.localScale.y/2+10);
		movingText_Sprite.enabled = true;
		movingText_MoveAnim = MoveAnimation.setAnimation(movingText_GO, initPos, 
		                                  halfPos, story_move_time, 0.2f, true);
		// The fade gets story_move_time + 2 = 27 seconds as its last argument, two seconds more
		// than the scroll; its callback starts the staff roll.
		movingText_FadeAnim = FadeAnimation.setAnimation(true, movingText_Sprite.gameObject, FadeType.FadeOut,
		                                                 1.4f, Color.clear, this, "onStoryFinished", null, true,
		                                                 story_move_time+2f);		
	}

	public void onStoryFinished()
	{
		// Reuses the story sprite for the staff roll: the colour is reset after the fade, and
		// MakePixelPerfect resizes it to the new image, which is why the positions below are
		// computed afterwards.
		movingText_Sprite.color = Color.white;
		movingText_Sprite.spriteName = "e_staff";
		movingText_Sprite.MakePixelPerfect();

		Vector3 initPos = Vector3.down*(movingText_Sprite.cachedTransform.localScale.y/2 + Screen.height/2);
		// The staff roll travels from fully below the screen to fully above it, e.g. y = -500 to
		// 500 for a 400-unit sprite on a 600-pixel screen; the existing MoveAnimation is
		// reconfigured rather than recreated.
		Vector3 finalPos = Vector3.up*(movingText_Sprite.cachedTransform.localScale.y/2 + Screen.height/2);
		movingText_MoveAnim.setValues(initPos, finalPos,staff_move_time);
		movingText_MoveAnim.addCallBack(this, "onStaffFinished");
		movingText_MoveAnim.StartAnimation(true);

		// The logo sprite is placed at the same starting point and shown.
		m_endingView.getRenbeTecSprite().cachedTransform.localPosition = initPos;
		m_endingView.getRenbeTecSprite().enabled = true;
	}

	public void onStaffFinished()
	{
		FadeAnimation.setAnimation(true, m_endingView.getRenbeTecSprite().gameObject, FadeType.FadeOut,
		                           1.4f, Color.clear, this, "onRenbeTecLogoFinished", null, true,
		                           2f);	
	}

	public void onRenbeTecLogoFinished()
	{
		ResetStageData();
		RestartState restartState = new RestartState (mStateManager, mDataController);
		restartState.state = GAME_STATE.MAINMENU;	
		mStateManager.ChangeState (restartState);
	}
}
