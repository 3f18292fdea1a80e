/*
 * Drives a player character spawned from a resources prefab: forward running, jumping under scaled
 * gravity, steering by turning about y, and the animations that go with these. Initialize must run
 * first, since it spawns the model, finds the head-look and animation rig parts, and creates the
 * two Invincibility helpers that later calls use. Each frame the owner calls DoUpdate, which moves
 * the character, applies steering when enabled, picks a run, fire or jump-down animation, ticks
 * the animation and invincibility helpers, and counts the timer that lets forward motion resume.
 * Public hit, death, firing and collider setters change the flags that DoUpdate reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControlView
{
	//Constants
	const string PREFAB_NAME = "Prefabs/Characters/Red";
	const string RED_NAME = "red";
	const string RED_MESH = "Object020";
    /// <summary>
    /// Sideways bounds used by ClampPosition: an x outside -125 to 125 is pulled back to the nearer
    /// bound.
    /// </summary>
    const float MAX_LEFT_LIMIT = -125.0f;
    const float MAX_RIGHT_LIMIT = 125.0f;
	
	//Instance vars
	private GameObject _characterPrefab;
	private GameObject _characterModel;
	private GameObject _characterHitGameObject;
	private GameObject _characterMesh;
	private Transform _characterTransform;
	private GameObject _character;
	private AnimationController _ac;
	private PlayerAnimationController _pac;

    private Vector3 _moveDirection = Vector3.zero;
    /// <summary>
    /// Set by fireWeapon for BigGuns and by resumeAnimation. On the ground, updateAnimation clears
    /// it unless rapid fire is on, so the fire animation keeps replacing the run only while
    /// RapidFire is true.
    /// </summary>
    public bool _hasFired = false;
    /// <summary>
    /// Last value passed to Maneuver; on iPhone and Android it becomes the turn amount in
    /// updateAxisControls.
    /// </summary>
    private float _accelerationX;
    /// <summary>
    /// Seconds since the last StopMovement, counted by HitObstacleJumpable while the dead flag is
    /// false; past 0.3 it re-enables forward motion.
    /// </summary>
    private float timer;

    public bool IsShield {
        get { return _isShield; } set { _isShield = value; }
    }

    public bool RapidFire {
        get { return _rapidFire; } set { _rapidFire = value; }
    }
	
	public float RunSpeed {
		get { return _runSpeed; }
		set { _runSpeed = value; }
	}
	public float JumpSpeed {
		get { return _jumpSpeed; }
		set { _jumpSpeed = value; }
	}
	public float LateralSpeed {
		get { return _lateralSpeed; }
		set { _lateralSpeed = value; }	
	}
	public float GyroThreshold
	{
		get { return _gyroThreshold; }
		set { _gyroThreshold = value; }			
	}
	public float Gravity
	{
		get { return _gravity; }
		set { _gravity = value; }	
	}
	
	
    /// <summary>
    /// Must run before DoUpdate. The target drives head look and the x distance used for fire
    /// animations. CreateCharacter must come before initCharacterEffects, which searches the
    /// spawned model. The slow-down speed is copied from RunSpeed as it is at this call.
    /// </summary>
    public void Initialize(GameObject target)
    {
        _target = target;
		_target_transform = _target.transform;
		CreateCharacter();
        initCharacterEffects();
		_slowDownSpeed = _runSpeed;
    }

    /// <summary>
    /// The object passed to the weapon Invincibility in setHitEffect.
    /// </summary>
    public void setWeaponHolder(GameObject weaponHolder) {
        _weaponHolder = weaponHolder;
    }

    private void initCharacterEffects() {
        createAnimationController();
        _invChar = new Invincibility();
        _invWeapon = new Invincibility();
    }
	
	/// <summary>
	/// Finds the model child named RED_NAME for head look and animation, then sorts named skeleton
	/// bones into the player animation controller's non-recursive mix (spine, pelvis) and recursive
	/// mix (upper spine and extra bones).
	/// </summary>
	private void createAnimationController()
	{
        _headLookPos = new Vector3(-0.8f, 0, 0);
        _headUpPos = new Vector3(0, 1, 0);
        _headControllerView = _characterModel.transform.FindChild(RED_NAME).GetComponent<HeadLookController>();
        _headControllerView.headLookVector = _headLookPos;
        _headControllerView.headUpVector = _headUpPos;

        _ac = new AnimationController();
		
		Transform[] tempArray = _characterModel.GetComponentsInChildren<Transform>();
		
		// Takes the first transform named RED_NAME; later ones with the same name are ignored.
		// updateAnimation does nothing while _ac.gameObject is null.
		for(int i=0, cnt = tempArray.Length;i<cnt;i++)
		{
			if(tempArray[i].gameObject.name==RED_NAME)
			{
				_ac.gameObject = tempArray[i].gameObject;
				break;
			}
		}
        _pac = new PlayerAnimationController();
        // Second search of the same hierarchy; every matching transform is added, so a repeated
        // bone name adds each copy.
        Transform[] temp2Array = _characterModel.GetComponentsInChildren<Transform>();

        for (int i = 0, cnt = temp2Array.Length; i < cnt; i++) {
            if (temp2Array[i].gameObject.name == "Bip001 Spine") {
                _pac.nonRecursiveMix.Add(temp2Array[i].gameObject.transform);
            } else if (temp2Array[i].gameObject.name == "Bip001 Pelvis") {
                _pac.nonRecursiveMix.Add(temp2Array[i].gameObject.transform);
            } else if (temp2Array[i].gameObject.name == "Bip001 Spine1") {
                _pac.recursiveMix.Add(temp2Array[i].gameObject.transform);
            } else if (temp2Array[i].gameObject.name == "Bip001 Xtra02") {
                _pac.recursiveMix.Add(temp2Array[i].gameObject.transform);
            } else if (temp2Array[i].gameObject.name == "Bip001 Xtra03") {
                _pac.recursiveMix.Add(temp2Array[i].gameObject.transform);
            } else if (temp2Array[i].gameObject.name == "Bip001 Xtra04") {
                _pac.recursiveMix.Add(temp2Array[i].gameObject.transform);
            } else if (temp2Array[i].gameObject.name == "Bip001 Xtra04Opp") {
                _pac.recursiveMix.Add(temp2Array[i].gameObject.transform);
            }
        }
        // init runs after both mix lists are filled, so it sees the complete lists.
        _pac.init(_ac);
	}

    /// <summary>
    /// Runs each frame after movement, so it sees this frame's grounded state. The head aims at the
    /// target's current position. On the ground it stops the jump-down clip once per landing
    /// (tracked by _jumpStopped, cleared by Jump), then plays running, or the size-based fire
    /// animation for a pending shot, unless dead or paused. In the air it plays jump-down only
    /// while falling, that is with y speed below zero.
    /// </summary>
    private void updateAnimation() {
        Vector3 _targetTransform = _target_transform.position;
        _headControllerView.target = _targetTransform;
        if (_ac.gameObject != null) {
            if (isGrounded()) {
                if (!_jumpStopped) {
                    _jumpStopped = true;
                    _ac.anim.Stop(_pac.jumpDownRef);
                }

                if (!_rapidFire && _hasFired) {
                    _hasFired = false;
                }

                if (!_pac.playedDeadAnimation && !_pac.isPaused ) {
                    if (!_hasFired) {
                        _pac.run();
                    } else {
                        float playerEnemyDistanceX = getPlayerEnemyDistanceX();
                        _pac.fireBasedOnSize(_weaponSize, playerEnemyDistanceX);
                    }
                }
            }
            else {
                if (_moveDirection.y < 0 && !_pac.playedDeadAnimation) {
                    _pac.jumpdown();
                }
            }
        }
    }

    /// <summary>
    /// Ignored while a shot is pending. Non-big weapons play their fire animation at once with the
    /// current x distance; BigGuns only mark the shot, and updateAnimation plays it on a grounded
    /// frame using the size kept in _weaponSize.
    /// </summary>
    public void fireWeapon(WeaponSizeType size) {
        if (!_hasFired) {
            _weaponSize = size;
            if (size != WeaponSizeType.BigGuns) {
                _hasFired = false;
                float playerEnemyDistanceX = getPlayerEnemyDistanceX();
                _pac.fireBasedOnSize(size, playerEnemyDistanceX);
            } else {
                _hasFired = true;
            }
        }
    }

    /// <summary>
    /// Signed x offset from player to target: target at 3 and player at -1 gives 4; a negative
    /// result means the target is on the other side.
    /// </summary>
    float getPlayerEnemyDistanceX() {
        float objX = _target_transform.position.x;
        float playerX = _characterTransform.position.x;
        float result = objX - playerX;
        return result;
    }

    /// <summary>
    /// Spawns at (0, -1, 0); the first isGrounded call then lifts y to 0. The mesh and the hit
    /// object are the same child, looked up twice.
    /// </summary>
    void CreateCharacter()
    {
        _characterPrefab = Resources.Load(PREFAB_NAME) as GameObject;
        _characterModel = (GameObject)GameObject.Instantiate(_characterPrefab);
        _characterTransform = _characterModel.transform;
        _characterTransform.position = new Vector3(0, -1, 0);
		_characterMesh = _characterTransform.FindChild(RED_NAME).FindChild(RED_MESH).gameObject;
        _characterHitGameObject = _characterTransform.FindChild(RED_NAME).FindChild(RED_MESH).gameObject;
		_playerCollider = _characterModel.GetComponent<PlayerCollider>();
    }
	
	public GameObject GetPlayer()
	{
		return _characterModel;
	}
	
	/// <summary>
	/// World z coordinate; the spawn point has z 0, so this is the distance along z from spawn.
	/// </summary>
	public float GetPlayerDistanceTravelled()
	{
		return _characterTransform.position.z;
	}
	
	/// <summary>
	/// Only from the ground, with the dead flag false and the animation controller allowing
	/// movement. The upward speed set here is reduced each airborne frame by updateMovement.
	/// </summary>
	public void Jump()
	{
		if (isGrounded() && !_pac.playedDeadAnimation && _pac.canMove)
		{
			_moveDirection.y = _jumpSpeed;
            _jumpStopped = false;
            _pac.jumpup();
		}
	}
	
	public void Maneuver(float accelerationX)
	{
		_accelerationX = accelerationX;
	}

	/// <summary>
	/// Only Jumpable obstacles react; other types match no case and do nothing.
	/// </summary>
	public void HitObstacle(ObstacleType o, WeaponSizeType size)
	{
        switch (o) {
            case ObstacleType.Jumpable:
                Debug.Log("Tripped Animation");
                _pac.hit(size);
                break;
		}
	}
	
	/// <summary>
	/// Gravity applies only while airborne: y speed changes by Physics.gravity.y times the Gravity
	/// multiplier per second. Forward z speed is the decaying slow-down speed during a DeathStopped
	/// slow-down, otherwise RunSpeed, or zero while _canMove is false.
	/// </summary>
	void updateMovement()
	{
        if (!isGrounded())
        {
            _moveDirection.y += Physics.gravity.y * _gravity * Time.deltaTime;
        }

        if (_isSlowDown) {
            // Decays by 5% per frame, so starting from 10 it falls to about 0.1 after roughly 90
            // frames, then snaps to zero.
            if (_slowDownSpeed > 0.1f) {
                _slowDownSpeed *= 0.95f;
                Debug.Log(_slowDownSpeed);
            } else {
                _slowDownSpeed = 0f;
            }
            _moveDirection.z = _slowDownSpeed;    

        } else {
            if (_canMove) {                    
                _moveDirection.z = _runSpeed;
            } else {
                _moveDirection.z = 0;
            }
        }
        // Translate defaults to local space, so the y rotation from steering turns forward motion
        // partly sideways. The step is scaled by deltaTime and timeScale.
        _characterTransform.Translate(_moveDirection * Time.deltaTime*Time.timeScale);
		// Landing clears vertical speed so gravity does not build up while on the ground.
		if(isGrounded())
		{
			_moveDirection.y = 0.0f;
		}
	}
	
	/// <summary>
	/// Ground is the plane y = 0. It also lifts any position below 0 back to 0, so y = -0.4 after a
	/// fall becomes 0 and reports grounded.
	/// </summary>
	public bool isGrounded()
	{
		if (_characterTransform.position.y < 0)
		{
			Vector3 pos = _characterTransform.position;
			pos.y = 0;
            _characterTransform.position = pos;
		}
	    return _characterTransform.position.y <= 0.0f;
	}
	
	void ClampPosition()
	{
        Vector3 pos = _characterTransform.position;
        if (pos.x < MAX_LEFT_LIMIT || pos.x > MAX_RIGHT_LIMIT)
        {
            pos.x = Mathf.Clamp(pos.x, MAX_LEFT_LIMIT, MAX_RIGHT_LIMIT);
		    _characterTransform.position = pos;
		}
	}
	
	
    /// <summary>
    /// Order matters: movement first, so the animation step sees this frame's grounded state and y
    /// speed; HitObstacleJumpable runs last and advances the timer that re-enables motion.
    /// </summary>
    public void DoUpdate()
    {
        updateMovement();
        if (_enableMovement) {
            updateAxisControls();
        }
		updateAnimation();
		_pac.update();
		if (_invChar!=null) {
			_invChar.update();
		}
		
		if (_invWeapon!=null) {
			_invWeapon.update();
		}
        HitObstacleJumpable();
    }
    /// <summary>
    /// Steers by turning about y, not by moving sideways. On iPhone and Android the turn is the
    /// negated Maneuver value scaled by 1.5 times the strafe speed; elsewhere it comes from the
    /// Horizontal input axis. Skipped when the dead flag is set.
    /// </summary>
    private void updateAxisControls() {
        if (!_pac.playedDeadAnimation) {
            _moveX = _accelerationX * Time.deltaTime * _strafeSpeed * 1.5f;
            Vector3 tempTransform = _characterTransform.eulerAngles;
            float yTransform = 0;
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                        Application.platform == RuntimePlatform.Android) {
                yTransform = -_moveX;
            } else {
                yTransform = Input.GetAxis("Horizontal") * Time.deltaTime * _strafeSpeed;
            }

            // Heading is wrapped into 0 to 360 before checking: 10 plus a turn of -20 gives -10,
            // then 350, within 45 degrees of 0, so the turn applies; 40 plus 10 gives 50 and is
            // refused.
            float temp = tempTransform.y + yTransform;

            if (temp > 360.0f) {
                temp = temp % 360f;
            }

            if (temp < 0f) {
                temp = 360f + temp;
            }

            if ((temp >= 0f && temp <= 45f) || (temp >= 315f && temp <= 360f)) {
                _characterTransform.Rotate(0, yTransform, 0);
            }
        }
    }

	public void DrawGUI()
	{
	}

	/// <summary>
	/// When run as a coroutine, re-enables forward motion after 0.35 seconds.
	/// </summary>
	IEnumerator HitObstacleRoutine()
	{
		yield return new WaitForSeconds(0.35f);
        _canMove = true;
	}

    /// <summary>
    /// Only stopcamera true halts forward motion; both cases restart the timer, so
    /// HitObstacleJumpable re-enables motion about 0.3 seconds later while the dead flag is false.
    /// </summary>
    public void StopMovement(bool stopcamera)
	{
        if (stopcamera)
        {
            _canMove = false;
        }
        else
        {

        }
		timer = 0.0f;
	}
	
	public void HitObstacleJumpable()
	{
        if (!_pac.playedDeadAnimation) {
            timer += Time.deltaTime;
            if (timer > 0.3f) {
                _canMove = true;
            }
        }
	}

    public void stopAnimation() {
        _pac.stopAnimation();
    }
    /// <summary>
    /// Marks a pending shot so updateAnimation can play the fire animation on the ground, and
    /// restarts the run animation at once.
    /// </summary>
    public void resumeAnimation() {
        _hasFired = true;
         _pac.resumeAnimation();
        _pac.run();
    }

    /// <summary>
    /// Ignored when dead. Restarts the movement timer without stopping motion, starts both
    /// invincibility effects, plays the hit animation and resets the collider's hasDispatched flag.
    /// </summary>
    public void setHit(WeaponSizeType size) {
        if (!_pac.playedDeadAnimation) {
            StopMovement(false);
            setHitEffect(size);
            _pac.hit(size);
            _playerCollider.hasDispatched = false;
        }
    }

    public void setQTEAnimation() {
	    _pac.fireBasedOnSize(WeaponSizeType.SmallWeapon, 0f);
    }
    
    /// <summary>
    /// Both the body mesh and the weapon holder get an Invincibility run with a 0.5 delay and the
    /// same numeric arguments; the weapon one also passes "muzzle". Each calls onInvicibilityDone
    /// when it finishes.
    /// </summary>
    public void setHitEffect(WeaponSizeType size)
    {
        GameObject visualObj = _characterHitGameObject;
        
        _invChar.delay = 0.5f;
        _invWeapon.delay = 0.5f;
       
            _invChar.setInvincibility(visualObj, 1.6f, 0.1f, onInvicibilityDone, string.Empty);
        _invWeapon.setInvincibility(_weaponHolder, 1.6f, 0.1f, onInvicibilityDone, "muzzle");
    }

    /// <summary>
    /// Both helpers call this, so it can run twice per hit; setting the flags true twice has the
    /// same effect. With a shield active the flags keep their current state.
    /// </summary>
    void onInvicibilityDone() {
        if (!_isShield) {
            _playerCollider.enableObstacle = true;
            _playerCollider.enableQTEObstacle = true;
        }
    }
	
	public void pColliderEnable(bool enable)
	{
		_playerCollider.isEnabled = enable;
	}
	
	public void obstacleColliderEnable(bool enable)
	{
		_playerCollider.enableObstacle = enable;
	}
	
	public void ammoHitColliderEnable(bool enable)
	{
		_playerCollider.enableAmmoHit = enable;
	}
	
	public void qteObstacleColliderEnable(bool enable)
	{
		_playerCollider.enableQTEObstacle = enable;
	}

    public void enableAxisMovement(bool enable) {
        _enableMovement = enable;
    }


    /// <summary>
    /// DeathStopped lets the character coast: the slow-down restarts from RunSpeed and decays in
    /// updateMovement. Other death types stop forward motion at once. Head look is switched off,
    /// the clip holds its last frame, and the mesh renderer is forced on.
    /// </summary>
    public void setDeathAnimation(DeathType deathType) {
        _headControllerView.effect = 0f;
        if (deathType == DeathType.DeathStopped) {
            _slowDownSpeed = _runSpeed;
            _isSlowDown = true;
        } else {
            StopMovement(true);      
        }
        _pac.death(deathType);
        _ac.setWrapMode(WrapMode.ClampForever);
        deactivateHeadLookControl();
        _characterMesh.renderer.enabled = true;
    }

    /// <summary>
    /// true allows movement, clears the dead flag and resumes animation; false sets the dead flag
    /// and blocks forward motion. Head look turned off at death is not turned back on here.
    /// </summary>
    public void setAlive(bool flag) {
        _canMove = flag;
        _pac.playedDeadAnimation = !flag;
        _pac.resumeAnimation();
    }

    void deactivateHeadLookControl() {
        _headControllerView.enabled = false;
    }

    public void changeWeapon() {
        _pac.changeWeapon();
    }

    public bool getDeathStatus() {
        return _pac.playedDeadAnimation;
    }

    /// <summary>
    /// Gates forward speed only; cleared by StopMovement(true) and set again by the timer, the
    /// coroutine or setAlive.
    /// </summary>
    private bool _canMove = true;
    private float _slowDownSpeed = 10.0f;
    private float _forwardSpeed = 350.0f;
    private float _strafeSpeed = 100.0f;
    private bool _enableMovement = true;

    bool _jumpStopped = false;
    bool _isShield;
	
	private float _moveX;
    bool _rapidFire;

	#region Movement
	private float _runSpeed;
	private float _jumpSpeed;
	private float _lateralSpeed;
	private float _gyroThreshold;
	private float _gravity;
	#endregion
    HeadLookController _headControllerView;
    Vector3 _headLookPos;
    Vector3 _headUpPos;
	
	//Animation
	private GameObject _target; 
	private Transform _target_transform;
	private GameObject _weaponHolder;
    private WeaponSizeType _weaponSize;
	
	private Invincibility _invChar ;
	private Invincibility _invWeapon ;
	private PlayerCollider _playerCollider;
	private bool _canDie;
	private bool _isSlowDown = false;
}
