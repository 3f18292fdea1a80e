/*
 * Runs the end-of-game sequence. A popup shows three configured messages one at a time, then a
 * fade to black plays, and a continue button then returns to the main menu through RestartState.
 * OnStart fetches and initializes both controllers before building messages, attaching handlers,
 * starting the controllers and showing the first message. Pause and resume detach and reattach the
 * handlers and stop and restart the controllers. OnEnd also destroys both controllers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameFinishedState : BasicGameState {

	GameFinishedController m_gameFinishedController;
	PopupMessageController m_gameFinishedPopupMessageController;

	List<string> _messageList;
	GameFinishedConfigDO _gfcdo;
	/// <summary>
	/// Number of messages dismissed. It is also the index of the next message to show, and it
	/// equals the list count once every message has been read.
	/// </summary>
	int _messagesRead = 0;

	public GameFinishedState(GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController) {

		
	}

	public override void OnStart(){
		InitializeState();
		InitializeMessages();
		AddButtonClickHandlers();
		StartControllers();
		StartMessages();
	}

	public override void OnEnd(){
		RemoveButtonClickHandler();
		StopControllers();
		m_gameFinishedPopupMessageController.Destroy();
		m_gameFinishedController.Destroy();
	}
	public override void OnPause(){
		RemoveButtonClickHandler();
		StopControllers();
	}
	public override void OnResume(){
		AddButtonClickHandlers();
		StartControllers();
	}
	public override void OnUpdate(){
	}	
	void InitializeState(){
		m_gameFinishedPopupMessageController = this.GetSingleComponent<PopupMessageController>();
		m_gameFinishedPopupMessageController.Initialize();
		m_gameFinishedPopupMessageController.setMessageSpeedRate(20.0f);
		m_gameFinishedController = this.GetSingleComponent<GameFinishedController>();
		m_gameFinishedController.Initialize();
		m_gameFinishedController.startFadeInAnimation();

	}
	void InitializeMessages(){
		_messageList = new List<string> ();
		// The three message texts come from a fresh config object.
		_gfcdo = new GameFinishedConfigDO();
		_messageList.Add (_gfcdo.gfMessage1);
		_messageList.Add (_gfcdo.gfMessage2);
		_messageList.Add (_gfcdo.gfMessage3);
	}

	void AddButtonClickHandlers() {
		m_gameFinishedPopupMessageController.AddContinueButtonClickHandler(new UIEventListener.VoidDelegate(onClickContinueMessage));   
		m_gameFinishedController.EnableContinueButtonClickHandler(true,new UIEventListener.VoidDelegate(onClickContinueGameFinished));  
	}
	
	void RemoveButtonClickHandler() {
		m_gameFinishedPopupMessageController.RemoveContinueButtonClickHandler(new UIEventListener.VoidDelegate(onClickContinueMessage)); 
		m_gameFinishedController.EnableContinueButtonClickHandler(false,new UIEventListener.VoidDelegate(onClickContinueGameFinished));  
	}
	
	void StartControllers() {
		m_gameFinishedPopupMessageController.StartState();
		m_gameFinishedController.StartState();
	}
	void StopControllers() {
		m_gameFinishedPopupMessageController.StopState();
		m_gameFinishedController.StopState();
	}
	void StartMessages(){

		// Shows message 0 with an empty title; the later messages are shown by
		// onClickContinueMessage.
		m_gameFinishedPopupMessageController.setMessageLabel(string.Empty,_messageList[0] ,false);
		m_gameFinishedPopupMessageController.setMessageWindowActive(true);

	}
	#region Input Callbacks

	/// <summary>
	/// Increments before comparing. With three messages, the first tap makes 1 and shows message 1,
	/// and the second shows message 2. The third reaches 3, hides the window and starts the fade to
	/// black.
	/// </summary>
	void onClickContinueMessage(GameObject go){
		if(++_messagesRead == _messageList.Count){

			m_gameFinishedPopupMessageController.setMessageWindowActive(false);
			m_gameFinishedController.startFadeToBlackAnimation();
		} else {
			m_gameFinishedPopupMessageController.setMessageLabel(string.Empty,_messageList[_messagesRead],false);
		}
	}

	/// <summary>
	/// Ignored until every message has been read, so an early tap on the game-finished continue
	/// button does nothing.
	/// </summary>
	void onClickContinueGameFinished(GameObject go){

		if(_messagesRead == _messageList.Count)
		{
			Debug.Log ("Super Done");
			RestartState restartState = new RestartState(mStateManager, mDataController);
			// The RestartState is pointed at the main menu before the state change.
			restartState.state = GAME_STATE.MAINMENU;
			mStateManager.ChangeState(restartState);
		}
	}
	#endregion


}
