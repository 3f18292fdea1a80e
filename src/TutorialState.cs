/*
 * Runs a scripted tutorial as a game state, stepping through TutorialType values by incrementing a
 * counter. Each step first shows a popup message with the characters frozen. Pressing continue
 * resumes play, and then per-frame checks or gameplay signals decide when moveToNextTutorial
 * advances to the next step or when tryAgain shows a retry message. OnUpdate runs the per-frame
 * checks only while no message window is open. Signal subscriptions are added and removed per step
 * type, so each step reacts only to its own events. The last step and the pause button both clear
 * the tutorial flag, save, and change to a RestartState aimed at the main menu.
 */
using UnityEngine;

public class TutorialState : BasicGameState
{
	//Controllers
	private PopupMessageController		m_tutorialPopupMessageController;
	private TutorialObstacleController		m_tutorialObstacleController;
	private TutorialQTEController			m_tutorialQTEController;
	private	EnemyController					m_enemyController;
	private PlayerController				m_playerController;
	private	TerrainController				m_terrainController;
	
	private GameRunningHudController		m_gameRunningHudController;
	private AudioController					m_audioController;
	
	private SmoothLookAt					cameraFollow;

	/// <summary>
	/// Seconds of continuous movement required in each direction during the Controls step before it
	/// moves on.
	/// </summary>
	private float _controlsTimePerSide = 1.0f;
	private ObstacleController				m_obstacleController;
	private EnemyIndicatorController		m_enemyIndicatorController;
	
	//External Camera Script	
	private SmoothFollow        s_follow;
	
	private CameraAnimation     _cameraAnimation;
	/// <summary>
	/// True while the player controller is held stopped so the wolf gets a lead; cleared by
	/// updateWolfHeadStart once _timeWolfIsAhead passes _wolfHeadStart.
	/// </summary>
	private bool _isOnHeadStart = true;

	//Config Obj
	private int						_tutorialCtr;
	/// <summary>
	/// Step index cast straight to TutorialType; only moveToNextTutorial increments it, so the
	/// enum's declaration order is the tutorial order.
	/// </summary>
	private TutorialConfigDO 		_tcdo;
	private TutorialType 			_tutorialType;

	private MonoTimer 				_startTimer;
	/// <summary>
	/// Set by startWindowMessage and cleared by onClickContinue; while true, OnUpdate skips every
	/// per-frame check, so timers and movement checks pause during messages.
	/// </summary>
	private bool					_inMessageWindow;
	
	private Transform 				red_cachedTrans;
	private Transform 				wolf_cachedTrans;

	
	
	//Control
	private bool 				_didAdviceGoingRight;
	/// <summary>
	/// Becomes true on the first detected move in the current direction and stays true until
	/// checkTutorialControls resets it after _controlsTimePerSide.
	/// </summary>
	private bool 				_redIsMoving;
	private bool 				_didGoLeft;
	private bool 				_didGoRight;
	private float 				_controlsTimer;
	/// <summary>
	/// Obtained or added in Controls_setImageRotation; the Obstacle step stops it, which relies on
	/// the Controls step having set it first.
	/// </summary>
	private RotateAnimation		controls_RotateAnimation;

	//Obstacle
	private int					_ObstacleRedo;
	/// <summary>
	/// Z position of the farthest tutorial obstacle; both characters must pass it to finish the
	/// Obstacle step, and it is re-read whenever the scene is redone.
	/// </summary>
	private float				_farthestObstacle;
	/// <summary>
	/// Guards the wolf's move-to-center command so it is issued once per pass of the Obstacle step.
	/// </summary>
	private bool 				_wolfWillGoToCenter;

	//Bloodpoints
	private float 				_wolfHitTimer;
	private bool 				_isWolfHit;

	//Booster
	private bool				_onBooster;
	/// <summary>
	/// Lead in seconds given to the wolf at start, 0.4 s, before the player controller starts.
	/// </summary>
	private float				_wolfHeadStart = 0.4f;

	//trophy
	private bool				_isTrophyPartDone;

	//qte
	private bool				_QTEFailed;
	private int					_QTERedo;
	/// <summary>
	/// False until the first QTE trigger has been explained: the first trigger advances to the
	/// explanation step, and later triggers start the QTE directly.
	/// </summary>
	private bool 				_QTEdidExplain;
	/// <summary>
	/// Set by onQTEDone to start the post-QTE delay counted in _QTETimer.
	/// </summary>
	private bool				_QTEDoneFinish;
	private float 				_QTETimer;
	/// <summary>
	/// Seconds to wait after a QTE result before either advancing or retrying.
	/// </summary>
	private float 				_QTEDoneDelay = 1.5f;

	//success
	private bool 				_success;
	
	//Positions
	private Vector3 			red_cachedPos;
	private Vector3 			wolf_cachedPos;
	/// <summary>
	/// Accumulates only while _isOnHeadStart is true; it is not reset here, and the head start is
	/// only begun from OnStart.
	/// </summary>
	private float 				_timeWolfIsAhead;


	public TutorialState (GameStateManager stateManager, PlayerDataController dataController) : base (stateManager, dataController)
	{
		
	}
	
	/// <summary>
	/// InitValues must run before InitializeState because InitializeState reads the speed rate from
	/// _tcdo. The characters are then started, and StartWolfHeadStart immediately stops the player
	/// again, so only the wolf moves at first.
	/// </summary>
	public override void OnStart ()
	{
		InitValues ();
		InitializeState ();
		StartTutorialControllers(TutorialType.Intro);
		Addsignals (TutorialType.Intro);
		StartCharacterControllers ();
		StartWolfHeadStart();
		
	}
	
	/// <summary>
	/// Runs when another state is pushed on top, such as the trophy popup. Signals, buttons and the
	/// HUD, terrain and popup controllers are detached for the current step, so the hidden tutorial
	/// reacts to nothing.
	/// </summary>
	public override void OnPause ()
	{
		Debug.Log("ONPAUSE");
		Removesignals(_tutorialType);
		RemoveButtonClickHandlers ();
		StopTutorialControllers(_tutorialType);
	}
	
	/// <summary>
	/// Re-attaches what OnPause detached for the same step. If the trophy popup was the reason for
	/// the pause, the tutorial advances on return.
	/// </summary>
	public override void OnResume ()
	{
		Addsignals(_tutorialType);
		StartTutorialControllers(_tutorialType);
		if(_tutorialType == TutorialType.Trophy && _isTrophyPartDone)
		{
			moveToNextTutorial();
		}
		AddButtonClickHandlers ();
	}
	
	/// <summary>
	/// Besides the step cleanup, it also detaches the booster button handler, which is attached
	/// only during the Booster step.
	/// </summary>
	public override void OnEnd ()
	{
		Debug.Log("ONEND");
		Removesignals(_tutorialType);
		
		StopTutorialControllers(_tutorialType);
		RemoveButtonClickHandlers ();
		m_gameRunningHudController.EnableBoosterButtonClickHandler (false, new UIEventListener.VoidDelegate (this.OnClickBooster));
	}
	
	public override void OnUpdate ()
	{
		if (!_inMessageWindow)
		{
			updateWolfHeadStart();
			updateTutorialInputs();
			updateControls();
			updateCharacterBoundaryRestrictions();
		}
	}

	#region INIT
	/// <summary>
	/// The enemy is initialized before the player because the player controller receives the enemy
	/// object. The countdown-end signal is subscribed here, and input handlers are attached only
	/// when that countdown finishes.
	/// </summary>
	private void InitializeState(){
		m_tutorialPopupMessageController 	= this.GetSingleComponent<PopupMessageController> ();
		m_tutorialPopupMessageController.Initialize();
		m_tutorialPopupMessageController.setMessageSpeedRate(_tcdo.tutorialMessageSpeedRate);
		m_tutorialPopupMessageController.setMessageFadeAnimation(FadeType.FadeIn,0.5f);
		
		m_enemyController = this.GetSingleComponent<EnemyController>();
		m_enemyController.Initialize(true);
		wolf_cachedTrans = m_enemyController.GetEnemy().GetComponent<Transform>();

		m_playerController = this.GetSingleComponent<PlayerController>();
		m_playerController.Initialize(m_enemyController.GetEnemy());
		m_playerController.pColliderEnable(true);
		m_playerController.setCrosshairActive(true);
		m_playerController.SelectWeapon(mDataController.getCurrentWeapon());
		red_cachedTrans = m_playerController.GetPlayer().GetComponent<Transform>();
		m_playerController.obstacleColliderEnable(false);
		m_playerController.enableAxisMovement(false);


		m_tutorialObstacleController = this.GetSingleComponent<TutorialObstacleController>();
		m_tutorialObstacleController.Initialize(wolf_cachedTrans,red_cachedTrans);

		m_tutorialQTEController = this.GetSingleComponent<TutorialQTEController>();
		m_tutorialQTEController.Initialize(wolf_cachedTrans, red_cachedTrans);
		
		cameraFollow = Camera.mainCamera.GetComponent<SmoothLookAt>();
		cameraFollow.target = m_playerController.GetPlayer().transform;

		m_gameRunningHudController = this.GetSingleComponent<GameRunningHudController>();
		m_gameRunningHudController.Initialize();
		m_gameRunningHudController.setTimerActive(false);
		m_gameRunningHudController.setBoostCount(0);
		m_gameRunningHudController.setEnemyIndicatorTargetAndUser(wolf_cachedTrans,red_cachedTrans);
		m_gameRunningHudController.setHealthAmount((int)mDataController.getPlayerInfoData().enemyLife);
		// The handler removes itself on first call, so the countdown starts the tutorial only
		// once.
		PlayerSignals.initialGameCountDownTimerEnd.add ((new Signal.SignalHandler(this.onTutorialInitialTimerEnd)));
		m_gameRunningHudController.setStageLabel("Tutorial Stage");
		m_gameRunningHudController.setInitialTimer();



		s_follow = Camera.mainCamera.GetComponent<SmoothFollow>();  
		s_follow.target = m_playerController.GetPlayer().transform;
		
		_cameraAnimation = Camera.mainCamera.GetComponent<CameraAnimation>(); 
		_cameraAnimation.t_enemy = m_enemyController.GetEnemy().transform;
		_cameraAnimation.t_player = m_playerController.GetPlayer().transform;

		m_audioController = this.GetSingleComponent<AudioController>();
		m_audioController.Initialize();			
		
		m_terrainController = this.GetSingleComponent<TerrainController>();
		m_terrainController.Initialize(m_playerController.GetPlayer().transform, mDataController.getTrophyCount());	
		
		m_obstacleController = this.GetSingleComponent<ObstacleController>();
		m_obstacleController.Initialize();
	}

	/// <summary>
	/// Counter 0 casts to the enum's first value; every later step is reached by incrementing it.
	/// </summary>
	private void InitValues(){
		_tutorialCtr = 0;
		_tutorialType = (TutorialType)_tutorialCtr;
		_tcdo = new TutorialConfigDO();
		_inMessageWindow = false;
	}
	#endregion
	#region INITCHARPOS
	private void setCharacterPositions(Vector3 redPos, Vector3 wolfPos){
		red_cachedTrans.position = redPos;
		wolf_cachedTrans.position = wolfPos;	
	}

	/// <summary>
	/// Keeps y and z, zeroes x, and faces forward; for example (7.5, 0, 120) becomes (0, 0, 120).
	/// </summary>
	private void setRedPositionToCenter(){
		Vector3 tempPos = red_cachedTrans.position;
		tempPos.x = 0.0f;
		red_cachedTrans.position = tempPos;
		red_cachedTrans.rotation = Quaternion.identity;
	}
	
	private void setWolfPositionToCenter(){
		Vector3 tempPos = wolf_cachedTrans.position;
		tempPos.x = 0.0f;
		wolf_cachedTrans.position = tempPos;
		wolf_cachedTrans.rotation = Quaternion.identity;
	}
	#endregion
	#region UTIL
	/// <summary>
	/// Freezes both characters and shows the retry text without changing _tutorialType, so the next
	/// continue re-runs continueTutorial for the same step.
	/// </summary>
	private void tryAgain(){
		StopCharacterControllers();
		startWindowMessage(_tcdo.tutorialMessage1_1_1TryAgain);
		_success = false;
	}

	private void enableCollider(bool flag){
		PlayerCollider redCollider = m_playerController.GetPlayer().GetComponent<PlayerCollider>();
		redCollider.enabled = flag;
	}
	
	/// <summary>
	/// Turns firing and both obstacle colliders on or off together; they are switched off for a QTE
	/// and back on for a retry.
	/// </summary>
	private void enableCollisions(bool flag){
		m_playerController.setFiring(flag);
		m_playerController.obstacleColliderEnable(flag);
		m_playerController.qteObstacleColliderEnable(flag);
	}
	#endregion Util
	#region SignalMethods
	/// <summary>
	/// Attaches the continue, skip and QTE buttons only now, so nothing can be clicked during the
	/// countdown. It then turns on the player colliders and shows the first step's message.
	/// </summary>
	private void onTutorialInitialTimerEnd (){
		AddButtonClickHandlers();
		PlayerSignals.initialGameCountDownTimerEnd.remove((new Signal.SignalHandler (this.onTutorialInitialTimerEnd)));
		mDataController.setStart();
		enableCollider (true);
		m_playerController.obstacleColliderEnable(true);
		
		startTutorial(_tutorialType);
	}
	
	#region Signal Add/Remove
	/// <summary>
	/// Each branch subscribes the handlers for one step type. Removesignals must mirror every add
	/// here exactly, because removal passes a new delegate built from the same method and step
	/// type.
	/// </summary>
	private void Addsignals(TutorialType type){
		if (type == TutorialType.Obstacle) {
			PlayerSignals.playerDeathDoneSignal.add (new Signal<DeathType>.SignalHandler<DeathType> (Obstacle_onCameraAnimationFinished));
		} else if (type == TutorialType.preQTE || type == TutorialType.QTEObstacleHit) {
			PlayerSignals.hitSignal.add (new Signal<ObstacleType>.SignalHandler<ObstacleType> (this.onHitObstacle));
			PlayerSignals.playerDeathDoneSignal.add (new Signal<DeathType>.SignalHandler<DeathType> (Obstacle_onCameraAnimationFinished));
			PlayerSignals.qteObstacleSignal.add (new Signal<int>.SignalHandler<int> (onQTETriggered));
			PlayerSignals.qteDoneSignal.add (new Signal<QTEStatusType>.SignalHandler<QTEStatusType> (onQTEDone));
		} else if (type == TutorialType.Firing || type == TutorialType.Bloodpoints) {
			PlayerSignals.fireSignal.add (new Signal<bool>.SignalHandler<bool> (OnfireSignal));
			PlayerSignals.hitEffectSignal.add(new Signal<HitData, Vector3, Transform>.SignalHandler<HitData, Vector3, Transform>(this.OnEnemyHit));
			PlayerSignals.bloodDropSignal.add (new Signal.SignalHandler (this.OnBloodDropPickedUp));
		} else if (type == TutorialType.Booster) {
			PlayerSignals.bloodDropSignal.add (new Signal.SignalHandler (this.OnBloodDropPickedUp));
			PlayerSignals.powerupAnimationEndSignal.add (new Signal<PowerupType>.SignalHandler<PowerupType> (OnBoosterFinished));
		} else if (type == TutorialType.Timer) {
			PlayerSignals.fireSignal.add (new Signal<bool>.SignalHandler<bool> (OnfireSignal));
			PlayerSignals.hitEffectSignal.add(new Signal<HitData, Vector3, Transform>.SignalHandler<HitData, Vector3, Transform>(this.OnEnemyHit));
			PlayerSignals.enemyDeathSignal.add(new Signal.SignalHandler(this.OnEnemyDead));
			PlayerSignals.bloodDropSignal.add (new Signal.SignalHandler (this.OnBloodDropPickedUp));
			PlayerSignals.playerDeathDoneSignal.add (new Signal<DeathType>.SignalHandler<DeathType> (Timer_onCameraAnimationFinished));
		}
		// Obstacle hits are subscribed for every step, so a stray hit outside the obstacle steps
		// still reaches onHitObstacle's recenter branch.
		PlayerSignals.hitSignal.add (new Signal<ObstacleType>.SignalHandler<ObstacleType> (this.onHitObstacle));
	}
	
	private void Removesignals(TutorialType type){
		if (type == TutorialType.Obstacle) {
			PlayerSignals.playerDeathDoneSignal.remove (new Signal<DeathType>.SignalHandler<DeathType> (Obstacle_onCameraAnimationFinished));
		} else if (type == TutorialType.preQTE || type == TutorialType.QTEObstacleHit) {
			PlayerSignals.hitSignal.remove (new Signal<ObstacleType>.SignalHandler<ObstacleType> (this.onHitObstacle));
			PlayerSignals.playerDeathDoneSignal.remove (new Signal<DeathType>.SignalHandler<DeathType> (Obstacle_onCameraAnimationFinished));
			PlayerSignals.qteObstacleSignal.remove (new Signal<int>.SignalHandler<int> (onQTETriggered));
			PlayerSignals.qteDoneSignal.remove (new Signal<QTEStatusType>.SignalHandler<QTEStatusType> (onQTEDone));
		} else if (type == TutorialType.Firing || type == TutorialType.Bloodpoints) {
			PlayerSignals.fireSignal.remove (new Signal<bool>.SignalHandler<bool> (OnfireSignal));
			PlayerSignals.hitEffectSignal.remove(new Signal<HitData, Vector3, Transform>.SignalHandler<HitData, Vector3, Transform>(this.OnEnemyHit));
			PlayerSignals.bloodDropSignal.remove (new Signal.SignalHandler (this.OnBloodDropPickedUp));
		} else if (type == TutorialType.Booster) {
			PlayerSignals.bloodDropSignal.remove (new Signal.SignalHandler (this.OnBloodDropPickedUp));
			PlayerSignals.powerupAnimationEndSignal.remove(new Signal<PowerupType>.SignalHandler<PowerupType>(OnBoosterFinished));
		} else if (type == TutorialType.Timer) {
			PlayerSignals.fireSignal.remove (new Signal<bool>.SignalHandler<bool> (OnfireSignal));
			PlayerSignals.hitEffectSignal.remove(new Signal<HitData, Vector3, Transform>.SignalHandler<HitData, Vector3, Transform>(this.OnEnemyHit));
			PlayerSignals.enemyDeathSignal.remove(new Signal.SignalHandler(this.OnEnemyDead));
			PlayerSignals.bloodDropSignal.remove (new Signal.SignalHandler (this.OnBloodDropPickedUp));
			PlayerSignals.playerDeathDoneSignal.remove (new Signal<DeathType>.SignalHandler<DeathType> (Timer_onCameraAnimationFinished));
		}
		PlayerSignals.hitSignal.remove (new Signal<ObstacleType>.SignalHandler<ObstacleType> (this.onHitObstacle));
	}
	#endregion
	/// <summary>
	/// The HUD pause button is wired to onClickSkip, so pausing here leaves the tutorial.
	/// </summary>
	private void AddButtonClickHandlers (){
		m_tutorialPopupMessageController.AddContinueButtonClickHandler (new UIEventListener.VoidDelegate(this.onClickContinue));
		m_gameRunningHudController.EnablePauseButtonClickHandler (true, new UIEventListener.VoidDelegate(this.onClickSkip));
		m_gameRunningHudController.EnableQTEButtonClickHandler (true, new UIEventListener.VoidDelegate(this.onClickQTE));
	}
	
	private void RemoveButtonClickHandlers (){
		m_tutorialPopupMessageController.RemoveContinueButtonClickHandler (new UIEventListener.VoidDelegate(this.onClickContinue));
		m_gameRunningHudController.EnablePauseButtonClickHandler (false, new UIEventListener.VoidDelegate(this.onClickSkip));
		m_gameRunningHudController.EnableQTEButtonClickHandler (false, new UIEventListener.VoidDelegate(this.onClickQTE));
	}
	
	private void StartCharacterControllers(){
		m_playerController.StartState ();
		m_enemyController.StartState ();
	}
	
	private void StopCharacterControllers(){
		m_playerController.StopState ();
		m_enemyController.StopState ();
	}

	private void StartWolfHeadStart(){
		m_playerController.StopState();
		_isOnHeadStart = true;
	}

	/// <summary>
	/// Example: at about 60 frames per second, deltaTime is near 0.0167, so roughly 25 frames pass
	/// before the 0.4 s lead is exceeded and the player starts.
	/// </summary>
	private void updateWolfHeadStart(){
		if(_isOnHeadStart){
			_timeWolfIsAhead += Time.deltaTime;
			if(_timeWolfIsAhead > _wolfHeadStart){
				m_playerController.StartState ();
				_isOnHeadStart = false;
			}
		}
	}
	
	/// <summary>
	/// Starts the HUD, terrain and popup controllers for every step type; the per-type branches add
	/// nothing.
	/// </summary>
	private void StartTutorialControllers(TutorialType type){
		if (type == TutorialType.Firing) {
		} else if (type == TutorialType.Timer) {
		}
		m_gameRunningHudController.StartState ();
		m_terrainController.StartState();
		m_tutorialPopupMessageController.StartState ();
	}
	
	private void StopTutorialControllers(TutorialType type){
		if (type == TutorialType.Firing) {
		} else if (type == TutorialType.Timer) {
		}
		m_terrainController.StopState();
		m_tutorialPopupMessageController.StopState ();
		m_gameRunningHudController.StopState ();
	}

	private void EnablePlayerControls(bool flag){
		m_playerController.enableAxisMovement(false);
	}

	/// <summary>
	/// Opening any message sets _inMessageWindow, which freezes all per-frame checks until continue
	/// closes the window.
	/// </summary>
	private void startWindowMessage(string message){
		m_tutorialPopupMessageController.setMessageWindowActive (true);
		m_tutorialPopupMessageController.setMessageLabelImmidiate (string.Empty, message, false);
		_inMessageWindow = true;
	}
	
	/// <summary>
	/// Straight-line distance between the wolf and the player; Vector3.Distance is never negative,
	/// so Abs leaves it unchanged.
	/// </summary>
	private float checkDistanceBetweenCharacters(){
		return Mathf.Abs(Vector3.Distance(wolf_cachedTrans.position,red_cachedTrans.position));
	}

	/// <summary>
	/// Stops the controllers and removes signals while _tutorialType still names the old step,
	/// because Removesignals chooses by type. The counter is then incremented, and the new step's
	/// signals are added before its message is shown. For example, Controls becomes Obstacle.
	/// </summary>
	private void moveToNextTutorial(){
		StopTutorialControllers(_tutorialType);
		Removesignals(_tutorialType);
		
		_tutorialCtr++;
		_tutorialType = (TutorialType)_tutorialCtr;
		StartTutorialControllers(_tutorialType);
		Addsignals(_tutorialType);
		startTutorial(_tutorialType);
	}
	#endregion
	
	#region OnClick
	/// <summary>
	/// Shows each step's opening message, usually after freezing both characters; the Trophy steps
	/// only show text. The Obstacle case stops the phone-rotation image left from Controls and
	/// places the obstacles ahead before caching the farthest one.
	/// </summary>
	private void startTutorial(TutorialType type){
		switch(type){
		//basic
		case TutorialType.Intro:
			StopCharacterControllers();
			startWindowMessage(_tcdo.tutorialMessage1);
			break;
		case TutorialType.Controls:
			StopCharacterControllers();
			startWindowMessage(_tcdo.tutorialMessage2);
			break;
		case TutorialType.Obstacle:
			StopCharacterControllers();
			m_tutorialPopupMessageController.setImageSpriteName("pu_grandma");
			controls_RotateAnimation.StopAnimation();
			m_tutorialObstacleController.setObstaclesPositionInFront();
			_farthestObstacle = m_tutorialObstacleController.getFarthestObstacle();
			startWindowMessage(_tcdo.tutorialMessage3);
			break;
			
		case TutorialType.preQTE:
			StopCharacterControllers();
			m_tutorialQTEController.setObstaclesPositionInFront();
			startWindowMessage(_tcdo.tutorialMessage3_1);
			break;
			
		case TutorialType.QTEObstacleHit:
			StopCharacterControllers();
			startWindowMessage(_tcdo.tutorialMessage3_1_1);
			break;
			
		//Bloodpoints
		case TutorialType.Bloodpoints:
			StopCharacterControllers();
			startWindowMessage(_tcdo.tutorialMessage4);
			break;
	
		//firing
		case TutorialType.Firing:
			StopCharacterControllers();
			startWindowMessage(_tcdo.tutorialMessage4_1);
			break;
		//Booster
		case TutorialType.Booster:
			StopCharacterControllers();
			// Grants one booster charge with the configured duration on both the HUD and the
			// player.
			m_gameRunningHudController.setBoosterCount(1);
			m_gameRunningHudController.setBoosterTime(_tcdo.powerupDuration);
			m_playerController.setPowerupTimer(_tcdo.powerupDuration);
			startWindowMessage(_tcdo.tutorialMessage5);
			break;
		//Timer
		case TutorialType.Timer:
			StopCharacterControllers();
			// Puts the wolf back into its normal running state and shows a stopped timer reset to
			// the configured start value; continueTutorial starts it.
			m_enemyController.setActionTypeNormalToRunningState();
			m_gameRunningHudController.setTimerActive (false);
			m_gameRunningHudController.setGameTimer(_tcdo.initialTimer.ToString());
			startWindowMessage(_tcdo.tutorialMessage6);
			break;
			
		case TutorialType.Trophy:
			startWindowMessage(_tcdo.tutorialMessage7);
			break;
		case TutorialType.TrophyReward:
			startWindowMessage(_tcdo.tutorialMessage8);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// A click while the text is still animating only completes the text. A click after that closes
	/// the window and runs the step's continue logic.
	/// </summary>
	private void onClickContinue (GameObject go){
		Debug.Log ("OnclickContinue Called "+ _tutorialType);
		if(m_tutorialPopupMessageController.isMessageLabelAnimating()){
			m_tutorialPopupMessageController.setMessageLabelImmidiate();
		}else{
			m_tutorialPopupMessageController.setMessageWindowActive(false);
			_inMessageWindow = false;
			continueTutorial(_tutorialType);
		}
	}
	
	/// <summary>
	/// Resumes play for the current step after its message closes. Steps with several messages use
	/// flags so that a repeat continue behaves differently.
	/// </summary>
	private void continueTutorial(TutorialType type){
		switch(type){
		//basic
		case TutorialType.Intro:
			StartCharacterControllers();
			moveToNextTutorial();
			break;
		case TutorialType.Controls:
			// On the first continue, the characters start, the advice message interrupts them, and
			// the rotation image appears. The next continue skips this block, leaving axis
			// movement enabled.
			StartCharacterControllers();
			m_playerController.enableAxisMovement(true);

			if(!_didAdviceGoingRight){
				StopCharacterControllers();
				startWindowMessage(_tcdo.tutorialMessage2_1);
				_didAdviceGoingRight = true;
				Controls_setImageRotation();
			}
			break;
			
		case TutorialType.Obstacle:
			StartCharacterControllers();
			m_enemyController.setActionTypeNormalToRunningState();
			Debug.Log("Obstacle Continue");
			break;
		case TutorialType.preQTE:
			StartCharacterControllers();
			m_enemyController.setActionTypeNormalToMoveForwardState();
			break;
		case TutorialType.QTEObstacleHit:
			StartCharacterControllers();
			// The player was frozen at the QTE obstacle, so the first continue starts the QTE at
			// once. A continue after a retry only resumes running.
			if(!_QTEdidExplain){
				startQTE();
				_QTEdidExplain = true;
			}
			
			break;
			
		//Bloodpoints
		case TutorialType.Bloodpoints:
			m_playerController.startCrosshair();

			StartCharacterControllers();
			
			break;
		//firing
		case TutorialType.Firing:
			StartCharacterControllers();
			break;
		//Booster
		case TutorialType.Booster:
			// The booster button is live only from here until it is clicked or the boost ends.
			m_gameRunningHudController.EnableBoosterButtonClickHandler( true,new UIEventListener.VoidDelegate(this.OnClickBooster));
			StartCharacterControllers();
			break;
		//Timer
		case TutorialType.Timer:
			m_gameRunningHudController.setTimerActive(true);
			m_playerController.setCrosshairActive(true);
			m_playerController.startCrosshair();
			StartCharacterControllers();
			break;
			
		// Pushing the popup pauses this state through OnPause; when the popup pops, OnResume sees
		// the flag and advances to TrophyReward.
		case TutorialType.Trophy:
			_isTrophyPartDone = true;
			TrophyPopupState trophyPopupPausedState = new TrophyPopupState(mStateManager,mDataController);
			mStateManager.PushState(trophyPopupPausedState);
			break;
		// Finishing the tutorial clears the tutorial flag, saves the account, and returns to the
		// main menu, the same path as onClickSkip.
		case TutorialType.TrophyReward:
			mDataController.setTutorial(false);
			mDataController.saveAccountData();
			RestartState tutorialCompleteState = new RestartState(mStateManager,mDataController);
			tutorialCompleteState.state = GAME_STATE.MAINMENU;
			mStateManager.ChangeState(tutorialCompleteState);
			break;
		default:
			break;
		}
	}
	#endregion
	
	#region Update Inputs
	/// <summary>
	/// Only the player's sideways position is limited. For example, with a bound of 10, an x of
	/// -10.4 snaps to 0 and the player gains invincibility.
	/// </summary>
	public void updateCharacterBoundaryRestrictions(){
		if(Mathf.Abs(red_cachedTrans.position.x) > _tcdo.redBoundaries){
			setRedPositionToCenter();
			m_playerController.setInvincibility();
		}
		

	}
	
	/// <summary>
	/// Each check tests its own step type first, so at most one of them acts in any frame.
	/// </summary>
	private void updateTutorialInputs(){
		checkTutorialControls();
		checkTutorialObstacles();
		checkTutorialQTE();
		checkTutorialBloodpoints();
		checkTutorialFiring();
		checkTutorialBooster();
		checkTutorialTimer();
		checkTutorialTrophy ();
	}

	/// <summary>
	/// Outside the Controls step, phone tilt steers the player every frame; during Controls,
	/// checkTutorialControls does the steering so it can watch the direction.
	/// </summary>
	private void updateControls(){
		if(_tutorialType != TutorialType.Controls){
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Input.compensateSensors	= false;	
				m_playerController.Maneuver(Input.acceleration.y);
			}	
		}
	}

	/// <summary>
	/// Reuses a RotateAnimation already on the popup image or adds one. The target angle is -90
	/// before the right turn is done and 90 afterwards.
	/// </summary>
	private void Controls_setImageRotation(){
		m_tutorialPopupMessageController.setImageSpriteName("pu_iphone");
		if((controls_RotateAnimation = m_tutorialPopupMessageController.getImageGO().GetComponent<RotateAnimation>()) == null){
			controls_RotateAnimation = m_tutorialPopupMessageController.getImageGO().AddComponent<RotateAnimation>();
		}
		
		controls_RotateAnimation.Initialize();
		controls_RotateAnimation.setValues(0,(!_didGoRight) ? -90 : 90,0.5f);
		controls_RotateAnimation.StartAnimation(true);
	}

	/// <summary>
	/// The first move in the required direction starts the timer, which then runs until it passes 1
	/// s. Going right pauses for the left-turn message, and finishing the left turn advances the
	/// step. On iPhone, right needs a negative tilt; elsewhere the D key only marks movement
	/// without steering.
	/// </summary>
	private void checkTutorialControls(){
		if(_tutorialType == TutorialType.Controls){
			if(_redIsMoving){
				_controlsTimer += Time.deltaTime;
			}
			
			if(_controlsTimer > _controlsTimePerSide){
				_controlsTimer = 0;
				_redIsMoving = false;
				
				if(!_didGoRight){
					_didGoRight = true;
					StopCharacterControllers();
					startWindowMessage(_tcdo.tutorialMessage2_2);
					Controls_setImageRotation();
				} else if(!_didGoLeft){
					_didGoLeft = true;
					moveToNextTutorial();
				}
			}
			
			// Read on every platform, but only the iPhone branch and the left-turn branch pass it
			// to Maneuver.
			float tAxisMovement = Input.acceleration.y;
			if(!_didGoRight){
				if(Application.platform == RuntimePlatform.IPhonePlayer){
					if(tAxisMovement < 0.0f){
						m_playerController.Maneuver(tAxisMovement);
						_redIsMoving = true;
					}
				}
				else{
					if(Input.GetKey(KeyCode.D)){
						_redIsMoving = true;
					}
				}
			}else if(!_didGoLeft){
				if(tAxisMovement > 0.0f){
					m_playerController.Maneuver(tAxisMovement);
					_redIsMoving = true;
				}else if(Input.GetKey(KeyCode.A)){
					_redIsMoving = true;
				}
			}			
		}
	}

	/// <summary>
	/// Example: if the farthest obstacle is at z 300, the wolf is sent to the center once its z
	/// passes 300. The step advances when the wolf is within 5 units of center and the player's z
	/// also passes 300.
	/// </summary>
	private void checkTutorialObstacles(){
		if(_tutorialType == TutorialType.Obstacle){
			if(_farthestObstacle <  wolf_cachedTrans.position.z && !_wolfWillGoToCenter){
				Debug.Log("Why");
				m_enemyController.setActionTypeNormalToMoveToCenterState();
				_wolfWillGoToCenter = true;
			}
			
			if(_wolfWillGoToCenter){
				if(Mathf.Abs(wolf_cachedTrans.position.x) < 5){
					if(_farthestObstacle < red_cachedTrans.position.z){
						m_enemyController.setActionTypeNormalToMoveForwardState();
						wolf_cachedTrans.rotation = Quaternion.identity;
						moveToNextTutorial();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Counts the post-QTE delay at normal time scale, because onQTEDone restores it to 1. A win
	/// then advances; any other result shows the retry message, rebuilds the obstacles, re-enables
	/// collisions, and clears the QTE state.
	/// </summary>
	private void checkTutorialQTE(){
		if(_tutorialType == TutorialType.QTEObstacleHit && _QTEDoneFinish){
			
			_QTETimer += Time.deltaTime;
			
			if(_QTETimer > _QTEDoneDelay){
				if(_success){
					moveToNextTutorial();
				}else{
					tryAgain();
					m_tutorialQTEController.redoObstacleScene();
					enableCollisions(true);
					_QTETimer = 0;
					_QTEDoneFinish = false;
					_success = false;
				}
			}
		}
	}

	/// <summary>
	/// Advances one second after _isWolfHit is raised, then clears the flag and timer.
	/// </summary>
	private void checkTutorialBloodpoints(){
		if(_tutorialType == TutorialType.Bloodpoints){
			if(_isWolfHit){
				_wolfHitTimer += Time.deltaTime;
				if(_wolfHitTimer >= 1.0f){
					moveToNextTutorial();
					_isWolfHit = false;
					_wolfHitTimer = 0.0f;
				}
			}		
		}
	}

	/// <summary>
	/// Life is compared as a fraction of 100. For example, after hits bring it to 55, 0.55 is at
	/// most 0.6, so firing stops, targeting and the crosshair are cleared, and the step advances.
	/// </summary>
	private void checkTutorialFiring(){
		if(_tutorialType == TutorialType.Firing){
			float tempHealth = mDataController.getPlayerInfoData().enemyLife/100.0f;
			if(tempHealth <= 0.6f){
				m_playerController.FireWeapon(false);
				m_playerController.setTarget(wolf_cachedTrans.gameObject,false);
				m_playerController.setCrosshairActive(false);
				moveToNextTutorial();
			}
		}
	}

	/// <summary>
	/// During the boost the player keeps facing the wolf. If the player gets closer than the
	/// controller's distance limit, it is pushed back along the wolf-to-player line to exactly that
	/// distance; with a limit of 10, a player 6 units away moves to 10 units on the same line.
	/// </summary>
	private void checkTutorialBooster(){
		if(_tutorialType == TutorialType.Booster){

			if(_onBooster){
				red_cachedTrans.LookAt(wolf_cachedTrans.transform);
			}

			float maxDistance = m_playerController.getDistanceLimit();
			float currentDistance = checkDistanceBetweenCharacters();
			if(maxDistance > currentDistance){
				red_cachedTrans.position = (red_cachedTrans.position - wolf_cachedTrans.transform.position).normalized * (maxDistance)  + wolf_cachedTrans.transform.position;
			}
		}
	}

	private void checkTutorialTimer(){
		if(_tutorialType == TutorialType.Timer){
			
		}
	}

	private void checkTutorialTrophy(){
		if(_tutorialType == TutorialType.Trophy){

		}
	}

	#endregion

	#region Signals
	/// <summary>
	/// In the obstacle, QTE and Timer steps, a hit resets that step's obstacles and plays a stumble
	/// death with the end-camera animation. Its finish signal then reaches the step's death-done
	/// handler. In other steps the player is only recentered and made invincible.
	/// </summary>
	private void onHitObstacle(ObstacleType type){
		if(_tutorialType == TutorialType.Obstacle || _tutorialType == TutorialType.preQTE || _tutorialType == TutorialType.QTEObstacleHit || _tutorialType == TutorialType.Timer){
			if(_tutorialType == TutorialType.Obstacle){
				m_tutorialObstacleController.redoObstacleScene();
				_farthestObstacle = m_tutorialObstacleController.getFarthestObstacle();
			} else if(_tutorialType == TutorialType.preQTE || _tutorialType == TutorialType.QTEObstacleHit){
				m_tutorialQTEController.redoObstacleScene();
			}
			m_playerController.setGameOverAnimationCleanUp();
			m_playerController.setDeath(DeathType.DeathStumbled);	
			m_playerController.obstacleColliderEnable(false);
			m_enemyController.setEnd ();
			_cameraAnimation.CameraEndAnimation(DeathType.DeathStumbled);
			s_follow.isShake = false;
			wolf_cachedTrans.rotation = Quaternion.identity;
		} else {
			m_playerController.setInvincibility();
			setRedPositionToCenter();
			wolf_cachedTrans.rotation = Quaternion.identity;
		}
	}
	
	/// <summary>
	/// Revives both characters after the stumble animation and shows the retry text, so continue
	/// restarts the same step.
	/// </summary>
	private void Obstacle_onCameraAnimationFinished (DeathType type){
		tryAgain ();
		m_playerController.setAlive ();
		m_enemyController.setUnEnd ();
		setWolfPositionToCenter();
		s_follow.enable = true;
		m_playerController.obstacleColliderEnable(true);
	}

	/// <summary>
	/// The first trigger during preQTE turns collisions off and advances to the explanation step,
	/// whose continue starts the QTE. Once explained, each trigger marks the terrain's current QTE
	/// obstacle and starts the QTE at once.
	/// </summary>
	private void onQTETriggered(int index){
		if(_QTEdidExplain){
			m_terrainController.setCurrentQTEObstacle(index);
			startQTE();
		} else {
			enableCollisions(false);
			moveToNextTutorial();
		}
	}

	/// <summary>
	/// Slows the game to one fifth speed and turns collisions off; onQTEDone restores both time and
	/// firing.
	/// </summary>
	private void startQTE(){
		Time.timeScale = 0.2f;
		enableCollisions (false);
		m_gameRunningHudController.setBoosterGOActive(false);
		m_gameRunningHudController.setQTEOn (true);
	}
	
	/// <summary>
	/// TimeUp and Lose both hit the player and leave _success false. Win plays the obstacle and
	/// player animations, grants invincibility, and adds 100 blood points. Every result sets
	/// _QTEDoneFinish so checkTutorialQTE starts its delay.
	/// </summary>
	private void onQTEDone(QTEStatusType type){
		Debug.Log (type);
		Time.timeScale = 1.0f;
		m_gameRunningHudController.setBoosterGOActive(true);
		
		m_playerController.setFiring (true);
		switch(type){
		case QTEStatusType.TimeUp:
			m_playerController.setHit();
			break;
		case QTEStatusType.Lose:
			m_playerController.setHit();
			break;
		case QTEStatusType.Win:
			m_tutorialQTEController.setObstacleAnimation();
			m_playerController.setQTEAnimation();
			m_playerController.setInvincibility();
			mDataController.getPlayerInfoData().bloodDropBonus += 100;
			m_gameRunningHudController.setBloodPointsLabel(mDataController.getPlayerInfoData().bloodDropBonus.ToString());
			_success = true;
			break;
		}
		_QTEDoneFinish = true;
		m_gameRunningHudController.setQTEOn(false);
	}

	/// <summary>
	/// Fire state, firing animation and wolf targeting follow the fire signal's flag.
	/// </summary>
	private void OnfireSignal(bool flag){
		m_playerController.FireWeapon (flag);
		m_playerController.fireWeaponAnimation();	
		m_playerController.setTarget(wolf_cachedTrans.gameObject,flag);
	}
	
	/// <summary>
	/// Reduces life by the current weapon's damage. For example, life 65 with damage 10 gives 55, a
	/// bar of 0.55 and a label of 55; the label is floored at 0 while the bar gets the raw value.
	/// </summary>
	private void OnEnemyHit(HitData hitData, Vector3 point, Transform colliderTransform){
		m_enemyController.onProjectileHit (point,colliderTransform);		
		mDataController.addHit(mDataController.getCurrentWeapon().id,hitData.hitPart);
		mDataController.reduceLife (mDataController.getCurrentWeapon().damage);
		m_audioController.playSFX(AudioSFXType.C_WolfHit);
		float value = mDataController.getPlayerInfoData().enemyLife;
		m_gameRunningHudController.setHealthBar(value/100.0f);
		if(value > 0){
			m_gameRunningHudController.setHealthAmount((int)value);
		}else{
			m_gameRunningHudController.setHealthAmount(0);
		}
	}
	
	/// <summary>
	/// Every pickup adds to the blood bonus, but only the Bloodpoints step advances on it.
	/// </summary>
	private void OnBloodDropPickedUp(){
		mDataController.addBloodDropBonus ();
		m_gameRunningHudController.setBloodPointsLabel(mDataController.getPlayerInfoData().bloodDropBonus.ToString());
		
		if (_tutorialType == TutorialType.Bloodpoints){
			moveToNextTutorial();
		}
	}
	
	/// <summary>
	/// The handler removes itself first, so the booster can be used once; obstacle colliders stay
	/// off until OnBoosterFinished.
	/// </summary>
	private void OnClickBooster(GameObject go){
		m_gameRunningHudController.EnableBoosterButtonClickHandler (false, new UIEventListener.VoidDelegate (this.OnClickBooster));
		_onBooster = true;
		s_follow.isShake = true;
		m_playerController.setBoost ();
		m_gameRunningHudController.setBoosterEnabled (true);
		m_playerController.obstacleColliderEnable(false);
	}
	
	/// <summary>
	/// Leaves the tutorial from any step, marking it done and saving before returning to the main
	/// menu.
	/// </summary>
	private void onClickSkip(GameObject go){
		mDataController.setTutorial (false);
		mDataController.saveAccountData ();
		RestartState tutorialSkipState = new RestartState (mStateManager, mDataController);
		tutorialSkipState.state =  GAME_STATE.MAINMENU;
		mStateManager.ChangeState (tutorialSkipState);
	}
	
	private void onClickQTE(GameObject go){
		m_gameRunningHudController.startQTEResult();
	}
	
	/// <summary>
	/// Fired when the powerup animation ends. It undoes the boost, restores obstacle collisions,
	/// detaches the booster button, and advances to the Timer step.
	/// </summary>
	private void OnBoosterFinished(PowerupType poweruptype){
		red_cachedPos = red_cachedTrans.position;
		wolf_cachedPos = wolf_cachedTrans.position;
		s_follow.isShake = false;
		m_playerController.cancelBoost();
		m_playerController.obstacleColliderEnable(true);
		m_gameRunningHudController.EnableBoosterButtonClickHandler (false, new UIEventListener.VoidDelegate (this.OnClickBooster));
		moveToNextTutorial();
	}
	
	/// <summary>
	/// Passes DeathType.None to the end camera; when that animation finishes,
	/// Timer_onCameraAnimationFinished treats None as the Timer step's success.
	/// </summary>
	private void OnEnemyDead() {
		Debug.Log ("On Enemy Dead");
		
		mDataController.setGameOverType (GameOverType.WolfKilled);
		m_playerController.setGameOverAnimationCleanUp ();
		s_follow.enable = false;
		s_follow.isShake = false;
		m_playerController.setDeath (DeathType.DeathStopped);
		m_enemyController.setDeath ();
		_cameraAnimation.CameraEndAnimation (DeathType.None);
		m_playerController.enableAxisMovement (false);
		m_playerController.setCrosshairActive (false);
		m_gameRunningHudController.setAlpha (0.0f);
	}
	
	/// <summary>
	/// None means the wolf was killed, so the tutorial advances. Any other type means the player
	/// stumbled, so the Timer round is rebuilt with life at 60 and the timer reset.
	/// </summary>
	private void Timer_onCameraAnimationFinished (DeathType deathType){
		
		if (deathType == DeathType.None) {
			Debug.Log("Timer done");
			moveToNextTutorial();
		} else {
			//Positions
			setRedPositionToCenter ();
			// The wolf restarts 200 units ahead of the recentered player along the forward axis.
			wolf_cachedTrans.position = red_cachedTrans.position + Vector3.forward * 200; 
			m_enemyController.setActionTypeNormalToMoveForwardState ();
			
			tryAgain ();
			mDataController.setEnemyLife (60.0f);
			m_gameRunningHudController.setHealthBarImmediate(0.6f);
			m_gameRunningHudController.setHealthAmount(60);
			m_gameRunningHudController.setTimerActive (false);
			m_gameRunningHudController.setGameTimer(_tcdo.initialTimer.ToString());
			
			m_playerController.setAlive ();
			m_enemyController.setUnEnd ();
			s_follow.enable = true;
			m_playerController.obstacleColliderEnable(true);
		}
	}
	#endregion
}
