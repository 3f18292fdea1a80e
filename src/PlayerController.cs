/*
 * Drives the player character by forwarding input and state changes to a PlayerMediator. The
 * PlayerCharacterDO held by a PlayerProxy carries the speed, boost and firing values that these
 * calls read and change. Initialize builds the proxy first, then the mediator and SmartCrosshair
 * from it, then the powerup animations, and it must run before UpdateState or any other forwarding
 * call. SelectWeapon must also run before any call that reads the current weapon. A boost runs on
 * a Timer made by setPowerupTimer: setBoost starts it, its elapse calls boostElapsed, and the
 * Speedup end signal switches the boost off through powerupDidFinishAnimating.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : BasicController {

	private PlayerMediator _playerMediator;
	private PlayerProxy _playerProxy;
	private bool _initialized = false;
	private Timer _speedupTimer;
	private PowerUpAnimations _powerUpAnimation;
	private PlayerWeaponDC _currentWeapon;
	private SmartCrosshair _smartCrosshair;

	public PlayerController () { }

	/// <summary>
	/// Repeat calls return at once, so the proxy, mediator and listener are set up only once.
	/// </summary>
	public void Initialize (GameObject enemy) {
		if(_initialized) { return; }

		base.Initialize();
		InitController(enemy);
		_initialized = true;
		initPowerUpAnimation();
	}

	/// <summary>
	/// Called every frame. _powerUpAnimation only exists after Initialize, so calling this any
	/// earlier throws.
	/// </summary>
	public override void UpdateState () {
		_playerMediator.UpdateState();
		updatePowerupTimer();
		_smartCrosshair.OnUpdate();
		_powerUpAnimation.Update();
	}

	public override void DrawGUI () {
		_playerMediator.DrawGUI();
	}

	/// <summary>
	/// The end listener is removed first, so later Speedup or Shield end signals are no longer
	/// handled by this controller once the mediator is gone.
	/// </summary>
	public override void Destroy () {
		PlayerSignals.powerupAnimationEndSignal.remove(powerupDidFinishAnimating);			
		_playerMediator.Destroy();
		base.Destroy();
	}

	private void InitController (GameObject enemy) {
		InitProxy();
		InitMediator(enemy);
	}

	private void InitProxy () {
		_playerProxy = new PlayerProxy();
		_playerProxy.Init();
	}

	private void InitMediator (GameObject enemy) {
		_playerMediator = new PlayerMediator();		
		_playerMediator.Initialize(_playerProxy.PlayerCharacterDO, enemy);
		
		_smartCrosshair = new SmartCrosshair();
		_smartCrosshair.Initialize(_playerMediator.GetPlayer());
	}
    
    public float getDistanceLimit(){
    	return _playerProxy.PlayerCharacterDO.distanceLimit;
    }

    /// <summary>
    /// Stops the powerup animation and drops the end listener, so a boost that ends after game over
    /// no longer reaches the mediator.
    /// </summary>
    public void setGameOverAnimationCleanUp(){
    	_powerUpAnimation.setInactive();
        PlayerSignals.powerupAnimationEndSignal.remove(powerupDidFinishAnimating);
        _playerMediator.disableMuzzleFX();
    }
    
    
    public void Jump () {
    	_playerMediator.Jump();
    }

    /// <summary>
    /// Needs SelectWeapon to have run first. With no current weapon, this call and the other calls
    /// that read the weapon throw.
    /// </summary>
    public void FireWeapon (bool pressed) {    	
    	_playerMediator.FireWeapon(pressed, _currentWeapon.gunType);
    }

    public void Maneuver (float a) {
    	_playerMediator.Maneuver(a);
    }

    public void HitObstacle (ObstacleType o) {

    	WeaponSizeType wst = _currentWeapon.weaponSizeType;
    	_playerMediator.HitObstacle(o, wst);

    }

    /// <summary>
    /// Keeps the controller's weapon and the weapon in PlayerCharacterDO the same.
    /// </summary>
    public void SelectWeapon (PlayerWeaponDC w) {
    	_currentWeapon = w;
    	_playerProxy.PlayerCharacterDO.currentWeapon = w;

    	_playerMediator.SelectWeapon(w);
    }

    public GameObject GetPlayer () {
    	return _playerMediator.GetPlayer();
    }

    /// <summary>
    /// The listener is removed first, so powerup end signals sent while the game is paused are not
    /// handled here.
    /// </summary>
    public void pause () {

	    removeSignals ();
    	_playerMediator.pausePlayerAnim();
    	

    }

    /// <summary>
    /// The listener is added again before the dispatch below, so this controller receives it.
    /// Outside a pause, a Speedup timer that exists but has stopped sends a Speedup end, which
    /// clears both boost modes through powerupDidFinishAnimating.
    /// </summary>
    public void resume (bool fromPause = false) {
    	_playerMediator.resumePlayerAnim();
    	addSignals();

    	if(fromPause == true) {	return; }

    	if(PlayerSignals.powerupAnimationEndSignal != null && _speedupTimer != null && !_speedupTimer.isEnabled) {
			PlayerSignals.powerupAnimationEndSignal.dispatch(PowerupType.Speedup);
		}
    }

    private void addSignals () {
	    PlayerSignals.powerupAnimationEndSignal.add(powerupDidFinishAnimating);
    }

    private void removeSignals () {
	    PlayerSignals.powerupAnimationEndSignal.remove(powerupDidFinishAnimating);
    }

    public float GetPlayerDistanceTravelled (){
    	return _playerMediator.GetPlayerDistanceTravelled();
    }

    public int getBullet () {
    	return _playerMediator.getBullet();
    }

    public void setBulletObj (List<PlayerWeaponDC> w) {
    	
    }
    
    public void stopMovement (){
    	_playerMediator.stopMovement();
    }

    public void setHit () {
    	WeaponSizeType wst = _currentWeapon.weaponSizeType;
    	_playerMediator.setHit(wst);
    }

    public void setInvincibility () {
    	WeaponSizeType wst = _currentWeapon.weaponSizeType;
    	_playerMediator.setInvincibility(wst);
    }

    public void setQTEAnimation () {
    	_playerMediator.setQTEAnimation();
    }

    public void setDeath (DeathType deathType) {
    	_playerMediator.setDeath(deathType);
    }

    public void setAlive () {
    	_playerMediator.setAlive();
    }

    /// <summary>
    /// Unlike Destroy, this only tears down the mediator. The end listener stays subscribed and the
    /// base teardown is skipped.
    /// </summary>
    public void destroy () {
    	_playerMediator.Destroy();
    }

    public void fireWeaponAnimation () {
    	if(_playerProxy.PlayerCharacterDO.firingEnabled){
	    	WeaponSizeType wst = _currentWeapon.weaponSizeType;
	    	_playerMediator.fireWeaponAnimation(wst);
	    }
    }

    /// <summary>
    /// The mediator receives the value the proxy stored in firingEnabled, not val itself.
    /// </summary>
    public void setFiring (bool val){
    	_playerProxy.setFiring(val);
    	_playerMediator.setFiring(_playerProxy.PlayerCharacterDO.firingEnabled);
    }

    /// <summary>
    /// The cap is checked before the increase, so one step can overshoot maxSpeed and the next call
    /// clamps it. Example: if the proxy raises 690 to 710 with maxSpeed 700, this returns false at
    /// 710, and the next call sets 700 and returns true.
    /// </summary>
    public bool IncreaseSpeed () {	
		if(!IsMaxSpeed()) {
			_playerProxy.IncreaseSpeed();
			_playerMediator.updateSpeedIncrease();
		}
		else {
			Debug.Log("Max Speed Cap for Red already surpassed");
			_playerProxy.PlayerCharacterDO.runSpeed = _playerProxy.PlayerCharacterDO.maxSpeed;
			_playerMediator.updateSpeedIncrease();
			return true;
		}			
		return false;
				
	}

	/// <summary>
	/// Adds first, then clamps. For example, 650 plus 100 gives 750, which is at least 700, so
	/// runSpeed becomes 700 and the result is true.
	/// </summary>
	public bool IncreaseSpeed (float speed) {
		_playerProxy.IncreaseSpeed(speed);	
		if(IsMaxSpeed()) {
			_playerProxy.PlayerCharacterDO.runSpeed = _playerProxy.PlayerCharacterDO.maxSpeed;
			_playerMediator.updateSpeedIncrease();

			return true;
		}
		_playerMediator.updateSpeedIncrease();
		
		return false;
				
	}

	public bool IsMaxSpeed () {
		return _playerProxy.PlayerCharacterDO.runSpeed >= _playerProxy.PlayerCharacterDO.maxSpeed;
	}

	public float getSpeed () {
		return _playerProxy.PlayerCharacterDO.runSpeed;
	}

	public float getMaxSpeed () {
		return _playerProxy.PlayerCharacterDO.maxSpeed;
	}

	public void setSpeedToNormal () {
		_playerMediator.setSpeedToNormal();
	}


	private void initPowerUpAnimation () {
		_powerUpAnimation = new PowerUpAnimations();
		_powerUpAnimation.Init();
        PlayerSignals.powerupAnimationEndSignal.add(powerupDidFinishAnimating);
	}

	/// <summary>
	/// Replaces any earlier timer and leaves the new one stopped. setBoost needs this method to
	/// have run first.
	/// </summary>
	public void setPowerupTimer (float duration){		
		_speedupTimer = new Timer();		
		_speedupTimer.setTimer(duration);
		_speedupTimer.isEnabled = false;
	}

	private void updatePowerupTimer () {
		if(_speedupTimer != null){ 			
			_speedupTimer.update();			
		}
	}

    public void setBoost () {

    	// Each boost adds onBoostElapsed again, and boostElapsed removes it only while the timer
    	// is still enabled.
    	if(_playerProxy.PlayerCharacterDO.canBoost) {    		
			_speedupTimer.timeSignal.add(onBoostElapsed);
			_speedupTimer.resetTimer();
			_speedupTimer.isEnabled = true;
			
			_playerMediator.setBoost(true);
	        PlayerSignals.powerupSignal.dispatch();
	        _powerUpAnimation.animationStart(PowerupType.Speedup);
    	}
    }

    public void cancelBoost (){
    	_playerMediator.setBoost(false);
    }

    public void setBoostOnDistanceLimit (bool isBoost) {
    	_playerMediator.setBoostOnDistanceLimit(isBoost);
    }

    private void onBoostElapsed (object obj) {
		boostElapsed();
	}
	
	/// <summary>
	/// The enabled check makes the unsubscribe happen only once per boost, even if this is called
	/// again. The Speedup animation is ended only when canBoost is false.
	/// </summary>
	public void boostElapsed () {
		if(_speedupTimer != null && _speedupTimer.timeSignal != null && _speedupTimer.isEnabled) {
			_speedupTimer.timeSignal.remove(onBoostElapsed);
			_speedupTimer.isEnabled = false;
		}
		if(!_playerProxy.PlayerCharacterDO.canBoost) {
			_powerUpAnimation.animationFinished(PowerupType.Speedup);
		}

	}

	/// <summary>
	/// Speedup turns off both the normal boost and the distance-limit boost, and Shield turns off
	/// the shield. Other types are ignored.
	/// </summary>
	private void powerupDidFinishAnimating (PowerupType type) {
		if(type == PowerupType.Speedup) {
			 _playerMediator.setBoost(false);
			 setBoostOnDistanceLimit(false);
 		}else if (type == PowerupType.Shield){
 			 _playerMediator.setShield(false);
			 
		}
	}

	public bool canShoot () {
		return _playerMediator.canShoot();
	}

	public void setTarget (GameObject target, bool locked) {
		_smartCrosshair.setTarget(target, locked);
	}

	public void startCrosshair () {
		_smartCrosshair.startCrosshair();
	}

	public void pColliderEnable (bool enable) {
		_playerMediator.pColliderEnable(enable);
	}

	public void obstacleColliderEnable (bool enable) {
		_playerMediator.obstacleColliderEnable(enable);
	}

	public void ammoHitColliderEnable (bool enable) {
		_playerMediator.ammoHitColliderEnable(enable);
	}

	public void qteObstacleColliderEnable (bool enable) {
		_playerMediator.qteObstacleColliderEnable(enable);
	}

	public void enableAxisMovement (bool enable) {
		_playerMediator.enableAxisMovement(enable);
	}

	public void setCrosshairActive (bool enable){
		_smartCrosshair.setActive(enable);
	}
}
