/*
 * Runs one chase round between the player and the enemy. OnStart finds the scene controllers,
 * points the camera components at the two characters, and subscribes to PlayerSignals events and
 * HUD buttons. Each frame, until the round is over, OnUpdate steers from the tilt sensor, advances
 * timers, and checks the straight-line gap between the characters for the distance loss and the
 * booster cut-off. Signal handlers for hits, firing, QTEs, pickups and deaths update the data
 * controller and HUD. Every ending goes through ShowGameOverAnimation, and the
 * death-animation-done signal pushes the result state. OnPause and OnEnd undo the subscriptions
 * that OnStart and OnResume make, so the add and remove methods must stay paired.
 */
using System;
using UnityEngine;

/// <summary>
/// A BasicGameState. mStateManager and mDataController are not declared in this class, so they come
/// from the base, which receives them through the constructor.
/// </summary>
public class GameRunningState : BasicGameState
{
    //**************VARIABLES DECLARATIONS*************//

#region PUBLIC VARIABLES
#endregion

#region PRIVATE VARIABLE
    private const float MAX_DISTANCE_BETWEEN_CHARACTERS = 700;

    /// <summary>
    /// Gates StartTime. It is cleared by initPauseValues and ResetData and set again by
    /// initResumeValues.
    /// </summary>
    private bool _checkTime = true;
    private EnemyController m_enemyController;
	private PlayerController m_playerController;
    private TerrainController m_terrainController;
    private GameRunningHudController m_gameRunningHudController;
    private AudioController m_audioController;

    private SmoothLookAt cameraFollow;
    private ObstacleController m_obstacleController;

    private float _timeAcquired;
    private float _totalDistance;
    /// <summary>
    /// Set only inside the once-only block of ShowGameOverAnimation. Once set it stops OnUpdate,
    /// enemy-hit handling, booster use and the re-enabling of fire after a weapon change.
    /// </summary>
    private bool _isGameOver;
    /// <summary>
    /// Set on the distance-gap end and on an obstacle hit. It blocks tilt input and booster use,
    /// and it keeps pauseCharacters and resumeCharacters away from the player after death.
    /// </summary>
    private bool _deathPlayed = false;
    private bool _hasShotEnemy = false;
    /// <summary>
    /// False during the weapon-change delay. While false, OnfireSignal stores the fire request but
    /// does not pass it to the player.
    /// </summary>
    private bool _canShoot = true;
    /// <summary>
    /// Starts true, so the first updateCurrentWeapon call in OnStart always runs its refresh block:
    /// it sets the fire sound, reselects the weapon and sets the ammo sprite.
    /// </summary>
    private bool _didLoseAmmo = true;

    private int _timeForNextLevel;
    private float _tempSpeedIncrease;
    private bool _isAlreadyAtSpeedCap = false;
    private bool _hasNewHighScore = false;
    private float _nextLevelTimer;
    private AudioSource _Audiosource_booster;
    /// <summary>
    /// True from the powerupSignal (UsePowerupSuccess) until a Speedup PowerupEnded. While true,
    /// OnUpdate turns the obstacle collider off every frame and updateCrosshair turns the player to
    /// face the enemy.
    /// </summary>
    private bool _onBooster = false;
    /// <summary>
    /// Makes CheckBoostLimiter slow the player only once per boost. OnClickBooster and PowerupEnded
    /// clear it.
    /// </summary>
    private bool _onDistLimitBooster = false;
    private bool _boostOnDistanceLimit;
    private SmoothFollow s_follow;
    private CameraAnimation _cameraAnimation;
    /// <summary>
    /// Last value from fireSignal. It is reapplied when the weapon-change delay ends and on resume,
    /// so firing continues as it was requested.
    /// </summary>
    private bool _lockedTarget;

    private MonoTimer _startTimer;
    private SFXType _currGunSFX;

    /// <summary>
    /// Seconds that firing stays off after changeWeapon. updateChangeWeaponFireDelay counts against
    /// it.
    /// </summary>
    private float _changeWeaponFireDelay = 0.5f;
    private bool _didChangeWeapon;
    private float _changeWeaponFireTime;

    /// <summary>
    /// Makes the health-bar blink start only once, the first time enemy life falls to 30% or less.
    /// </summary>
    private bool _isLifeBarNowBlinking;

    private Transform _enemyTrans;
    private Transform _playerTrans;

    /// <summary>
    /// Read from the player controller at init. An enemy hit flags setEnemyHit only beyond this
    /// distance, and the booster is cut 50 units inside it.
    /// </summary>
    private float _distanceLimit;

    /// <summary>
    /// Chosen by getRandomQTEReward on a QTE win. AddBonus and AddBonusAnimationFinished read it
    /// when the pickup is hit.
    /// </summary>
    private QTEBonuseType _qteBonusType;

    /// <summary>
    /// Set when the opening countdown ends. Until then AddGUIListeners registers only the pause
    /// button.
    /// </summary>
    private bool countdownCompleted = false;

    /// <summary>
    /// Taken off both characters' speeds when a QTE starts and given back when it ends. Equal
    /// amounts keep their speed difference the same.
    /// </summary>
    private float decreased_qte_speed = 200;

    /// <summary>
    /// AddGUIListeners runs from OnStart, onInitialTimerEnd and OnResume. This flag keeps the pause
    /// handler from being registered more than once between removals.
    /// </summary>
    private bool pauseListnerAdded = false;

    

    private float skillzEnemyLife;

    /// <summary>
    /// Prefix joined to a QTEBonuseType name to build a sprite name, for example "g_qte_" +
    /// "Booster".
    /// </summary>
    private string _preQTESpriteName = "g_qte_";
    /// <summary>
    /// HUD time-left stamp of the first shotgun hit in a burst. 0 means no burst is open.
    /// </summary>
    private float timeOnEnemyHit = 0f;
#endregion

/// <summary>
/// Saved by OnPause and restored by OnResume, so a pause taken during a QTE comes back at 0.5
/// rather than 1.
/// </summary>
public float timeScaleBeforePaused = 1f;
#region CONSTRUCTORS
    /// <summary>
    /// Only forwards the state manager and data controller to the base. All setup happens in
    /// OnStart.
    /// </summary>
    public GameRunningState(GameStateManager stateManager, PlayerDataController dataController) : base (stateManager, dataController)
    {
    }
#endregion

#region STATES METHODS
    /// <summary>
    /// InitializeState must run first because every later step uses the controllers it fetches.
    /// AddGUIListeners here registers only pause, since the countdown is not done yet.
    /// CleanCurrentScene runs after setup and removes every Animator component found at that
    /// moment.
    /// </summary>
    public override void OnStart()
    {
        //initialization of state and objects
        Camera.mainCamera.GetComponent<noise_controller>().ToggleNoise(false);
        Camera.mainCamera.GetComponent<noise_controller>().ToggleShade(true);
        InitializeState();
        AddSignals();
        AddGUIListeners();
        initValues();
        StartControllers();
        CleanCurrentScene();
        ActivityLoader.Stop();
        updateCurrentWeapon();
        AndroidDisplay.InstantiateScreenRotation();
    }

    public void thisIsACheatMethod()
    {
        mDataController.getPlayerAccountData().boosterCount = 10;
    }

    /// <summary>
    /// Turns off firing, the colliders and the initial obstacles for the countdown.
    /// onInitialTimerEnd turns each of them back on.
    /// </summary>
    public void InitialTimerStart()
    {
        enableCollisions(false);
        m_gameRunningHudController.setInitialTimer();
        m_playerController.pColliderEnable(false);
        m_terrainController.SetInitialObstacleEnable(false);
    }

    /// <summary>
    /// Handler for initialGameCountDownTimerEnd. countdownCompleted is set before AddGUIListeners
    /// so that the call also registers the booster, QTE and weapon buttons. The hint messages show
    /// only while the matching account "did tap" flag is false.
    /// </summary>
    private void onInitialTimerEnd()
    {
        countdownCompleted = true;
        AddGUIListeners();
        mDataController.setStart();
        enableCollisions(true);
        m_playerController.pColliderEnable(true);
        m_playerController.startCrosshair();

        m_terrainController.SetInitialObstacleEnable(true);
        m_enemyController.setActionTypeNormalToRunningState();

        m_gameRunningHudController.setBoosterTapMessageActive(!mDataController.getPlayerAccountData().ins_didTapBoost);
        m_gameRunningHudController.setStatsChangeWeaponMessageActive(!mDataController.getPlayerAccountData().ins_didTapChangeWeapon);
    }

    public override void OnSceneLoad()
    {
    }

    /// <summary>
    /// Order matters: input and timers come before the end and booster checks. The character
    /// distance is measured separately for each check, and none of this runs after game over.
    /// </summary>
    public override void OnUpdate()
    {
        if (!_isGameOver)
        {
            ProcessInputs();

            checkFiringCondition();
            StartTime();
            CheckEndGame(CheckDistanceBetweenCharacters());
            CheckBoostLimiter(CheckDistanceBetweenCharacters());
            updateCrosshair();
            updateChangeWeaponFireDelay();
            // Repeated every frame because other calls, such as enableCollisions(true), can turn
            // the obstacle collider back on during a boost.
            if (_onBooster)
                m_playerController.obstacleColliderEnable(false);
        }
    }

    /// <summary>
    /// Tears the round down in reverse of setup: controllers stop, listeners and signals are
    /// removed, the characters' controllers are destroyed and timers are zeroed. The account data
    /// is saved last.
    /// </summary>
    public override void OnEnd()
    {
        PauseControllers();
        RemoveGUIListeners();
        DestroyControllers();
        ResetData();
        RemoveSignals();
        PauseGameRunningBGM();
        mDataController.saveAccountData();
        Debug.Log("Skillz: GameRunningState.OnEnd()");
    }

    /// <summary>
    /// Reverses OnPause. The changeWeapon call turns firing off and starts the 0.5 s delay, so the
    /// earlier FireWeapon(_lockedTarget) is overridden until updateChangeWeaponFireDelay re-enables
    /// it.
    /// </summary>
    public override void OnResume()
    {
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
        m_gameRunningHudController.setActive(true);
        changeWeapon(mDataController.getCurrentWeapon());
        _cameraAnimation.paused = false;
        m_gameRunningHudController.PauseInitialTimer(false);
        m_gameRunningHudController.setBoosterCount(mDataController.getPlayerAccountData().boosterCount);
    }

    /// <summary>
    /// Records Time.timeScale first, before any other step runs, so OnResume can restore it.
    /// Signals and buttons are removed so no gameplay events reach this state while it is paused.
    /// </summary>
    public override void OnPause()
    {
        timeScaleBeforePaused = Time.timeScale;
        Debug.Log(timeScaleBeforePaused);
        _cameraAnimation.paused = true;
        m_gameRunningHudController.PauseInitialTimer(true);
        PauseControllers();
        RemoveGUIListeners();
        RemoveSignals();
        pauseCharacters();
        m_playerController.FireWeapon(false);
        PauseGameRunningBGM();
        initPauseValues();
        m_gameRunningHudController.setActive(false);
    }

    public override void OnDrawGUI()
    {
        DrawControllerGUI();
    }
#endregion

#region STATE HELPERS METHODS
    /// <summary>
    /// Order matters. The enemy is set up first because the player's Initialize takes the enemy
    /// object. The camera scripts, the HUD enemy indicator and the terrain all take the player's
    /// transform.
    /// </summary>
    private void InitializeState()
    {
        //instantiate all the gameObjects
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



        cameraFollow = Camera.mainCamera.GetComponent<SmoothLookAt>();
        cameraFollow.target = m_playerController.GetPlayer().transform;

        m_gameRunningHudController = GetSingleComponent<GameRunningHudController>();
        m_gameRunningHudController.Initialize();

        s_follow = Camera.mainCamera.GetComponent<SmoothFollow>();
        s_follow.target = m_playerController.GetPlayer().transform;

        _cameraAnimation = Camera.mainCamera.GetComponent<CameraAnimation>();
        _cameraAnimation.t_enemy = m_enemyController.GetEnemy().transform;
        _cameraAnimation.t_player = m_playerController.GetPlayer().transform;
        _cameraAnimation.getDataController(mDataController);
        _cameraAnimation.getThisState(this);

        Camera.mainCamera.gameObject.GetComponent<CameraController>().Initialize();
        Camera.mainCamera.gameObject.GetComponent<CameraController>().PlayIntroAnimation(m_gameRunningHudController.getLabelName());

        m_audioController = GetSingleComponent<AudioController>();
        m_audioController.Initialize();

        m_terrainController = GetSingleComponent<TerrainController>();
        m_terrainController.Initialize(m_playerController.GetPlayer().transform, mDataController.getTrophyCount());

        m_obstacleController = GetSingleComponent<ObstacleController>();
        m_obstacleController.Initialize();
    }

    /// <summary>
    /// Removes the Animator components, not their GameObjects. FindObjectsOfType returns only
    /// active objects, so inactive ones keep their Animators.
    /// </summary>
    private void CleanCurrentScene()
    {
        Animator[] anims;
        
        anims = UnityEngine.Object.FindObjectsOfType(typeof(Animator)) as Animator[];
        foreach (Animator anim in anims) {
            UnityEngine.Object.Destroy(anim);
        }
    }

    /// <summary>
    /// resetInfoData runs before initGUIValues, which reads the reset player info.
    /// </summary>
    private void initValues()
    {
        initControllerValues();
        initBGM();
        initGUIValues();
        initPowerup();
        initGameRunningStateValues();
    }

    private void initControllerValues()
    {
        mDataController.resetInfoData();
    }

    private void initGameRunningStateValues()
    {
        _isGameOver = false;
        _nextLevelTimer = 0;
        _timeForNextLevel = 60;
        _isAlreadyAtSpeedCap = false;
        _tempSpeedIncrease = 0;
        _hasNewHighScore = false;
        // Cached once per round. Later changes to the player controller's limit are not seen.
        _distanceLimit = m_playerController.getDistanceLimit();
    }

    private void initResumeValues()
    {
        _checkTime = true;
    }

    private void initPauseValues()
    {
        _checkTime = false;
    }

    private void initBGM()
    {
        m_terrainController.initializeBGM(true);
    }

    private void initSFX()
    {
        if (!mDataController.getPlayerAccountData().audioSFXEnabled)
        {
            m_audioController.setSFXVolume(0);

        }
        else
        {
            m_audioController.setSFXVolume(1);
        }

    }

    /// <summary>
    /// Reinit rebuilds the player info from the trophy count and finished-game count. Its
    /// remainingTime is then written into the shared config so that the HUD timer starts from it.
    /// </summary>
    private void initGUIValues()
    {

        GameConfigDO gameConfigdata = mDataController.getGameConfigData();
		m_gameRunningHudController.setHealthBar(gameConfigdata.initialHealth);
        FlurryManager.logEvent("Stage " + mDataController.getTrophyCount());
        mDataController.getPlayerInfoData().Reinit(mDataController.getTrophyCount(), mDataController.getPlayerAccountData().gameFinishedCount);
        gameConfigdata.initialTimer = mDataController.getPlayerInfoData().remainingTime;

        m_gameRunningHudController.setHealthAmount((int)mDataController.getPlayerInfoData().enemyLife);
        m_gameRunningHudController.setBloodPointsWithoutAnimation(gameConfigdata.initialBloodPoint.ToString());
        m_gameRunningHudController.setGameTimer(gameConfigdata.initialTimer.ToString());
        m_gameRunningHudController.setBoosterTime(gameConfigdata.boostDuration);
        m_gameRunningHudController.setBoosterCount(mDataController.getPlayerAccountData().boosterCount);

        m_gameRunningHudController.setComboInterval(gameConfigdata.comboInterval);

        m_gameRunningHudController.setEnemyIndicatorTargetAndUser(m_enemyController.GetEnemy().transform, m_playerController.GetPlayer().transform);
        m_gameRunningHudController.setStageLabel("Stage " + mDataController.getStage());
        m_gameRunningHudController.setEnemyIndicatorActivity(false);

        if (mDataController.onCheat()) mDataController.getPlayerInfoData().enemyLife /= 2;
    }

    /// <summary>
    /// Shows the stored booster count and gives the player a powerup timer of 5.
    /// </summary>
    private void initPowerup()
    {
       
            int newBoostCount = mDataController.getPlayerAccountData().boosterCount;
            m_gameRunningHudController.setBoosterCount(newBoostCount);
        m_playerController.setPowerupTimer(5);

    }
    private void checkFiringCondition()
    {
        if(_hasShotEnemy && m_playerController.canShoot())
        {
            _hasShotEnemy = false;
        }
    
    }

    /// <summary>
    /// Two phases. Pause is registered at most once per removal. The gameplay buttons are added
    /// only after the countdown, and each later call after that adds them again.
    /// </summary>
    private void AddGUIListeners()
    {
        if (!pauseListnerAdded)
        {
            m_gameRunningHudController.EnablePauseButtonClickHandler(true, OnClickPause);
            pauseListnerAdded=true;
        }

        if (!countdownCompleted)
            return;
        m_gameRunningHudController.EnableBoosterButtonClickHandler(true, OnClickBooster);
        m_gameRunningHudController.EnableQTEButtonClickHandler(true, onClickQTE);
        m_gameRunningHudController.EnableChangeWeaponButtonClickHandler(true, OnclickChangeWeapon);

    }

    /// <summary>
    /// Clears pauseListnerAdded so the next AddGUIListeners registers pause again.
    /// </summary>
    private void RemoveGUIListeners()
    {
        pauseListnerAdded = false;
        m_gameRunningHudController.EnablePauseButtonClickHandler(false, OnClickPause);
        m_gameRunningHudController.EnableBoosterButtonClickHandler(false, OnClickBooster);
        m_gameRunningHudController.EnableQTEButtonClickHandler(false, onClickQTE);
        m_gameRunningHudController.EnableChangeWeaponButtonClickHandler(false, OnclickChangeWeapon);

    }

  
    private void DestroyControllers()
    {
        m_enemyController.Destroy();
        m_playerController.Destroy();
    }

    /// <summary>
    /// With sensor compensation off, the raw acceleration is remapped by hand. The screen-rotation
    /// code picks the axis and sign, and the value is scaled by tiltSensitivity. Example: rotation
    /// 0, acceleration.x 0.2, sensitivity 3 gives Maneuver(-0.6). Any other rotation code produces
    /// no steering that frame.
    /// </summary>
    private void ProcessInputs()
    {
        if (!_deathPlayed)
        {
            if (mDataController.getPlayerInfoData().canStart)
            {
                Input.compensateSensors = false;
                Debug.Log(mDataController.getPlayerAccountData().tiltSensitivity);
                    int orientation = AndroidDisplay.GetScreenRotation();
                    if (orientation == 1)
                        m_playerController.Maneuver(Input.acceleration.y * mDataController.getPlayerAccountData().tiltSensitivity);
                    else if(orientation == 0)
                        m_playerController.Maneuver(-Input.acceleration.x * mDataController.getPlayerAccountData().tiltSensitivity);
                    else if (orientation == 3)
                        m_playerController.Maneuver(-Input.acceleration.y * mDataController.getPlayerAccountData().tiltSensitivity);
                    else if (orientation == 2)
                        m_playerController.Maneuver(Input.acceleration.x * mDataController.getPlayerAccountData().tiltSensitivity);
            }
        }
    }

    /// <summary>
    /// Starts the enemy, player, HUD and terrain controllers. The obstacle and audio controllers
    /// are not part of this start/stop pair.
    /// </summary>
    private void StartControllers()
    {
        m_enemyController.StartState();
        m_playerController.StartState();
        m_gameRunningHudController.StartState();
        m_terrainController.StartState();
    }

    private void PauseControllers()
    {
        m_enemyController.StopState();
        m_playerController.StopState();
        m_gameRunningHudController.StopState();
        m_terrainController.StopState();
    }

    /// <summary>
    /// Vector3.Distance is already non-negative, so the result is the plain 3D distance used by
    /// CheckEndGame, CheckBoostLimiter and onEnemyHit.
    /// </summary>
    private float CheckDistanceBetweenCharacters()
    {
        //Compute distance between the two character using pythagorean theorem
        return Math.Abs(Vector3.Distance(_enemyTrans.position, _playerTrans.position));
    }

    private float CheckZDistanceBetweenCharacters()
    {
        //Compute distance in z-axis
        float enemyZ = m_enemyController.GetEnemy().transform.position.z;
        float playerZ = m_playerController.GetPlayer().transform.position.z;
        return Math.Abs(enemyZ - playerZ);
    }

    /// <summary>
    /// Ends the run once the gap reaches 700. For example, 700.0 ends it and 699.9 does not.
    /// _deathPlayed is set afterwards so the ending fires once.
    /// </summary>
    private void CheckEndGame(float characterDistances)
    {
        if (characterDistances >= MAX_DISTANCE_BETWEEN_CHARACTERS && !_deathPlayed)
        {
            ShowGameOverAnimation(CameraAnimType.RedStopped);
            mDataController.setGameOverType(GameOverType.DistanceGap);
            _deathPlayed = true;
        }
    }

    /// <summary>
    /// During a boost, once the player closes to within _distanceLimit minus 50, speed returns to
    /// normal once. Example: a limit of 300 triggers the slowdown below 250.
    /// </summary>
    private void CheckBoostLimiter(float characterDistances)
    {
        if (characterDistances< (_distanceLimit - 50) && !_boostOnDistanceLimit && _onBooster)
        {
            _boostOnDistanceLimit = true;
            m_playerController.setSpeedToNormal();
        }
    }
    private void DrawControllerGUI()
    {
        m_enemyController.DrawGUI();
        m_playerController.DrawGUI();
    }

    /// <summary>
    /// Handler for hitEffectSignal. It records the hit, subtracts the current weapon's damage, and
    /// drives the HUD and enemy texture from life/maxLife. Example: 30 of 100 gives 0.3, which
    /// starts the blinking. A shotgun adds only one combo per burst of pellets. The hit that finds
    /// the stamp more than 0.1 s old only clears it, so the next hit opens a new burst.
    /// </summary>
    private void onEnemyHit(HitData hitData, Vector3 point, Transform colliderTransform)
    {
        if (!_isGameOver)
        {
            // The enemy is flagged as hit only when the player shoots from beyond _distanceLimit.
            if (CheckDistanceBetweenCharacters() > _distanceLimit)
            {
                m_enemyController.setEnemyHit(true);
            }
            m_enemyController.onProjectileHit(point, colliderTransform);
            mDataController.addHit(mDataController.getCurrentWeapon().id, hitData.hitPart);
            mDataController.reduceLife(mDataController.getCurrentWeapon().damage);
            float enemyLife = mDataController.getPlayerInfoData().enemyLife;
            float maxLife = mDataController.getPlayerInfoData().maxLife;
            if (enemyLife > 0)
            {
                                //Update the health bar
                m_gameRunningHudController.setHealthAmount((int)enemyLife);
                // The terrain gets the life ratio only while the enemy is still alive.
                m_terrainController.GetEnemyLife(enemyLife/ maxLife);
            }
            else
            {
                m_gameRunningHudController.setHealthAmount(0);
            }

            m_gameRunningHudController.setHealthBar(enemyLife / maxLife);

            m_enemyController.UpdateTexture(enemyLife / maxLife);
            if (enemyLife / maxLife <= 0.3f && !_isLifeBarNowBlinking)
            {
                _isLifeBarNowBlinking = true;
                m_gameRunningHudController.setHealthBlinkingAnimation(true);
            }

            if (mDataController.getCurrentWeapon().gunType.Equals(GunType.Shotgun))
            {
                    
                if (timeOnEnemyHit == 0)
                {
                    timeOnEnemyHit = m_gameRunningHudController.getTimeLeft();
                    m_gameRunningHudController.setAddCombo();
                }

                if (Math.Abs(timeOnEnemyHit - m_gameRunningHudController.getTimeLeft()) > 0.1f)
                {
                    timeOnEnemyHit = 0;
                }
            }
            else 	
            {
                m_gameRunningHudController.setAddCombo();
            }

        }

    }

  
    private void onObstacleHit(Vector3 point, Transform target)
    {
        m_obstacleController.setEnvironmentHitEffect(point, target);
    }

    /// <summary>
    /// Stops the BGM, SFX and EFX channels of the audio controller. The terrain BGM is handled
    /// separately by StopGameRunningBGM.
    /// </summary>
    private void stopAllAudio()
    {
        m_audioController.stopBGM();
        m_audioController.stopSFX();
        m_audioController.stopEFX();
    }

    /// <summary>
    /// RedStopped and WolfKilled both give the player DeathStopped. The wolf case also zeroes the
    /// health bar and kills the enemy rather than ending it.
    /// </summary>
    private void setDeathAnimations(CameraAnimType type)
    {
        switch (type)
        {
            case CameraAnimType.RedStopped:
                m_playerController.setDeath(DeathType.DeathStopped);
                m_enemyController.setEnd();
                break;
            case CameraAnimType.RedStumbled:
                m_playerController.setDeath(DeathType.DeathStumbled);
                m_enemyController.setEnd();
                break;
            case CameraAnimType.WolfKilled:
                m_gameRunningHudController.setHealthBarImmediate(0);
                m_gameRunningHudController.setHealthAmount(0);
                m_playerController.setDeath(DeathType.DeathStopped);
                m_enemyController.setDeath();
                break;
        }
    }


    /// <summary>
    /// Several endings can fire in the same round. The player info's isGameOver flag makes the
    /// data, collisions and animations run once. The movement, crosshair and HUD hiding at the end
    /// run on every call.
    /// </summary>
    private void ShowGameOverAnimation(CameraAnimType camAnimType)
    {
        Debug.LogWarning("--------------- GameOverSet: " + mDataController.getPlayerInfoData().isGameOver);
        if (!mDataController.getPlayerInfoData().isGameOver)
        {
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

        m_playerController.enableAxisMovement(false);
        m_playerController.setCrosshairActive(false);
        m_gameRunningHudController.setGameHudAlpha(0);
    }

    /// <summary>
    /// Account data is saved before setGameOver. The remaining time is truncated to an int, so 12.8
    /// s is stored as 12.
    /// </summary>
    private void computeGameOverData()
    {
        mDataController.setGameOverData();
        mDataController.saveAccountData();
        mDataController.setGameOver();
        m_gameRunningHudController.setTimerActive(false);
        mDataController.setRemainingTime((int)m_gameRunningHudController.getTimeLeft());
    }

    /// <summary>
    /// Handler for playerDeathDoneSignal. DeathStopped leads to TrophyPopupState and any other
    /// death type leads to GameOverState, after all audio is stopped.
    /// </summary>
    private void onPlayerAnimationDone(DeathType deathType)
    {
        stopAllAudio();
        StopGameRunningBGM();
        if (deathType == DeathType.DeathStopped)
        {
            TrophyPopupState gameResultState = new TrophyPopupState(mStateManager, mDataController);
            mStateManager.PushState(gameResultState);
        }
        else
        {
            GameOverState gameOverState = new GameOverState(mStateManager, mDataController);
            mStateManager.PushState(gameOverState);
        }
    }

    /// <summary>
    /// Maps each ending to a camera end animation. WolfKilled uses DeathType.None and Intro does
    /// nothing.
    /// </summary>
    private void setCameraAnimation(CameraAnimType type)
    {
        switch (type)
        {
            case CameraAnimType.RedStumbled:
                _cameraAnimation.CameraEndAnimation(DeathType.DeathStumbled);
                break;
            case CameraAnimType.RedStopped:
                _cameraAnimation.CameraEndAnimation(DeathType.DeathStopped);
                break;
            case CameraAnimType.WolfKilled:
                _cameraAnimation.CameraEndAnimation(DeathType.None);
                break;
            case CameraAnimType.Intro:
                break;
        }
    }

    /// <summary>
    /// Plays the pause sound and pushes PauseGameState on top of this state.
    /// </summary>
    private void OnClickPause(GameObject go)
    {
        AudioReference.getInstance.playSFX(SFXType.SFX_Pause, 0);
        mStateManager.PushState(new PauseGameState(mStateManager, mDataController));
    }

    private void OnClickSound(GameObject go)
    {
        mDataController.toggleAudioBGM();
        if (m_audioController.bgmIsPlaying())
        {
            Debug.Log("Music Off");
        }
        else
        {
            Debug.Log("Music On");
        }
    }

    /// <summary>
    /// Reads the current SFX flag, sets the volume to its opposite, then toggles the flag so the
    /// two match.
    /// </summary>
    private void OnClickSoundFX(GameObject go)
    {
        if (mDataController.getPlayerAccountData().audioSFXEnabled)
        {
            m_audioController.setSFXVolume(0);
            Debug.Log("SFX Off");
        }
        else
        {
            m_audioController.setSFXVolume(1);
            Debug.Log("SFX On");
        }
        mDataController.toggleAudioSFX();
    }

    /// <summary>
    /// Requires a booster in stock, no boost running and the run still alive. _onBooster itself is
    /// set later by UsePowerupSuccess when powerupSignal fires. The booster count is decremented
    /// here, and the tutorial flag is set on the first use.
    /// </summary>
    private void OnClickBooster(GameObject go)
    {
        if(mDataController.getPlayerAccountData().boosterCount > 0 && !_onBooster && !_isGameOver && !_deathPlayed)
        {
            AudioReference.getInstance.playSFX(SFXType.SFX_OK, 0);
            AudioReference.getInstance.playSFX(SFXType.SFX_Booster, 0);
            _boostOnDistanceLimit = false;
            m_playerController.setBoost();
            mDataController.getPlayerAccountData().boosterCount--;
            m_gameRunningHudController.setBoosterEnabled(true);
            if (!mDataController.getPlayerAccountData().ins_didTapBoost)
            {
                mDataController.getPlayerAccountData().ins_didTapBoost = true;
            }
        }
    }

    private void onClickQTE(GameObject go)
    {
        m_gameRunningHudController.startQTEResult();
    }

    /// <summary>
    /// Cycles gunType values 0 to 6 upward, wrapping from 6 back to 0. It skips weapons with
    /// ammoMax of 0 or less and locked weapons. Example: from 6, it tries 0, then 1, and so on. If
    /// no other weapon qualifies, the loop returns to the current one.
    /// </summary>
    private void OnclickChangeWeapon(GameObject go)
    {
        if (!mDataController.getPlayerAccountData().ins_didTapChangeWeapon)
        {
            m_gameRunningHudController.setStatsChangeWeaponMessageActive(false);
            mDataController.getPlayerAccountData().ins_didTapChangeWeapon = true;
        }

        PlayerWeaponDC currWeapon = mDataController.getCurrentWeapon();
        mDataController.setSharedAmmoCount(currWeapon, 0, WeaponSizeType.SmallWeapon);
        int nextType = (int)currWeapon.gunType;
        do{
            if (nextType == 6)
            {
                nextType = 0;
            }
            else
            {
                nextType++;
            }
            Debug.Log(nextType + " " + (GunType)nextType);
            currWeapon = mDataController.getWeaponByType((GunType)(nextType));
        }
        while (currWeapon.ammoMax <= 0 || currWeapon.isLocked);
        changeWeapon(currWeapon);
    }

    /// <summary>
    /// After death the player is left as it is and only the enemy is paused.
    /// </summary>
    private void pauseCharacters()
    {
        m_playerController.FireWeapon(false);
        m_enemyController.pause();
        if(!_deathPlayed)
       m_playerController.pause();
    }

    private void resumeCharacters(bool fromPause = false)
    {
        m_enemyController.resume();
        if (!_deathPlayed)
        {
            m_playerController.resume(fromPause);
        }
    }

    private void OnClickJump(GameObject go, bool pressed)
    {
        if (cameraFollow.look && pressed)
        {
            m_playerController.Jump();
           m_audioController.playSFX(AudioSFXType.C_RedJump);
        }
    }

    private void OnPressFire(GameObject go, bool pressed)
    {
        if (mDataController.getPlayerInfoData().canStart)
        {
            if (cameraFollow.look && mDataController.checkIfCurrentHasAmmo() && pressed && !_deathPlayed)
            {
                m_playerController.FireWeapon(true);
            }
            else
            {
                m_playerController.FireWeapon(false);
            }
        }
    }

    /// <summary>
    /// Handler for fireSignal. The request is stored even while _canShoot is false, so that
    /// updateChangeWeaponFireDelay can apply it once the delay ends.
    /// </summary>
    private void OnfireSignal(bool fire)
    {
        if (mDataController.getPlayerInfoData().canStart)
        {
            _lockedTarget = fire;
            if (_canShoot)
            {
                m_playerController.FireWeapon(fire);
            }
        }
    }

    /// <summary>
    /// Keeps the crosshair on the enemy once the run can start. During a boost it also rotates the
    /// player to face the enemy each frame.
    /// </summary>
    private void updateCrosshair()
    {
        if (mDataController.getPlayerInfoData().canStart)
        {
            m_playerController.setTarget(m_enemyController.GetEnemy(), _lockedTarget);
        }

        if (_onBooster)
        {
            m_playerController.GetPlayer().transform.LookAt(m_enemyController.GetEnemy().transform);
        }
    }

    /// <summary>
    /// Besides selecting the weapon and updating the HUD, it assigns _canShoot = false and passes
    /// that value to setFiring. It also resets the timer that updateChangeWeaponFireDelay counts
    /// up.
    /// </summary>
    private void changeWeapon(PlayerWeaponDC weapon)
    {
        Debug.Log(weapon.gunType.ToString());
        mDataController.setCurrentWeapon(weapon.gunType);
        m_playerController.SelectWeapon(weapon);
        changeWeaponSFX(weapon.gunType);
        m_gameRunningHudController.setAmmoSprite(weapon.gunType);
        m_gameRunningHudController.setAmmoLabel(weapon.ammoMax.ToString());
        m_playerController.setFiring(_canShoot = false);
        m_playerController.FireWeapon(false);
        _changeWeaponFireTime = 0;
        _didChangeWeapon = true;
    }

    /// <summary>
    /// Fire comes back once the accumulated time is strictly past 0.5 s. At 0.016 s per frame, the
    /// 32nd frame reaches 0.512 and re-enables it. After game over the timer only stops.
    /// </summary>
    private void updateChangeWeaponFireDelay()
    {
        if (_didChangeWeapon)
        {
            _changeWeaponFireTime += Time.deltaTime;
            if (_changeWeaponFireDelay < _changeWeaponFireTime)
            {
                _didChangeWeapon = false;
                if (!_isGameOver)
                {
                    m_playerController.FireWeapon(_lockedTarget);
                    m_playerController.setFiring(_canShoot = true);
                }
            }
        }
    }

    /// <summary>
    /// Falls back in order: an empty gun goes to the Shotgun, and an empty Shotgun goes to the
    /// Knife. The Shotgun check uses the weapon read at the start, so a gun that just fell to the
    /// Shotgun is checked on the next call. The label shows ammoMax of whichever weapon ends up
    /// selected.
    /// </summary>
    private void updateCurrentWeapon()
    {
        PlayerWeaponDC weapon = mDataController.getCurrentWeapon();
        if (weapon.gunType != GunType.Shotgun && weapon.gunType != GunType.Knife && !mDataController.checkIfCurrentHasAmmo())
        {
            _didLoseAmmo = true;
            mDataController.setCurrentWeapon(GunType.Shotgun);
            m_playerController.SelectWeapon(mDataController.getCurrentWeapon());
            m_playerController.setFiring(true);
        }

        if (weapon.gunType == GunType.Shotgun && !mDataController.checkIfCurrentHasAmmo())
        {
            _didLoseAmmo = true;
            mDataController.setCurrentWeapon(GunType.Knife);
            m_playerController.SelectWeapon(mDataController.getCurrentWeapon());
            m_playerController.setFiring(true);
        }


        if (_didLoseAmmo)
        {
            _didLoseAmmo = false;
            weapon = mDataController.getCurrentWeapon();
            changeWeaponSFX(weapon.gunType);
            m_playerController.SelectWeapon(mDataController.getCurrentWeapon());
            m_gameRunningHudController.setAmmoSprite(weapon.gunType);
        }
        m_gameRunningHudController.setAmmoLabel(weapon.ammoMax.ToString());
    }

    /// <summary>
    /// Picks the fire sound used by onSuccessFire, and plays the pickup sound on every call. For
    /// the Knife it also writes an infinity label.
    /// </summary>
    private void changeWeaponSFX(GunType type)
    {
        switch (type)
        {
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
                m_gameRunningHudController.setAmmoLabel(float.PositiveInfinity.ToString());
                break;
        }
        playSFX(SFXType.SFX_Gun_Pickup);
    }

    /// <summary>
    /// Handler for onFireSignal. With ammo it plays the fire animation and the gun sound; without
    /// ammo it stops firing. Non-knife weapons lose one ammoMax per shot, and updateCurrentWeapon
    /// then falls back if the data controller reports the weapon empty.
    /// </summary>
    private void onSuccessFire(HitEffectType hEffect)
    {
        if (mDataController.getPlayerInfoData().canStart)
        {
            if (mDataController.checkIfCurrentHasAmmo())
            {
                m_playerController.fireWeaponAnimation();
                playSFX(_currGunSFX);
            }
            else
            {
                m_playerController.FireWeapon(false);
            }

            if (mDataController.getCurrentWeapon().gunType != GunType.Knife && mDataController.checkIfCurrentHasAmmo())
            {
                mDataController.getCurrentWeapon().ammoMax--;
            }
            updateCurrentWeapon();
        }
    }


    private void setFiringCheck(bool isOverheat)
    {
        if (!_deathPlayed && mDataController.getPlayerInfoData().canStart)
        {
            if (!mDataController.checkIfCurrentHasAmmo())
            {
                m_playerController.setFiring(false);
            }
            else
            {
                m_playerController.setFiring(true);
            }
        }
    }

    private void ComputeAmmoBullet(int ammoLeft, int ammoMax, int ammoMaxRound)
    {
        ammoLeft--;

        if (ammoLeft <= 0)
        {
            if (ammoMax > ammoMaxRound)
            {
                ammoLeft = ammoMaxRound;
                ammoMax -= ammoMaxRound;
            }
            else
            {
                ammoLeft = ammoMax;
                ammoMax = 0;
                Debug.Log("AMMO MAX " + ammoMax);
            }
        }

        if (ammoMax <= 0 && ammoLeft <= 0)
        {
            ammoMax = 0;
            ammoLeft = 0;
            _canShoot = false;
        }
        else
        {
            _canShoot = true;
        }

        mDataController.reduceCurrentAmmo(ammoMax);
        mDataController.setCurrentAmmoLeft(ammoLeft);


    }

    /// <summary>
    /// Handler for hitSignal. The first collision after the run starts ends it as Collision. The
    /// impact sound depends on the level, and any level other than Cemetery or Desert uses the tree
    /// sound.
    /// </summary>
    private void onPlayerHit(ObstacleType type)
    {
        if (!_deathPlayed && mDataController.getPlayerInfoData().canStart)
        {
            m_playerController.pColliderEnable(false);
            _deathPlayed = true;
            ShowGameOverAnimation(CameraAnimType.RedStumbled);
            mDataController.setGameOverType(GameOverType.Collision);

            if (m_terrainController.getLevel() == LevelType.Cemetery)
            {
                playSFX(SFXType.SFX_Tombstone_Impact);
            }
            else if (m_terrainController.getLevel() == LevelType.Desert)
            {
                playSFX(SFXType.SFX_Cactus_Impact);
            }
            else if (m_terrainController.getLevel() == LevelType.Forest)
            {
                playSFX(SFXType.SFX_Tree_Impact);
            }
            else
            {
                playSFX(SFXType.SFX_Tree_Impact);
            }
        }
    }

    /// <summary>
    /// Fifteen subscriptions, each matched by a removal in RemoveSignals. Any new signal added here
    /// must also be removed there, or its handler stays attached after a pause or end.
    /// </summary>
    private void AddSignals()
    {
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

    private void RemoveSignals()
    {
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

    /// <summary>
    /// Handler for qteObstacleSignal. It is ignored while the HUD's QTE animation is still playing.
    /// Otherwise it halves the time scale, turns off collisions and the booster button, and slows
    /// both characters by the same amount.
    /// </summary>
    private void onQTETriggered(int index)
    {


        if (!m_gameRunningHudController.qte_isAnimating)
        {
            m_terrainController.setCurrentQTEObstacle(index);
            Time.timeScale = 0.5f;
            enableCollisions(false);
            m_gameRunningHudController.setBoosterGOActive(false);
            m_gameRunningHudController.setEnemyIndicatorActivity(false);
            m_gameRunningHudController.setQTEOn(true);
            m_enemyController.IncreaseSpeed(-decreased_qte_speed);
            m_playerController.IncreaseSpeed(-decreased_qte_speed);
            Debug.Log("PLAYER SPEED: " + m_playerController.getSpeed() + " ENEMY SPEED: " + m_enemyController.GetSpeed());
        }
    }

    /// <summary>
    /// Gives back the QTE speed cut. A win restores the time scale 0.5 s later; every other result
    /// restores it at once. TimeUp and Lose hit the player, and a win gives invincibility and rolls
    /// a reward.
    /// </summary>
    private void onQTEDone(QTEStatusType status)
    {
        m_gameRunningHudController.setBoosterGOActive(true);
        m_playerController.setFiring(true);

        m_enemyController.IncreaseSpeed(decreased_qte_speed);
        m_playerController.IncreaseSpeed(decreased_qte_speed);
        Debug.Log("PLAYER SPEED: " + m_playerController.getSpeed() + " ENEMY SPEED: " + m_enemyController.GetSpeed());
        disableQTE(status == QTEStatusType.Win);

        switch (status)
        {
            case QTEStatusType.TimeUp:
                m_playerController.setHit();
                break;
            case QTEStatusType.Lose:
                static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_Impact), false);
                m_playerController.setHit();
                break;
            case QTEStatusType.Win:
                static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_WoodenBox), false);
                m_playerController.setQTEAnimation();
                m_playerController.setInvincibility();
                m_gameRunningHudController.setBloodPointsLabel(mDataController.getPlayerInfoData().bloodDropBonus.ToString());
                getRandomQTEReward();
                break;
        }
    }

    /// <summary>
    /// Range(0, 100) returns an int from 0 to 99. Below 10 is Bloodpoints (10%), 10 to 24 is
    /// Bullets (15%), 25 to 34 is Booster (10%), and the other 65% is None. Example: 30 gives
    /// Booster. None passes a null sprite name.
    /// </summary>
    private void getRandomQTEReward()
    {
        int randomnum = UnityEngine.Random.Range(0, 100);
        if(randomnum < 10)
        {
            _qteBonusType = QTEBonuseType.Bloodpoints;
        }
        else if(randomnum < 25)
        {
            _qteBonusType = QTEBonuseType.Bullets;
        }
        else if(randomnum < 35)
        {
            _qteBonusType = QTEBonuseType.Booster;
        }
        else{
            _qteBonusType = QTEBonuseType.None;
        }

        m_terrainController.setQTEAnimation(_qteBonusType != QTEBonuseType.None ? _preQTESpriteName + _qteBonusType.ToString() : null);
    }

    /// <summary>
    /// Public because disableQTE calls it by its name string through DoReflection. Renaming it
    /// breaks the delayed time-scale restore.
    /// </summary>
    public void ResumeTimeScale()
    {
        Time.timeScale = 1;
    }

    private void disableQTE(bool delayed = false)
    {
        if (delayed)
        {
            static_coroutine.getInstance.DoReflection(this, "ResumeTimeScale", null, 0.5f);
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Firing, the obstacle collider and the QTE-obstacle collider are always switched together.
    /// </summary>
    private void enableCollisions(bool val)
    {
        m_playerController.setFiring(val);
        m_playerController.obstacleColliderEnable(val);
        m_playerController.qteObstacleColliderEnable(val);
    }

    /// <summary>
    /// Handler for enemyDeathSignal. It adds 100 blood points and shows the bonus plus 100 on the
    /// HUD, then ends the run as WolfKilled and advances the stage.
    /// </summary>
    private void onEnemyDead()
    {
        mDataController.addBloodPoints(100);
        m_gameRunningHudController.setBloodPointsLabel((mDataController.getPlayerInfoData().bloodDropBonus + 100).ToString());

        ShowGameOverAnimation(CameraAnimType.WolfKilled);
        mDataController.setGameOverType(GameOverType.WolfKilled);

        mDataController.addStage();

    }

    /// <summary>
    /// Handler for gameOverTimeElapsed. It ends the run with the same RedStopped animation as the
    /// distance gap, but records TimeOver.
    /// </summary>
    private void onTimeCounterElapsed()
    {
        ShowGameOverAnimation(CameraAnimType.RedStopped);
        mDataController.setGameOverType(GameOverType.TimeOver);
    }

    private void UsePowerupSuccess()
    {
        Debug.Log("UsePowerupSuccess");
        _onBooster = true;
        s_follow.isShake = true;
    }

    /// <summary>
    /// Only a Speedup ending clears the booster state, the shake and the boost. Other powerup types
    /// are ignored here.
    /// </summary>
    private void PowerupEnded(PowerupType poweruptype)
    {
        Debug.Log("PowerupEnded");
        if (poweruptype == PowerupType.Speedup)
        {
            _onBooster = false;
            _boostOnDistanceLimit = false;
            s_follow.isShake = false;
            m_playerController.cancelBoost();
        }
    }

    private void setHit()
    {
        m_playerController.setHit();
    }

    /// <summary>
    /// Adds the frame time to both counters only while _checkTime is set.
    /// </summary>
    private void StartTime()
    {
        if (_checkTime)
        {
            _timeAcquired += Time.deltaTime;
            _nextLevelTimer += Time.deltaTime;
        }
    }

    private void ResetData()
    {
        _checkTime = false;
        _timeAcquired = 0;
        _nextLevelTimer = 0;
    }

    private bool increaseCharactersSpeed()
    {
        m_enemyController.IncreaseSpeed();
        return m_playerController.IncreaseSpeed();
    }

    private bool increaseCharactersSpeed(float speed)
    {
        m_enemyController.IncreaseSpeed(speed);
        return m_playerController.IncreaseSpeed(speed);
    }

    /// <summary>
    /// Handler for bloodDropSignal. It adds the bonus in the data controller and shows the new
    /// total.
    /// </summary>
    private void onBloodDropAcquired()
    {
        mDataController.addBloodDropBonus();
        m_gameRunningHudController.setBloodPointsLabel(mDataController.getPlayerInfoData().bloodDropBonus.ToString());
    }

    /// <summary>
    /// Handler for hitAmmo. It applies the reward stored at the QTE win, plays the Ammo component's
    /// particle at the pickup's position, and hides the pickup. updateCurrentWeapon then refreshes
    /// the HUD in case bullets were added.
    /// </summary>
    private void AddBonus(GameObject go)
    {
        m_gameRunningHudController.startQTEBonusAnimation(true, _qteBonusType, _preQTESpriteName + _qteBonusType.ToString());
        AddBonusAnimationFinished();
        Ammo ammo = go.GetComponent<Ammo>();
        ammo.particle.transform.position = go.transform.position;
        ParticleSystem particleSystem;
        particleSystem = ammo.particle.gameObject.GetComponent<ParticleSystem>();
        particleSystem.Play();
        go.SetActive(false);
        updateCurrentWeapon();
    }

    /// <summary>
    /// Applies _qteBonusType. None matches no case and adds nothing. Bloodpoints adds 10 to the
    /// bonus.
    /// </summary>
    public void AddBonusAnimationFinished()
    {
        switch (_qteBonusType)
        {
            case QTEBonuseType.Bullets:
                playSFX(SFXType.SFX_BULLET_get);
                WeaponSizeType sizeType = mDataController.addRandomAmmo(20, 20, 8);
                m_gameRunningHudController.setAmmoLabel(mDataController.getCurrentWeapon().ammoMax.ToString());
                break;
            case QTEBonuseType.Booster:
                playSFX(SFXType.SFX_BOOSTER_get);
                mDataController.addBoosterCount(1);
                m_gameRunningHudController.setBoosterCount(mDataController.getPlayerAccountData().boosterCount);
                break;
            case QTEBonuseType.Bloodpoints:
                playSFX(SFXType.SFX_BP_get);
                mDataController.getPlayerInfoData().bloodDropBonus += 10;
                m_gameRunningHudController.setBloodPointsLabel(mDataController.getPlayerInfoData().bloodDropBonus.ToString());
                break;
        }
    }

    private void AddAmmoMaxToEquippedWeapon(PlayerWeaponDC weapon, Ammo ammo)
    {
        weapon.ammoMax += ammo.numberOfAmmo;
        mDataController.reduceCurrentAmmo(weapon.ammoMax);
    }
    ///////////////////////AUDIO portion////////////////////////////

    private void playSFX(SFXType type)
    {
        // Plays the clip through the shared audio manager rather than the AudioController fetched
        // for this state.
        static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(type), false);
    }

    private void PlayGameRunningBGM()
    {
        m_terrainController.playBGM();
    }

    private void PauseGameRunningBGM()
    {
        Debug.Log("PAUSE BGM ----------------------" + _isGameOver);
        // Passes _isGameOver, so a pause during play and a pause after the ending reach the
        // terrain with different flags.
        m_terrainController.pauseBGM(_isGameOver);
    }
    private void StopGameRunningBGM()
    {
        // Always passes true, the same value PauseGameRunningBGM passes after game over.
        m_terrainController.pauseBGM(true);
    }

    private void removeAudio()
    {
        m_audioController.stopBGM();
        m_audioController.stopSFX();
        m_audioController.stopEFX();
    }
#endregion

}
