/*
 * Runs one round of the chase as a game state: the player steers by device tilt and shoots at a
 * fleeing enemy, while timers, quick-time events (QTEs) and boosters play out. OnStart looks up
 * the scene's controllers and fills the HUD from the config and the Skillz.Game values, and the
 * countdown signal then arms the colliders and buttons. OnUpdate runs the per-frame checks until
 * _isGameOver is set. Controller events arrive through PlayerSignals handlers, which OnPause
 * removes and OnResume adds back. Each of the four endings (distance gap, collision, wolf killed,
 * time over) goes through ShowGameOverAnimation; the death-animation signal then calls OnEnd and
 * pushes GameOverMultiState.
 */
using System;
using UnityEngine;

public class GameRunningMultiState : BasicGameState {
    #region Get Set
    /// <summary>
    /// Distance in world units at or beyond which CheckEndGame ends the run with a DistanceGap game
    /// over. It is compared against the full 3D distance between the two characters, not only their
    /// z gap.
    /// </summary>
    private const float MAX_DISTANCE_BETWEEN_CHARACTERS = 700; 
    private EnemyController m_enemyController;
    private PlayerController m_playerController;
    private TerrainController m_terrainController;
    private GameRunningHudMultiController m_gameRunningHudMultiController;
    private AudioController m_audioController;
    /// <summary>
    /// Camera look-at component whose look flag gates OnClickJump and OnPressFire. InitializeState
    /// points its target at the player.
    /// </summary>
    private SmoothLookAt cameraFollow;
    private ObstacleController m_obstacleController;

    /// <summary>
    /// Scaled seconds added by StartTime while _checkTime is true; ResetData sets it back to zero
    /// when the state ends.
    /// </summary>
    private float _timeAcquired;
    private float _totalDistance;
    /// <summary>
    /// Set only by ShowGameOverAnimation. Once it is true, OnUpdate skips all per-frame work and
    /// the booster button is ignored.
    /// </summary>
    private bool _isGameOver;
    /// <summary>
    /// Set by the distance and collision endings. It blocks tilt input, boosting, pausing or
    /// resuming the player, and any second distance or collision ending.
    /// </summary>
    private bool _deathPlayed;
    private bool _hasShotEnemy;
    private int _timeForNextLevel;
    private float _tempSpeedIncrease;
    private bool _isAlreadyAtSpeedCap;
    private bool _hasNewHighScore;
    private float _nextLevelTimer;
    [SerializeField]
    private AudioSource _Audiosource_booster;
    /// <summary>
    /// Lets StartTime advance the counters. OnPause clears it, OnResume sets it again, and
    /// ResetData clears it on end.
    /// </summary>
    private bool _checkTime = true;
    /// <summary>
    /// False during the weapon-change delay. OnfireSignal forwards fire requests to the player only
    /// while it is true, and ComputeAmmoBullet also sets it from the ammo totals.
    /// </summary>
    private bool _canShoot = true;
	/// <summary>
	/// True from powerupSignal until a Speedup powerupAnimationEndSignal. While set, the obstacle
	/// collider is turned off every frame, the player turns to face the enemy, and further booster
	/// taps are ignored.
	/// </summary>
	private bool _onBooster;
    /// <summary>
    /// Starts true, so the first updateCurrentWeapon call in OnStart always refreshes the gun
    /// sound, the selection and the ammo sprite, even when no fallback weapon was chosen.
    /// </summary>
    private bool _didLoseAmmo = true;

    private bool _onDistLimitBooster;
	/// <summary>
	/// Makes CheckBoostLimiter act once per boost. OnClickBooster clears it at boost start and
	/// PowerupEnded clears it at boost end.
	/// </summary>
	private bool _boostOnDistanceLimit;

    private SmoothFollow s_follow;
	private CameraAnimation _cameraAnimation;
	/// <summary>
	/// Last value received from fireSignal. It is passed to setTarget each frame and restores
	/// firing after a pause or after the weapon-change delay.
	/// </summary>
	private bool _lockedTarget;
	private MonoTimer _startTimer;
	private SFXType _currGunSFX;
	private bool _didChangeWeapon;
	/// <summary>
	/// Scaled seconds since the last changeWeapon call. Firing resumes once this exceeds
	/// _changeWeaponFireDelay.
	/// </summary>
	private float _changeWeaponFireTime;
	/// <summary>
	/// With Time.timeScale at 0.5 during a QTE, this 0.5 s of scaled time lasts about one real
	/// second.
	/// </summary>
	private float _changeWeaponFireDelay = 0.5f;
    /// <summary>
    /// Keeps the low-health blink from being started more than once per run.
    /// </summary>
    private bool _isLifeBarNowBlinking;

    private Transform _enemyTrans;
    private Transform _playerTrans;

    /// <summary>
    /// Copied from the player controller at start. It is read by CheckBoostLimiter and by
    /// onEnemyHit.
    /// </summary>
    private float _distanceLimit;

    /// <summary>
    /// Rolled by getRandomQTEReward on a QTE win and applied when an ammo pickup triggers AddBonus.
    /// </summary>
    private QTEBonuseType _qteBonusType;
    /// <summary>
    /// Stays false until the countdown ends, so that AddGUIListeners registers only the pause
    /// button before then.
    /// </summary>
    private bool countdownCompleted;
    /// <summary>
    /// Stops AddGUIListeners from registering the pause handler twice; RemoveGUIListeners clears
    /// it.
    /// </summary>
    private bool pauseListnerAdded;
    /// <summary>
    /// Full enemy life taken from Skillz.Game.WolfHp, used as the denominator of every health
    /// fraction.
    /// </summary>
    private float skillzEnemyLife;
    /// <summary>
    /// HUD time left at the last scoring shotgun hit. Zero means the next shotgun hit scores.
    /// </summary>
    private float timeOnEnemyHit;

    /// <summary>
    /// Taken off both characters' speed when a QTE starts and added back when it ends, so their
    /// speeds return to where they were.
    /// </summary>
    private float decreased_qte_speed = 200;
    /// <summary>
    /// Joined with a QTEBonuseType name to build a sprite name, for example "g_qte_Booster".
    /// </summary>
    private string _preQTESpriteName = "g_qte_";

    /// <summary>
    /// Lets a pause during a QTE resume at 0.5 instead of 1.
    /// </summary>
    public float timeScaleBeforePaused = 1.0f;
    #endregion

    #region Public Methods
    public GameRunningMultiState(GameStateManager stateManager, PlayerDataController dataController) 
    	: base(stateManager, dataController) {
    }

    /// <summary>
    /// InitializeState must come first because every later step uses the controllers it looks up,
    /// and initValues reads the player's distance limit. CleanCurrentScene runs after the
    /// controllers start and destroys every Animator component found in the scene at that point.
    /// </summary>
    public override void OnStart() {
        Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
        Camera.mainCamera.GetComponent<noise_controller>().ToggleShade(true);
        InitializeState();
        AddSignals();
        AddGUIListeners();
        initValues();
        StartControllers();
        CleanCurrentScene();

        ActivityLoader.Stop();
        // In knife-type games the knife is selected before updateCurrentWeapon runs;
        // updateCurrentWeapon then leaves the knife as it is.
        initSkillzCustomWeapon();
        updateCurrentWeapon();
        
        AndroidDisplay.InstantiateScreenRotation();
    }
    /// <summary>
    /// Sets the account's booster count to 10 without refreshing the HUD count.
    /// </summary>
    public void thisIsACheatMethod() {
        mDataController.getPlayerAccountData().boosterCount = 10;
    }
    /// <summary>
    /// Disables firing, the obstacle and QTE colliders, the player collider and the initial
    /// obstacles. They stay off until the initialGameCountDownTimerEnd signal reaches
    /// onInitialTimerEnd.
    /// </summary>
    public void InitialTimerStart() {
        enableCollisions(false);
        m_gameRunningHudMultiController.setInitialTimer();
        m_playerController.pColliderEnable(false);
        m_terrainController.SetInitialObstacleEnable(false);
    }
    /// <summary>
    /// Sets countdownCompleted before calling AddGUIListeners, so this second call registers the
    /// booster, QTE and change-weapon buttons; the pause button was already registered in OnStart.
    /// </summary>
    private void onInitialTimerEnd() {
        countdownCompleted = true;
        AddGUIListeners();
        mDataController.setStart();
        enableCollisions(true);
        m_playerController.pColliderEnable(true);
        m_playerController.startCrosshair();
        m_terrainController.SetInitialObstacleEnable(true);
        m_enemyController.setActionTypeNormalToRunningState();
    }
    public override void OnSceneLoad() {
    }

    public override void OnUpdate() {

            // For the first 600 updates of this instance, if no object named "Red(Clone)" is
            // found, the state manager switches to a new GameRunningMultiState built from the same
            // manager and data controller.
            if(checkIfCrashCounter < 600)
            {
            checkIfCrashCounter++;
            if(GameObject.Find("Red(Clone)") == null)
            {
                GameRunningMultiState state = new GameRunningMultiState(mStateManager, mDataController);
                mStateManager.ChangeState(state);
            }
            }
        // Input is handled before the distance checks, so each frame's ending and boost checks use
        // the steering just applied.
        if(!(_isGameOver)) {
            ProcessInputs();
            checkFiringCondition();
            StartTime();
            // Both checks measure the same frame positions, because nothing between them moves the
            // characters.
            CheckEndGame(CheckDistanceBetweenCharacters());
            CheckBoostLimiter(CheckDistanceBetweenCharacters());
            updateCrosshair();
            updateChangeWeaponFireDelay();

            // Runs every frame of the boost, so the obstacle collider stays off for the whole
            // boost.
            if (_onBooster)
            {
                m_playerController.obstacleColliderEnable(false);
            }
            
        }
    }
    /// <summary>
    /// Called from onPlayerAnimationDone before the game-over state is pushed. The signals are
    /// removed here, so this instance stops receiving events. PauseGameRunningBGM passes
    /// _isGameOver to the terrain controller.
    /// </summary>
    public override void OnEnd() {
        PauseControllers();
        RemoveGUIListeners();
        DestroyControllers();
        ResetData();
        RemoveSignals();
        PauseGameRunningBGM();
        mDataController.saveAccountData();
    }

    /// <summary>
    /// Undoes OnPause in mirror order. Time scale comes first, then listeners and signals, then
    /// character state. changeWeapon at the end starts the 0.5 s fire delay again, and that delay
    /// later restores firing from _lockedTarget.
    /// </summary>
    public override void OnResume() {
        Time.timeScale = timeScaleBeforePaused;
        Debug.Log("Game Resumed");
        updateCurrentWeapon();
        AddGUIListeners();
        AddSignals();
        resumeCharacters(true);
        StartControllers();
        m_playerController.FireWeapon(_lockedTarget);
        m_playerController.setFiring(true);
        PlayGameRunningBGM();
        initResumeValues();
        m_gameRunningHudMultiController.setActive(true);
        changeWeapon(mDataController.getCurrentWeapon());
        _cameraAnimation.paused = false;
        m_gameRunningHudMultiController.PauseInitialTimer(false);
        m_gameRunningHudMultiController.setBoosterCount(mDataController.getPlayerAccountData().boosterCount);
    }
    /// <summary>
    /// The time scale is saved before anything changes it. Listeners and signals are removed so no
    /// events reach the state while SimplePauseGameState is on top.
    /// </summary>
    public override void OnPause() {
        timeScaleBeforePaused = Time.timeScale;
        Debug.Log(timeScaleBeforePaused);
        _cameraAnimation.paused = true;
        m_gameRunningHudMultiController.PauseInitialTimer(true);
        PauseControllers();
        RemoveGUIListeners();
        RemoveSignals();
        pauseCharacters();
        m_playerController.FireWeapon(false);
        PauseGameRunningBGM();
        initPauseValues();
        m_gameRunningHudMultiController.setActive(false);
    }

    /// <summary>
    /// Counts updates for the "Red(Clone)" check in OnUpdate. It stops at 600.
    /// </summary>
    private int checkIfCrashCounter = 0;
    public override void OnDrawGUI() {
        DrawControllerGUI();
    }
    #endregion

    #region Private Methods
    /*
     * This code initializes the components of the gamerunningstate.
     * This is called on start.
     * These codes operates as initializers pretty much
     */

    private void InitializeState() {
        // The enemy is set up first because the player controller's Initialize takes the enemy
        // object. Both transforms are cached for the per-frame distance checks.
        m_enemyController = GetSingleComponent<EnemyController>();
        m_enemyController.VibeOn = mDataController.getPlayerAccountData().vibeEnabled;
        m_enemyController.Initialize();
        m_enemyController.setHitValues(1.5f);
        m_enemyController.setActionTypeNormalToMoveForwardState();
        _enemyTrans = m_enemyController.GetEnemy().transform;

        m_playerController = GetSingleComponent<PlayerController>();
        m_playerController.Initialize(m_enemyController.GetEnemy());
        m_playerController.pColliderEnable(false);
        m_playerController.enableAxisMovement(true);
        m_playerController.setCrosshairActive(true);
        m_playerController.SelectWeapon(mDataController.getCurrentWeapon());
        _playerTrans = m_playerController.GetPlayer().transform;

        // Three camera components are pointed at the player or at both characters. CameraAnimation
        // also gets the data controller and this state.
        cameraFollow = Camera.mainCamera.GetComponent<SmoothLookAt>();
        cameraFollow.target = m_playerController.GetPlayer().transform;

        m_gameRunningHudMultiController = GetSingleComponent<GameRunningHudMultiController>();
        m_gameRunningHudMultiController.Initialize();

        s_follow = Camera.mainCamera.GetComponent<SmoothFollow>();
        s_follow.target = m_playerController.GetPlayer().transform;

        _cameraAnimation = Camera.mainCamera.GetComponent<CameraAnimation>();
        _cameraAnimation.t_enemy = m_enemyController.GetEnemy().transform;
        _cameraAnimation.t_player = m_playerController.GetPlayer().transform;
        _cameraAnimation.getDataController(mDataController);
        _cameraAnimation.getThisState(this);

        Camera.mainCamera.gameObject.GetComponent<CameraController>().Initialize();
        // The intro animation is keyed by the HUD's label name.
        Camera.mainCamera.gameObject.GetComponent<CameraController>().PlayIntroAnimation(m_gameRunningHudMultiController.getLabelName());

        m_audioController = GetSingleComponent<AudioController>();
        m_audioController.Initialize();

        m_terrainController = GetSingleComponent<TerrainController>();
        // The terrain controller receives the player transform and the trophy count.
        m_terrainController.Initialize(m_playerController.GetPlayer().transform, mDataController.getTrophyCount());

        m_obstacleController = GetSingleComponent<ObstacleController>();
        m_obstacleController.Initialize();
    }

    /// <summary>
    /// Destroys Animator components only, not their game objects; FindObjectsOfType returns active
    /// objects only.
    /// </summary>
    private void CleanCurrentScene() {
        Animator[] animators = UnityEngine.Object.FindObjectsOfType(typeof(Animator)) as Animator[];

        foreach (Animator animator in animators) {
            UnityEngine.Object.Destroy(animator);
        }
    }

    /*
	 * This codes runs after the initializer, setting new values before 
     * they are recognized by updates and running the gamerunning state
	 */

    private void initValues() {
        // Order matters: the info data is reset before the HUD and Skillz values are written, and
        // the state flags come last so _distanceLimit reads the player controller after its setup.
        initControllerValues();
        initBGM();
        initGUIValues();
        initPowerup();
        initGameRunningStateValues();
    }
    private void initControllerValues() {
        mDataController.resetInfoData();
    }
    /// <summary>
    /// Restores the per-run flags. _distanceLimit is read once here and not refreshed during the
    /// run.
    /// </summary>
    private void initGameRunningStateValues() {
        _isGameOver = false;
        _nextLevelTimer = 0;
        _timeForNextLevel = 60;
        _isAlreadyAtSpeedCap = false;
        _tempSpeedIncrease = 0.0f;
        _hasNewHighScore = false;
        _distanceLimit = m_playerController.getDistanceLimit();
    }
    private void initResumeValues() {
        _checkTime = true;
    }
    private void initPauseValues() {
        _checkTime = false;
    }
    private void initBGM() {
        m_terrainController.initializeBGM(true);
    }
    /// <summary>
    /// Maps the account's SFX flag to volume 0 or 1.
    /// </summary>
    private void initSFX() {
        if(!mDataController.getPlayerAccountData().audioSFXEnabled) {
            m_audioController.setSFXVolume(0); 
        } else {
            m_audioController.setSFXVolume(1); 
        }
    }

    /// <summary>
    /// Fills the HUD and player info from the config, then overrides the time, enemy life and stage
    /// label with Skillz.Game values.
    /// </summary>
    private void initGUIValues() {
        GameConfigDO configData = mDataController.getGameConfigData();

        m_gameRunningHudMultiController.setHealthBar(configData.initialHealth);

        FlurryManager.logEvent("Stage " + mDataController.getTrophyCount());

        // Reinit receives the trophy count and the finished-game count.
        mDataController.getPlayerInfoData().Reinit(
            mDataController.getTrophyCount(),
            mDataController.getPlayerAccountData().gameFinishedCount);
        m_gameRunningHudMultiController.setBloodPointsWithoutAnimation(configData.initialBloodPoint.ToString());
        m_gameRunningHudMultiController.setBoosterTime(configData.boostDuration);
        m_gameRunningHudMultiController.setBoosterCount(mDataController.getPlayerAccountData().boosterCount);
        m_gameRunningHudMultiController.setComboInterval(configData.comboInterval);

        m_gameRunningHudMultiController.setEnemyIndicatorTargetAndUser(
            m_enemyController.GetEnemy().transform, m_playerController.GetPlayer().transform);

        // initSkillzEnemyLife must run before the setHealthAmount call below, which displays the
        // enemy life it writes.
        initSkillzTime(configData);
        initSkillzEnemyLife();
        initSkillzStageLabel();

        m_gameRunningHudMultiController.setHealthAmount((int)mDataController.getPlayerInfoData().enemyLife);
        m_gameRunningHudMultiController.setEnemyIndicatorActivity(false);

        // The cheat halves enemyLife after the HUD has shown the full amount. skillzEnemyLife
        // keeps the full value, so with WolfHp 100 the life becomes 50 and the first hit's
        // fraction is at most 0.5.
        if (mDataController.onCheat()) {
            mDataController.getPlayerInfoData().enemyLife = mDataController.getPlayerInfoData().enemyLife / 2;
        }
    }

    /// <summary>
    /// Writes the duration into the player info, into the shared config object (overwriting
    /// initialTimer) and into the HUD timer text.
    /// </summary>
    private void initSkillzTime(GameConfigDO gcDO) {
        mDataController.getPlayerInfoData().remainingTime = Skillz.Game.Duration;
        gcDO.initialTimer = Skillz.Game.Duration;
        m_gameRunningHudMultiController.setGameTimer(Skillz.Game.Duration.ToString());
    }
    private void initSkillzEnemyLife() {
        mDataController.getPlayerInfoData().enemyLife = Skillz.Game.WolfHp;
        skillzEnemyLife = Skillz.Game.WolfHp;
    }
    private void initSkillzStageLabel() {
        m_gameRunningHudMultiController.setStageLabel(Skillz.Game.Title);
    }
	/// <summary>
	/// For knife-type games, stores the knife as the current weapon and enables firing.
	/// </summary>
	private void initSkillzCustomWeapon() {
		if (Skillz.Game.isTypeKnife()) {
			mDataController.setCurrentWeapon(GunType.Knife);
			m_playerController.SelectWeapon(mDataController.getCurrentWeapon());
			m_playerController.setFiring(true);
		}
	}

    /// <summary>
    /// Refreshes the HUD booster count and gives the player controller a 5-second powerup timer.
    /// </summary>
    private void initPowerup() {
        int boosterCount = mDataController.getPlayerAccountData().boosterCount;
        m_gameRunningHudMultiController.setBoosterCount(boosterCount);
        m_playerController.setPowerupTimer(5.0f);
    }

    /// <summary>
    /// Clears _hasShotEnemy once the player controller reports that it can shoot again.
    /// </summary>
    private void checkFiringCondition() {
        if(_hasShotEnemy && m_playerController.canShoot()) {
            _hasShotEnemy = false;
        }
    }

    /*
     * This code sets and adds events listeners to the current state
     * This is for GUI
     */
    private void AddGUIListeners() { 
        // Called from OnStart, from onInitialTimerEnd and from OnResume. The pause button is
        // registered once; the other buttons are registered only after the countdown.
        if (!pauseListnerAdded) {
            m_gameRunningHudMultiController.EnablePauseButtonClickHandler(true, OnClickPause);
            pauseListnerAdded = true;
        }
        if (!countdownCompleted) { return; }
        m_gameRunningHudMultiController.EnableBoosterButtonClickHandler(true, OnClickBooster);
        m_gameRunningHudMultiController.EnableQTEButtonClickHandler(true, onClickQTE);
		// The change-weapon button is not registered in knife-type games.
		if (!Skillz.Game.isTypeKnife()) {
			m_gameRunningHudMultiController.EnableChangeWeaponButtonClickHandler(true, OnclickChangeWeapon);
		}
    }
    
    /// <summary>
    /// All four handlers are removed whether or not they were added. The flag is cleared so the
    /// next AddGUIListeners call registers pause again.
    /// </summary>
    private void RemoveGUIListeners() {
        pauseListnerAdded = false;
        m_gameRunningHudMultiController.EnablePauseButtonClickHandler(false, OnClickPause);
        m_gameRunningHudMultiController.EnableBoosterButtonClickHandler(false, OnClickBooster);
        m_gameRunningHudMultiController.EnableQTEButtonClickHandler(false, onClickQTE);
        m_gameRunningHudMultiController.EnableChangeWeaponButtonClickHandler(false, OnclickChangeWeapon);
    }
    
    private void DestroyControllers() {
        m_enemyController.Destroy();
        m_playerController.Destroy();
    }
    /*
     * Input process. 
     * steers the player with the device tilt, based on the screen rotation
    */
    private void ProcessInputs() {
        // Tilt steering runs only before a death and after canStart is set. Each screen rotation
        // value from 0 to 3 picks one accelerometer axis and sign; any other value leaves the
        // player unsteered.
        if (!_deathPlayed && mDataController.getPlayerInfoData().canStart) {
            Input.compensateSensors = false;
            Debug.Log (mDataController.getPlayerAccountData().tiltSensitivity);
            int screenRotation = AndroidDisplay.GetScreenRotation();

            // For example, rotation 0 with acceleration.x 0.2 and sensitivity 3 gives
            // Maneuver(-0.6).
            if (screenRotation == 1)
                m_playerController.Maneuver(Input.acceleration.y * mDataController.getPlayerAccountData().tiltSensitivity);
            else if (screenRotation == 0)
                m_playerController.Maneuver(-Input.acceleration.x * mDataController.getPlayerAccountData().tiltSensitivity);
			else if (screenRotation == 3)
				m_playerController.Maneuver(-Input.acceleration.y * mDataController.getPlayerAccountData().tiltSensitivity);
			else if (screenRotation == 2)
				m_playerController.Maneuver(Input.acceleration.x * mDataController.getPlayerAccountData().tiltSensitivity);
        }
    }
    
    /// <summary>
    /// Started in the same order that PauseControllers stops them.
    /// </summary>
    private void StartControllers() {
        m_enemyController.StartState();
        m_playerController.StartState();
        m_gameRunningHudMultiController.StartState();
        m_terrainController.StartState();
    }   
    private void PauseControllers() {
        m_enemyController.StopState();
        m_playerController.StopState();
        m_gameRunningHudMultiController.StopState();
        m_terrainController.StopState();
    }
    /* 
     * Checks distance between both players through the Positions of their Game Objects.
     */
    private float CheckDistanceBetweenCharacters() {
        // Full 3D distance between the cached enemy and player transforms.
        float distance = Math.Abs(Vector3.Distance(_enemyTrans.position, _playerTrans.position));
        return distance;
    }
    /// <summary>
    /// Compares only the z coordinates, looking up the transforms through the controllers.
    /// </summary>
    private float CheckZDistanceBetweenCharacters() {
        float e_z = m_enemyController.GetEnemy().transform.position.z;
        float p_z = m_playerController.GetPlayer().transform.position.z;
        float distance = Math.Abs(e_z - p_z);
        return distance;
    }
    /* 
     * Check if two players' positions are within a distance.
     * If their distance from each other surpasses the defined max, the game ends.
     */
    private void CheckEndGame(float characterDistances) {
        // At 700 or more the distance ending fires. _deathPlayed makes it fire once even though
        // the check runs every frame.
        if(characterDistances >= MAX_DISTANCE_BETWEEN_CHARACTERS) {
            if(!_deathPlayed) {
				ShowGameOverAnimation(CameraAnimType.RedStopped);
                mDataController.setGameOverType(GameOverType.DistanceGap);
                _deathPlayed = true;
            }
        }
    }
    /*
     * This code checks if the player is boosting while close enough to the enemy.
     * If this condition is met, the player's speed is set back to normal
     */
    private void CheckBoostLimiter(float characterDistances) {
		// Example: with a limit of 300, a boosting player who comes closer than 250 is set back to
		// normal speed once. _boostOnDistanceLimit stays true until the next boost or the end of
		// the boost.
		if (characterDistances < _distanceLimit - 50 && !_boostOnDistanceLimit 
			&& _onBooster) {
			_boostOnDistanceLimit = true;
            m_playerController.setSpeedToNormal();
        }
    }

    private void DrawControllerGUI() {
        m_enemyController.DrawGUI();
        m_playerController.DrawGUI();
    }

    /*
     * Codes wwhich run when the enemy is attacked.
     * Decreases the HP of the EnemyState. If the player is beyond the distance limit,
     * the enemy is flagged as hit.
     * GUI and score will also be updated
     */
    private void onEnemyHit(HitData hitData, Vector3 point, Transform colliderTransform) {
        // Hits after the game is over are ignored. Life goes down by the current weapon's damage,
        // then the HUD, terrain, enemy texture and score follow the new fraction of full life.
        if(!_isGameOver) {
            // The enemy is flagged as hit only when the player is farther away than the distance
            // limit.
            if(CheckDistanceBetweenCharacters() > _distanceLimit) {
                m_enemyController.setEnemyHit(true); 
            }
            m_enemyController.onProjectileHit(point, colliderTransform);
            mDataController.addHit(mDataController.getCurrentWeapon().id, hitData.hitPart);
            mDataController.reduceLife(mDataController.getCurrentWeapon().damage);

			float hpLeft = mDataController.getPlayerInfoData().enemyLife;
            float fullLife = skillzEnemyLife;
            if (hpLeft > 0) {
                m_gameRunningHudMultiController.setHealthAmount((int)hpLeft);
                // The terrain controller gets the life fraction only while life remains; at zero
                // or below only the HUD amount is set to 0.
                m_terrainController.GetEnemyLife(hpLeft / fullLife); // set enemy animation state
            } else {
                m_gameRunningHudMultiController.setHealthAmount(0);
            }
			
			m_gameRunningHudMultiController.setHealthBar(hpLeft / fullLife);
			m_enemyController.UpdateTexture(hpLeft / fullLife);

			// With full life 100, the blink starts at 30 HP or less (0.3) and is never switched
			// off here.
			if ((hpLeft / fullLife) <= 0.3f && !_isLifeBarNowBlinking) 
			{
				_isLifeBarNowBlinking = true;
				m_gameRunningHudMultiController.setHealthBlinkingAnimation(true);
			} 
            // Points per combo step depend on the gun. A combo-master game uses the larger value,
            // and unlisted gun types score 1 per step.
            int comboMultiplier;
            switch(mDataController.getCurrentWeapon().gunType) {
                case GunType.Knife:
                    comboMultiplier = Skillz.Game.isComboMaster() ? 3 : 2;
                    break;
                case GunType.Shotgun:
                    comboMultiplier = Skillz.Game.isComboMaster() ? 15 : 10;
                    break;
                case GunType.Glock17:
                    comboMultiplier = Skillz.Game.isComboMaster() ? 14 : 9;
                    break;
                case GunType.M9:
                    comboMultiplier = Skillz.Game.isComboMaster() ? 18 : 12;
                    break;
                case GunType.M4A1:
                    comboMultiplier = Skillz.Game.isComboMaster() ? 24 : 16;
                    break;
                case GunType.StonerLMG:
                    comboMultiplier = Skillz.Game.isComboMaster() ? 27 : 18;
                    break;
                case GunType.TAR21:
                    comboMultiplier = Skillz.Game.isComboMaster() ? 28 : 19;
                    break;
                default:
                    comboMultiplier = 1;
                    break;
            }

            // A shotgun blast gives many hits in one moment, so only the first hit in a group
            // scores 80 plus the combo points. Example: pellets at time left 50.00 and 49.95 score
            // once. A hit at 49.80 only resets the group, and the hit after it scores.
            if (mDataController.getCurrentWeapon().gunType.Equals(GunType.Shotgun)) {
                if (timeOnEnemyHit == 0) {
                    timeOnEnemyHit = m_gameRunningHudMultiController.getTimeLeft();
                    int toAdd = m_gameRunningHudMultiController.setAddCombo();
                    mDataController.getPlayerInfoData().levelScore += 80 + (toAdd * comboMultiplier);
                    m_gameRunningHudMultiController.updateScoreSprite(mDataController.getPlayerInfoData().levelScore);
                }
                if (Math.Abs(timeOnEnemyHit - m_gameRunningHudMultiController.getTimeLeft()) > 0.1f) {
                    timeOnEnemyHit = 0;
                }
            } else {
                // Example: M9 with damage 2.5, combo step 3 and no combo master gives (int)2.5*10
                // = 20 plus 3*12 = 36, so 56 points.
                int toAdd = m_gameRunningHudMultiController.setAddCombo();
                mDataController.getPlayerInfoData().levelScore += ((int)mDataController.getCurrentWeapon().damage * 10) + (toAdd * comboMultiplier);
                m_gameRunningHudMultiController.updateScoreSprite(mDataController.getPlayerInfoData().levelScore);
            }
        }
    }
    /*
     * This code plays the hit effect with the Vector3 point raycast from the projectile
     */
    private void onObstacleHit(Vector3 point, Transform target) {
        // Plays the environment hit effect at the point where a shot missed the enemy.
        m_obstacleController.setEnvironmentHitEffect(point, target);
    }
    /*
     * This code stops all the audio
     */
    private void stopAllAudio() {
        m_audioController.stopBGM();
        m_audioController.stopSFX();
        m_audioController.stopEFX();
    }
    /*
     * This code merely gets the type of death to play
     */
    private void setDeathAnimations(CameraAnimType type) {
        // Both runner endings stop the enemy with setEnd. Only the wolf-killed ending plays the
        // enemy's death and forces the health HUD to zero.
        switch(type) {
            case CameraAnimType.RedStopped:
                m_playerController.setDeath(DeathType.DeathStopped);
                m_enemyController.setEnd();
            break;
            case CameraAnimType.RedStumbled:
                m_playerController.setDeath(DeathType.DeathStumbled);
                m_enemyController.setEnd();
            break;
            case CameraAnimType.WolfKilled:
                m_gameRunningHudMultiController.setHealthBarImmediate(0);
                m_gameRunningHudMultiController.setHealthAmount(0);
                m_playerController.setDeath(DeathType.DeathStopped);
                m_enemyController.setDeath();
            break;
        }
    }
    /*
     * This code sets the GameOver Condition
     * Performes events such as:
     * setting player's animation,
     * turning off colliders,
     * enabling game end menu during end game event
     * Set Game Over to active.
     */
    private void ShowGameOverAnimation(CameraAnimType camAnimType) {
        // The main work is guarded by the player info's isGameOver flag, which computeGameOverData
        // sets through setGameOver. A later ending therefore skips the colliders, the animations
        // and the data save.
        Debug.LogWarning("--------------- GameOverSet: " + mDataController.getPlayerInfoData().isGameOver);
        if(!mDataController.getPlayerInfoData().isGameOver) {
            Debug.Log("GameOverSet");
            enableCollisions(false);
            computeGameOverData();

            m_playerController.setGameOverAnimationCleanUp();
            s_follow.enable = false;

            _isGameOver = true;
            s_follow.isShake = false;

            setDeathAnimations(camAnimType);
            setCameraAnimation(camAnimType);

        }
        // These three run on every call, even when the game was already over.
        m_playerController.enableAxisMovement(false);
        m_playerController.setCrosshairActive(false);
        m_gameRunningHudMultiController.setGameHudAlpha(0);
    }  
    /*
     * This code sets GameOver gui Sprites
     */
    private void computeGameOverData() { 
        // The game-over data is set and saved before the timer is stopped and the remaining time
        // is read.
        mDataController.setGameOverData();
        mDataController.saveAccountData();
        
        mDataController.setGameOver();
        
        m_gameRunningHudMultiController.setTimerActive(false);
        // The HUD time left is truncated, so 12.7 seconds becomes 12.
        mDataController.setRemainingTime((int)(m_gameRunningHudMultiController.getTimeLeft()));
    }
    /*
     * This code is an event listener which listens for the end of the animation events
     */
    private void onPlayerAnimationDone(DeathType deathType) {
        // Runs when the death animation ends. It stops the audio, sets the total score, tears the
        // state down and pushes the game-over state.
        stopAllAudio();
        StopGameRunningBGM();
        PlayerInfoDO playerInfoDO = mDataController.getPlayerInfoData();
        playerInfoDO.deathType = deathType;

        // The time bonus applies only when the enemy's life is 0 or below. Example: levelScore
        // 1500 and 12 s left gives 1500 + 240 + 10000 = 11740 with the kill-wolf bonus, or 1500 +
        // 120 = 1620 without it. If the enemy survives, the total equals levelScore.
        if (Skillz.Game.hasKillWolfBonus()) {
            playerInfoDO.totalScore = playerInfoDO.levelScore + 
                (playerInfoDO.enemyLife <= 0 ? playerInfoDO.remainingTime * 20 + 10000 : 0);
        } else {
            playerInfoDO.totalScore = playerInfoDO.levelScore + 
                (playerInfoDO.enemyLife <= 0 ? playerInfoDO.remainingTime * 10 : 0);
        }

        // OnEnd removes the signals and listeners before the new state is pushed.
        OnEnd();
        GameOverMultiState gameOverState = new GameOverMultiState(mStateManager, mDataController);
        mStateManager.PushState(gameOverState);
    }
    /*
     *  This codes determins which animation is to be played
     */
    private void setCameraAnimation(CameraAnimType type) {
        // Each camera ending maps to a DeathType, and the wolf-killed ending uses None.
        switch(type) {
            case CameraAnimType.RedStumbled:
            _cameraAnimation.CameraEndAnimation(DeathType.DeathStumbled);
            break;
            case CameraAnimType.RedStopped:
            _cameraAnimation.CameraEndAnimation(DeathType.DeathStopped);
            break;
            case CameraAnimType.WolfKilled:
            _cameraAnimation.CameraEndAnimation(DeathType.None);
            break;
        }
    }
    /*
     * EventHandlers for ScreenButtons
     */
    private void OnClickPause(GameObject go) {
        // Pushing the pause state triggers this state's OnPause, which saves the time scale and
        // unhooks input.
        AudioReference.getInstance.playSFX(SFXType.SFX_Pause, 0);
        mStateManager.PushState(new SimplePauseGameState(mStateManager, mDataController));
    }
    private void OnClickSound(GameObject go) {
        // The log describes the playback state after the toggle.
        mDataController.toggleAudioBGM();
        if(m_audioController.bgmIsPlaying()) {
            Debug.Log("Music Off");
        } else {
            Debug.Log("Music On");
        }
    }
    private void OnClickSoundFX(GameObject go) {
        // The flag is read before it is toggled, so the volume is set to match the new state: an
        // enabled SFX flag gives volume 0, and then the flag is toggled off.
        if(mDataController.getPlayerAccountData().audioSFXEnabled) {
            m_audioController.setSFXVolume(0);
            Debug.Log("SFX Off");
        } else {
            m_audioController.setSFXVolume(1);
            Debug.Log("SFX On");
        }

        mDataController.toggleAudioSFX();
    }
    private void OnClickBooster(GameObject go) {
        // A boost needs at least one booster, no active boost and a live game. _onBooster itself
        // is set only when powerupSignal reaches UsePowerupSuccess.
        if (mDataController.getPlayerAccountData().boosterCount > 0 && !_onBooster && !_isGameOver && !_deathPlayed) {

            AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0);
            AudioReference.getInstance.playSFX(SFXType.SFX_Booster, 0);
            _boostOnDistanceLimit = false;
            m_playerController.setBoost();
            // Spends one booster from the account data; the HUD count is not refreshed here.
            mDataController.getPlayerAccountData().boosterCount--;
            m_gameRunningHudMultiController.setBoosterEnabled(true);
            if(!mDataController.getPlayerAccountData().ins_didTapBoost) {
                mDataController.getPlayerAccountData().ins_didTapBoost = true;
            }
        }
    }   
    private void onClickQTE(GameObject go) {
        m_gameRunningHudMultiController.startQTEResult();
    }
    private void OnclickChangeWeapon(GameObject go) {

		// The first tap hides the change-weapon hint and records that the tap happened.
		if (!mDataController.getPlayerAccountData().ins_didTapChangeWeapon) {
			m_gameRunningHudMultiController.setStatsChangeWeaponMessageActive(false);
			mDataController.getPlayerAccountData().ins_didTapChangeWeapon = true;
		}

        // The outgoing weapon's shared ammo is set with a count of 0 before the search starts.
        PlayerWeaponDC weapon = mDataController.getCurrentWeapon();
		mDataController.setSharedAmmoCount(weapon, 0, WeaponSizeType.SmallWeapon);
        int type = (int)weapon.gunType;
		// Steps through the integer values of GunType from the current one, wrapping from TAR21
		// back to Knife. It stops at the first weapon with ammoMax above 0 that is unlocked.
		do
        {
            if (type == (int)GunType.TAR21)
            {
                type = (int)GunType.Knife;
            }
            else
            {
                type++;
			}
            Debug.Log(type + " " + (GunType)type);
			weapon = mDataController.getWeaponByType((GunType)type);
		}
        while(weapon.ammoMax <= 0 || weapon.isLocked);
		changeWeapon(weapon);
    }

    /// <summary>
    /// The player is paused only while alive, because the death animation must keep playing.
    /// </summary>
    private void pauseCharacters() {
        m_playerController.FireWeapon(false);
        m_enemyController.pause();

        if(!_deathPlayed) { 
            m_playerController.pause();
        }
    }

    private void resumeCharacters(bool fromPause = false) {
        // fromPause is forwarded to the player controller only when no death has played.
        m_enemyController.resume();
        
        if(!_deathPlayed) {
            m_playerController.resume(fromPause);
        }
    }
    /*
     * This code is an event lister for the jump button.
     * Notices an event which occurs, for example 'pressed', and notifies respective 
     * controllers to play the proper codes.
     * Usually called an input event.
     */
    private void OnClickJump(GameObject go, bool pressed) {
        // this must be called only when cameras look is set to true on input range
        if(cameraFollow.look && pressed) {
            // Jumps only while the camera's look flag is set and the button is pressed.
            m_playerController.Jump();
            m_audioController.playSFX(AudioSFXType.C_RedJump);
        }
    }
    /*
     * This code checks the firing condition. Sets boolean to false.
     * Fires with the pressed signal.
     */
    private void OnPressFire(GameObject go, bool pressed) {
        // Fires only with ammo, a pressed button, the camera look flag set and no death. Otherwise
        // it stops firing, as long as canStart is set.
        if(mDataController.getPlayerInfoData().canStart) {
            if((cameraFollow.look && mDataController.checkIfCurrentHasAmmo() && pressed && !_deathPlayed)) {
                m_playerController.FireWeapon(true);
            } else {
                m_playerController.FireWeapon(false);
            }
        }
    }


    /// <summary>
    /// The lock state is stored even while _canShoot is false, so the weapon-change delay can
    /// resume firing with it.
    /// </summary>
    private void OnfireSignal(bool fire) {
        if (mDataController.getPlayerInfoData().canStart) {
            _lockedTarget = fire;
            if (_canShoot) {
                m_playerController.FireWeapon(fire);
            }
        }
    }
    /*
     * This code updates the target of the crosshair
     * and turns the player towards the enemy while boosting.
     */
    private void updateCrosshair() {
        // Sets the crosshair target every frame once canStart is set. During a boost the player is
        // also turned to face the enemy.
        if (mDataController.getPlayerInfoData().canStart) {
            m_playerController.setTarget(m_enemyController.GetEnemy(), _lockedTarget);
        }
        if(_onBooster) {
            m_playerController.GetPlayer().transform.LookAt(m_enemyController.GetEnemy().transform);
        }
    }

	/// <summary>
	/// Stores and selects the new weapon and updates the HUD. It then stops firing so
	/// updateChangeWeaponFireDelay can restore firing after the delay.
	/// </summary>
	private void changeWeapon(PlayerWeaponDC weapon) {
        Debug.Log(weapon.gunType);
        mDataController.setCurrentWeapon(weapon.gunType);
		m_playerController.SelectWeapon(weapon);
        changeWeaponSFX(weapon.gunType);

		m_gameRunningHudMultiController.setAmmoSprite(weapon.gunType);
		m_gameRunningHudMultiController.setAmmoLabel(weapon.ammoMax.ToString());

		// The assignment sets _canShoot to false and passes false to setFiring in one step.
		m_playerController.setFiring(_canShoot = false);
		m_playerController.FireWeapon(false);

		_changeWeaponFireTime = 0;
		_didChangeWeapon = true;
    }

	/// <summary>
	/// Adds scaled frame time. Once more than 0.5 s has passed, it restores firing from
	/// _lockedTarget, unless the game is over.
	/// </summary>
	private void updateChangeWeaponFireDelay() {
		if(_didChangeWeapon) {
			_changeWeaponFireTime += Time.deltaTime;

			if(_changeWeaponFireDelay < _changeWeaponFireTime) {
				_didChangeWeapon = false;

				if(!_isGameOver) {
					m_playerController.FireWeapon(_lockedTarget);
					m_playerController.setFiring(_canShoot = true);
				}
			}
		}
	}

    /// <summary>
    /// Falls back from an empty gun to the shotgun and from an empty shotgun to the knife. Example:
    /// an empty M4A1 switches to the shotgun, and the shotgun check is skipped because weapon still
    /// holds the M4A1. An empty shotgun then falls to the knife on a later call.
    /// </summary>
    private void updateCurrentWeapon() {
        PlayerWeaponDC weapon = mDataController.getCurrentWeapon();

        if (weapon.gunType != GunType.Shotgun && weapon.gunType != GunType.Knife) {
            if(!mDataController.checkIfCurrentHasAmmo()) {
                _didLoseAmmo = true;
                mDataController.setCurrentWeapon(GunType.Shotgun);

                m_playerController.SelectWeapon(mDataController.getCurrentWeapon());
                m_playerController.setFiring(true);
            }
        }

        if(weapon.gunType == GunType.Shotgun) {
            if(!mDataController.checkIfCurrentHasAmmo()) {
                _didLoseAmmo = true;
                mDataController.setCurrentWeapon(GunType.Knife);
                
                m_playerController.SelectWeapon(mDataController.getCurrentWeapon());
				m_playerController.setFiring(true);
            }
        }

        // After a fallback, or on the first call, weapon is re-read so the sound, selection,
        // sprite and label describe the weapon now selected.
        if(_didLoseAmmo) {
            _didLoseAmmo = false;
            weapon = mDataController.getCurrentWeapon();

            changeWeaponSFX(weapon.gunType);
            m_playerController.SelectWeapon(mDataController.getCurrentWeapon());
            m_gameRunningHudMultiController.setAmmoSprite(weapon.gunType);
        }


        // Runs after changeWeaponSFX, so this text replaces the knife's label set there.
        m_gameRunningHudMultiController.setAmmoLabel(weapon.ammoMax.ToString());
    }

    /// <summary>
    /// Sets the sound played on each successful shot. Every call also plays the pickup sound,
    /// whatever the type.
    /// </summary>
    private void changeWeaponSFX(GunType type) {
        switch(type) {
            case GunType.M4A1:
                _currGunSFX = SFXType.SFX_M4;
                break;
            case GunType.M9:
                _currGunSFX = SFXType.SFX_M92;
                break;
            case GunType.Glock17:
                _currGunSFX = SFXType.SFX_1991;
                break;
            case GunType.Shotgun:
                _currGunSFX = SFXType.SFX_Shotgun;
                break;
            case GunType.TAR21:
                _currGunSFX = SFXType.SFX_Tar21;
                break;
            case GunType.StonerLMG:
                _currGunSFX = SFXType.SFX_Mp5;
                break;
            case GunType.Knife:
                _currGunSFX = SFXType.SFX_Knife;
                // Only the knife case writes the ammo label, showing positive infinity.
                m_gameRunningHudMultiController.setAmmoLabel(Single.PositiveInfinity.ToString());
                break;
            default: break;
        }
        playSFX(SFXType.SFX_Gun_Pickup);
    }

    /*
     * This code
     * 1. checks if player has ammo. Shoots if he does
     * 2. Decreases current ammo by one, except for the knife.
     * 
     * this code also displays the firing animation and
     * plays the gun sound.
     */
    private void onSuccessFire(HitEffectType hEffect) {
        // Sent by onFireSignal for each shot. It plays the fire animation and sound while ammo
        // remains, and otherwise stops firing.
        if(mDataController.getPlayerInfoData().canStart) {
            if (mDataController.checkIfCurrentHasAmmo()) {
                m_playerController.fireWeaponAnimation();
                playSFX(_currGunSFX);
            } else {
                m_playerController.FireWeapon(false);
            }
            // The knife never spends ammo. Other weapons lose one from ammoMax, then
            // updateCurrentWeapon may switch to a fallback.
            if (mDataController.getCurrentWeapon().gunType != GunType.Knife && mDataController.checkIfCurrentHasAmmo()) {
                mDataController.getCurrentWeapon().ammoMax -= 1;
            }

            updateCurrentWeapon();
        }
    }
    /*
     * This code enables firing only if the current weapon has ammo.
     */
    private void setFiringCheck(bool isOverheat) {
        // Enables firing while the current weapon has ammo and disables it when empty. It does
        // nothing after a death or before canStart.
        if (!_deathPlayed && mDataController.getPlayerInfoData().canStart) {
            if (!mDataController.checkIfCurrentHasAmmo()) {
                m_playerController.setFiring(false);
            } else {
                m_playerController.setFiring(true);
            }
        }
    }
    /*
     * This code computes the ammo bullets left.
     * 
     * One bullet is used per call; an empty round is refilled
     * from the remaining ammo.
     */
    private void ComputeAmmoBullet(int ammoLeft, int ammoMax, int ammoMaxRound) {
        // The parameters are local copies; the results reach the data controller only through the
        // last two calls. Example: ammoLeft 1, ammoMax 30 and round 10 give ammoLeft 10 and
        // ammoMax 20, with _canShoot true. With ammoLeft 1 and ammoMax 0 both end at 0 and
        // _canShoot becomes false.
        ammoLeft -= 1;

        if(ammoLeft <= 0) {
            if(ammoMax > ammoMaxRound) {
                ammoLeft = ammoMaxRound;
                ammoMax -= ammoMaxRound;
            } else {
                ammoLeft = ammoMax;
                ammoMax = 0;
                Debug.Log("AMMO MAX " + ammoMax);
            }
        }

        if(ammoMax <= 0 && ammoLeft <= 0) {
            ammoMax = 0;
            ammoLeft = 0;
            
            _canShoot = false;
        } else {
            _canShoot = true;
        }

        mDataController.reduceCurrentAmmo(ammoMax);

        mDataController.setCurrentAmmoLeft(ammoLeft);
    }
    /*
     * Event listener, which listens for the hit signal event
     * Depending on the level type, a proper impact sound would be played
     */
    private void onPlayerHit(ObstacleType type) {
        // The collision ending: it turns off the player collider and marks the death before
        // showing the game over, so later hits are ignored.
        if (!_deathPlayed && mDataController.getPlayerInfoData().canStart) {
            m_playerController.pColliderEnable(false);

            _deathPlayed = true;
            ShowGameOverAnimation(CameraAnimType.RedStumbled);
            mDataController.setGameOverType(GameOverType.Collision);

            // The impact sound depends on the level; levels other than cemetery and desert use the
            // tree sound.
            if(m_terrainController.getLevel() == LevelType.Cemetery) {
                playSFX(SFXType.SFX_Tombstone_Impact);
            } else if(m_terrainController.getLevel() == LevelType.Desert) {
                playSFX(SFXType.SFX_Cactus_Impact);
            } else if(m_terrainController.getLevel() == LevelType.Forest) {
                playSFX(SFXType.SFX_Tree_Impact);
            } else {
                playSFX(SFXType.SFX_Tree_Impact);
            }
        }
    }
    /*
     * This method initializes signals/event listeners.
     */
    private void AddSignals() {
        // Each handler added here must also be removed in RemoveSignals. OnPause and OnEnd remove
        // them and OnResume adds them back, so the handlers run only while this state is active.
        PlayerSignals.initialGameCountDownTimerEnd.add(onInitialTimerEnd);

        PlayerSignals.qteDoneSignal.add(onQTEDone);

        PlayerSignals.qteObstacleSignal.add(onQTETriggered);
        PlayerSignals.gameOverTimeElapsed.add(onTimeCounterElapsed);
        PlayerSignals.playerDeathDoneSignal.add(onPlayerAnimationDone);
        PlayerSignals.hitEffectSignal.add(onEnemyHit);
        PlayerSignals.enemyDeathSignal.add(onEnemyDead);
        PlayerSignals.missEffectSignal.add(onObstacleHit);
        PlayerSignals.hitAmmo.add(AddBonus);
        PlayerSignals.onFireSignal.add(onSuccessFire);
        PlayerSignals.fireSignal.add(OnfireSignal);
        PlayerSignals.hitSignal.add(onPlayerHit);
        PlayerSignals.powerupSignal.add(UsePowerupSuccess);
        PlayerSignals.powerupAnimationEndSignal.add(PowerupEnded);
        PlayerSignals.bloodDropSignal.add(onBloodDropAcquired);
    }
    /// <summary>
    /// Mirrors AddSignals handler for handler.
    /// </summary>
    private void RemoveSignals() {
        PlayerSignals.initialGameCountDownTimerEnd.remove(onInitialTimerEnd);

        PlayerSignals.qteDoneSignal.remove(onQTEDone);

        PlayerSignals.qteObstacleSignal.remove(onQTETriggered);
        PlayerSignals.gameOverTimeElapsed.remove(onTimeCounterElapsed);
        PlayerSignals.playerDeathDoneSignal.remove(onPlayerAnimationDone);
        PlayerSignals.hitEffectSignal.remove(onEnemyHit);
        PlayerSignals.enemyDeathSignal.remove(onEnemyDead);
        PlayerSignals.missEffectSignal.remove(onObstacleHit);
        PlayerSignals.hitAmmo.remove(AddBonus);
        PlayerSignals.onFireSignal.remove(onSuccessFire);
        PlayerSignals.fireSignal.remove(OnfireSignal);
        PlayerSignals.hitSignal.remove(onPlayerHit);
        PlayerSignals.powerupSignal.remove(UsePowerupSuccess);
        PlayerSignals.powerupAnimationEndSignal.remove(PowerupEnded);
        PlayerSignals.bloodDropSignal.remove(onBloodDropAcquired);
    }
    /*
     * This code starts a quick-time-event. 
     * Slows down time when called.
     * 
     * Also sets animations for those QTE sprite animation sprites
     */
    private void onQTETriggered(int index) {
        // Ignored while a QTE animation is running. Otherwise it halves the time scale, disables
        // collisions and the booster, and slows both characters by the same amount.
        if(!m_gameRunningHudMultiController.qte_isAnimating) {
            m_terrainController.setCurrentQTEObstacle(index);
            
            Time.timeScale = 0.5f;
            enableCollisions(false);
            m_gameRunningHudMultiController.setBoosterGOActive(false);
            
            m_gameRunningHudMultiController.setEnemyIndicatorActivity(false);
            
            m_gameRunningHudMultiController.setQTEOn(true);
            // Both speeds drop by 200 here and rise by 200 in onQTEDone, keeping the distance
            // between the characters steady through the QTE.
            m_enemyController.IncreaseSpeed(-decreased_qte_speed);
            m_playerController.IncreaseSpeed(-decreased_qte_speed);
            Debug.Log("PLAYER SPEED: " + m_playerController.getSpeed() + " ENEMY SPEED: " + m_enemyController.GetSpeed());
        }
    }
    /*
     * This code disables the quick-time-event.
     * 
     * If the status of qte type is:
     * time up        - player hits a brick wall
     * lose           - player hits with quick time
     * win            - player goes unscathed from quick time
     * 
     * Also sets animations for those QTE sprite animation sprites
     */
    private void onQTEDone(QTEStatusType status) {
        // Restores the booster, firing and both speeds, then the time scale. A win restores the
        // time scale after a 0.5 s delay; other results restore it at once.
        m_gameRunningHudMultiController.setBoosterGOActive(true);
        m_playerController.setFiring(true);
        m_enemyController.IncreaseSpeed(decreased_qte_speed);
        m_playerController.IncreaseSpeed(decreased_qte_speed);
        Debug.Log("PLAYER SPEED: " + m_playerController.getSpeed() + " ENEMY SPEED: "
                    + m_enemyController.GetSpeed());
        disableQTE(status == QTEStatusType.Win);

        // A timeout and a loss both call setHit on the player, and only the loss plays the impact
        // sound. A win plays the box sound, grants invincibility and rolls a reward.
        switch(status) {
            case QTEStatusType.TimeUp:
                m_playerController.setHit();
                break;
            case QTEStatusType.Lose:
                playSFX(SFXType.SFX_Impact);
                m_playerController.setHit();
                break;
            case QTEStatusType.Win:
                playSFX(SFXType.SFX_WoodenBox);
                m_playerController.setQTEAnimation();
                m_playerController.setInvincibility();
                m_gameRunningHudMultiController.setBloodPointsLabel(
                    mDataController.getPlayerInfoData().bloodDropBonus.ToString());
                getRandomQTEReward();
                break;
        }
    }

    private void getRandomQTEReward() {
        // Range(0, 100) with ints gives 0 to 99: 0 to 9 gives blood points (10%), 10 to 24 bullets
        // (15%), 25 to 34 a booster (10%) and 35 to 99 nothing (65%).
        int rand = UnityEngine.Random.Range(0, 100);
        if(rand < 10) {
            _qteBonusType = QTEBonuseType.Bloodpoints;
        } else if(rand < 25) {
            _qteBonusType = QTEBonuseType.Bullets;
        } else if(rand < 35) {
            _qteBonusType = QTEBonuseType.Booster;
        } else {
            _qteBonusType = QTEBonuseType.None;
        }
        // The terrain controller gets the sprite name, or null when no reward was rolled.
        m_terrainController.setQTEAnimation((_qteBonusType != QTEBonuseType.None) ? _preQTESpriteName + _qteBonusType.ToString() : null);
    }

    /// <summary>
    /// Called by name through static_coroutine.DoReflection from disableQTE, so renaming it breaks
    /// the delayed time-scale restore.
    /// </summary>
    public void ResumeTimeScale() {
        Time.timeScale = 1;
    }

    /// <summary>
    /// With delayed set, the time scale stays at 0.5 for another 0.5 s; otherwise it returns to 1
    /// at once.
    /// </summary>
    private void disableQTE(bool delayed = false) {
        if(delayed)   static_coroutine.getInstance.DoReflection(this, 
            "ResumeTimeScale", null, 0.5f);
        else        Time.timeScale = 1;
        
    }
    /*
     * Disables and Enables colliders
     */
    private void enableCollisions(bool val) {
        // Besides both collider sets, this also switches the player's firing on or off.
        m_playerController.setFiring(val);
        m_playerController.obstacleColliderEnable(val);
        m_playerController.qteObstacleColliderEnable(val);
    }
    /*
     * This code is an event listener for when the enemy dies. 
     * It setsthe appropriate values and animations for this event. 
     */
    private void onEnemyDead() {
        // Adds 100 blood points and shows the drop bonus plus 100 on the label, then runs the
        // wolf-killed ending.
        mDataController.addBloodPoints(100);
        m_gameRunningHudMultiController.setBloodPointsLabel(
            (mDataController.getPlayerInfoData().bloodDropBonus + 100).ToString());
        ShowGameOverAnimation(CameraAnimType.WolfKilled);
        // The game-over type is set after every ShowGameOverAnimation call, even one that skipped
        // its guarded work.
        mDataController.setGameOverType(GameOverType.WolfKilled);
    }

    /// <summary>
    /// The time-over ending uses the same camera animation as the distance ending.
    /// </summary>
    private void onTimeCounterElapsed() {
        ShowGameOverAnimation(CameraAnimType.RedStopped);
        mDataController.setGameOverType(GameOverType.TimeOver);
    }
    /*
     * This code
     * 1. Marks the booster as active.
     * 2. Turns on the camera shake.
     */
	private void UsePowerupSuccess() {
        // Starts the boost effects that OnUpdate and updateCrosshair check through _onBooster.
        Debug.Log("UsePowerupSuccess");
		_onBooster = true;
        s_follow.isShake = true;
	}
    /*
     * This code is the event listener if a booster ended
     * If the type of powerup is a booster, then nofies the state
     * to disable booster mechanic codes
     * If not, does nothing
     */
	private void PowerupEnded(PowerupType poweruptype) {
        // Only the Speedup powerup clears the booster state, stops the camera shake and cancels
        // the boost on the player.
        Debug.Log("PowerupEnded");
		if(poweruptype == PowerupType.Speedup) {
			_onBooster = false;
			_boostOnDistanceLimit = false;
            s_follow.isShake = false;
			m_playerController.cancelBoost();
		}
	}
    private void setHit() {
        m_playerController.setHit();
    }
    /*
     * This code provides time increments for time based codes
     */
    private void StartTime() {
        // Adds Time.deltaTime, which follows Time.timeScale, so these counters run at half speed
        // during a QTE.
        if(_checkTime) {
            _timeAcquired += Time.deltaTime;
            _nextLevelTimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Called from OnEnd; stops and zeroes the time counters.
    /// </summary>
    private void ResetData() {
        _checkTime = false;
        _timeAcquired = 0;
        _nextLevelTimer = 0;
    }
    /*
     * This codee increses the characters speeds that are constantly running
     */
    private bool increaseCharactersSpeed() {
        // Speeds up both characters but returns only the player controller's result.
        m_enemyController.IncreaseSpeed();
        return m_playerController.IncreaseSpeed();
    }
    /// <summary>
    /// Same as above, with an explicit amount.
    /// </summary>
    private bool increaseCharactersSpeed(float speed) {
        m_enemyController.IncreaseSpeed(speed);
        return m_playerController.IncreaseSpeed(speed);
    }

    private void onBloodDropAcquired() {
        // The label shows the player info's drop bonus after the data controller adds to it.
        mDataController.addBloodDropBonus();
        m_gameRunningHudMultiController.setBloodPointsLabel(
            mDataController.getPlayerInfoData().bloodDropBonus.ToString());
    }

    /// <summary>
    /// Runs when the player collects an ammo pickup. It applies the last rolled QTE reward, plays
    /// the pickup's particle at its position, hides the pickup and refreshes the weapon.
    /// </summary>
    private void AddBonus(GameObject go)
    {
		m_gameRunningHudMultiController.startQTEBonusAnimation(true, _qteBonusType, 
			_preQTESpriteName + _qteBonusType.ToString(), null, null);
        // The reward is applied at once; startQTEBonusAnimation receives null for both trailing
        // arguments.
        AddBonusAnimationFinished();
        Ammo ammo = go.GetComponent<Ammo>();
        // Moves the pickup's particle to the pickup before playing it, because the pickup is
        // deactivated next.
        ammo.particle.transform.position = go.transform.position;
        ParticleSystem particleSystem = 
            ammo.particle.gameObject.GetComponent<ParticleSystem>();
        particleSystem.Play();
        go.SetActive(false);

        // Refreshes the weapon so any added ammo or fallback shows in the HUD.
        updateCurrentWeapon();
    }

	/// <summary>
	/// Applies _qteBonusType. With None the switch does nothing.
	/// </summary>
	public void AddBonusAnimationFinished() {
		switch(_qteBonusType) {
            case QTEBonuseType.Bullets:
                playSFX(SFXType.SFX_BULLET_get);
                WeaponSizeType weaponType = mDataController.addRandomAmmo(20, 20, 8);

                // After the random ammo is added, the label shows the current weapon's ammoMax.
                m_gameRunningHudMultiController.setAmmoLabel(mDataController.getCurrentWeapon().ammoMax.ToString());
                break;
            case QTEBonuseType.Booster:
                playSFX(SFXType.SFX_BOOSTER_get);
                mDataController.addBoosterCount(1);
                m_gameRunningHudMultiController.setBoosterCount(mDataController.getPlayerAccountData().boosterCount);
                break;
            case QTEBonuseType.Bloodpoints:
                playSFX(SFXType.SFX_BP_get);
                // The blood-points reward adds 10 to the drop bonus and updates its label.
                mDataController.getPlayerInfoData().bloodDropBonus += (10);
                m_gameRunningHudMultiController.setBloodPointsLabel(
                    mDataController.getPlayerInfoData().bloodDropBonus.ToString());
                break;
            default: break;
        }
	}

	private void AddAmmoMaxToEquippedWeapon(PlayerWeaponDC weapon, Ammo ammo) 
	{
        // Adds the pickup's ammo to the weapon's total, then sends the new total to
        // reduceCurrentAmmo.
        weapon.ammoMax += ammo.numberOfAmmo;
        mDataController.reduceCurrentAmmo(weapon.ammoMax);
    }

    private void playSFX(SFXType type) {
        // Plays the clip through the shared audio manager instead of m_audioController.
        static_audiomanager.getInstance.play_sfx(
            AudioReference.getInstance.getSFXClip(type), false);
    }

    private void PlayGameRunningBGM() {
        m_terrainController.playBGM();
    }

    private void PauseGameRunningBGM() {
        Debug.Log("PAUSE BGM ----------------------"+_isGameOver);
        // Passes _isGameOver, so the terrain controller can treat a pause during a live game
        // differently from one at the end.
        m_terrainController.pauseBGM(_isGameOver);
    }

    private void StopGameRunningBGM() {
        // Always passes true, the value PauseGameRunningBGM passes once the game is over.
        m_terrainController.pauseBGM(true);
    }

    private void removeAudio() {
        // Makes the same three stop calls as stopAllAudio.
        m_audioController.stopBGM();
        m_audioController.stopSFX();
        m_audioController.stopEFX();
    }
    #endregion
}
