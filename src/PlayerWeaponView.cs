/*
 * Runs the player's weapon each frame. update hides finished muzzle flashes, decides when jumping
 * is allowed again, and updates the hit rate. It fires when rapid fire is on, canFire is set, the
 * player is grounded and the fire-rate time has built up. fire plays the shot sound and launches
 * one bullet, or twelve for a shotgun. Each bullet comes from the BulletAssetHandler pool and gets
 * a ProjectileVC whose aim comes from a hit-or-miss roll. Call init, setCurrentWeapon,
 * setCurrentBullet and setBulletHolder before update or fire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable
public class PlayerWeaponView
{
	/// <summary>
	/// Must be set before update, since checkFiringCondition reads its rateOfFire every frame.
	/// </summary>
	private PlayerWeaponDC _currentWeapon;
	private GameObject _target;
	private GameObject _player;

	private float _xDist;
	private float _hitRate;

	private GameObject _bulletHolder;
	private Vector3 _bulletPos;

	private bool _canShoot = true;
	private bool _rapidFire;
	
	public bool canFire = true;

	private GameObject _muzzleFX;
	private Animation _muzzleFXAnim;

	private Timer _fireTimer;

	private BulletAssetHandler _bah;

	private float _minRange = -120.0f;
	private float _maxRange = 120.0f;

	/// <summary>
	/// Builds up toward _bulletDuration. It starts above that value, so the first shot after
	/// choosing a weapon or bullets is not delayed.
	/// </summary>
	private float _totalTime = 2.0f;
	private float _bulletDuration = 1.0f;

	private bool _hasSetAnim = true;
	private bool _canJump = true;

	private bool _rayCastEnabled = true;

	private List<Timer> _timerList = new List<Timer>();
	/// <summary>
	/// setTarget indexes this list by PlayerParts values cast to int, so the order of the adds in
	/// initPartList must match that enum.
	/// </summary>
	private List<GameObject> _partList = new List<GameObject>();
	
	public Signal<GunType> fireSignal = new Signal<GunType> ();
	
	/// <summary>
	/// Base accuracy for each gun; setBullet adds the weapon's own accuracy to it. A gun type
	/// missing from this table throws when fired.
	/// </summary>
	private Dictionary<GunType, float> GunOffsetAccuracy = new Dictionary<GunType, float>();

	public PlayerWeaponView() {}
	
	public bool CanShoot { get { return _canShoot; } }
	public bool HasSetAnim
	{
		get { return _hasSetAnim; }
		set { _hasSetAnim = value; }
	}
	public bool CanJump 
	{ 
		get { return _canJump; }
		set { _canJump = value; }
	}

	public void init(GameObject target, GameObject player)
	{
		_player = player;
		_target = target;
		_bah = new BulletAssetHandler();
		initPartList ();
		// Dictionary.Add throws on a duplicate key, so init can run only once per instance.
		GunOffsetAccuracy.Add(GunType.Knife, 0.15f);
		GunOffsetAccuracy.Add(GunType.Glock17, 0.15f);
		GunOffsetAccuracy.Add(GunType.M9, 0.10f);
		GunOffsetAccuracy.Add(GunType.M4A1, 0.30f);
		GunOffsetAccuracy.Add(GunType.TAR21, 0.25f);
		GunOffsetAccuracy.Add(GunType.StonerLMG, 0.18f);
		GunOffsetAccuracy.Add(GunType.Shotgun, 0.25f);
	}

	public void initPartList()
	{
		_partList.Add (GameObject.Find ("leftArmCollider"));
		_partList.Add (GameObject.Find ("rightArmCollider"));
		_partList.Add (GameObject.Find ("headCollider"));
		_partList.Add (GameObject.Find ("leftLegCollider"));
		_partList.Add (GameObject.Find ("rightLegCollider"));
		_partList.Add (GameObject.Find("lowerBodyCollider"));
		_partList.Add (GameObject.Find("upperBodyCollider"));
	}

	public void update()
	{
		updateMuzzleEffects();
		updateJumpCriteria();
		computeHitRate();
		checkFiringCondition();
	}

	private void updateTimers()
	{
	}

	private void updateJumpCriteria()
	{
		if (_muzzleFX != null &&
		    _muzzleFXAnim != null)
		{
			// isElapsed(-0.05f) becomes true 0.05 s before the flash clip ends. Only the shotgun,
			// M9 and Glock17 may jump that early; other guns wait until the clip stops.
			if (isElapsed(-0.05f) || !_muzzleFXAnim.isPlaying)
			{
				if (!_canJump)
				{
					if (_currentWeapon.gunType == GunType.Shotgun ||
					    _currentWeapon.gunType == GunType.M9 ||
					    _currentWeapon.gunType == GunType.Glock17)
					{
						_canJump = true;
					}
				}
			}
			if (!_muzzleFXAnim.isPlaying)
			{
				_canJump = true;
			}
		}
	}

	private void updateMuzzleEffects()
	{
		// Hides the flash only once per shot; enableMuzzleFire clears _hasSetAnim to arm this.
		if (_muzzleFX != null && 
		    _muzzleFXAnim != null &&
		    !_muzzleFXAnim.isPlaying) 
		{
			if (!_hasSetAnim)
			{
				_hasSetAnim = true;
				_muzzleFX.SetActive(false);
			}
		}
	}

	public void disableMuzzleFX()
	{
		if (_muzzleFX != null)
		{
			_hasSetAnim = true;
			_muzzleFX.SetActive(false);
			_muzzleFXAnim.Stop();		
		}
	}

	private float getPlayerEnemyDistanceX()
	{
		float target = _target.transform.position.x;
		float player = _player.transform.position.x;

		return target - player;
	}

	private void computeHitRate()
	{
		// The farther the target, the higher the rate. At an x distance of 30, _xDist is 90,
		// giving 90 − 0.375 × 210 = 11.25. A distance of 0 gives 0, and a distance of 120 gives
		// 45.
		_xDist = _maxRange - Mathf.Abs(getPlayerEnemyDistanceX());
		_hitRate = 90.0f - 90.0f/(_maxRange - _minRange)*(_xDist - _minRange);
	}

	private void checkFiringCondition()
	{
		// A higher rateOfFire fills the timer faster. Because fire resets it to 0, shots come
		// about 1/rateOfFire seconds apart, so rateOfFire 4 fires about every quarter second.
		_totalTime += Time.deltaTime * _currentWeapon.rateOfFire;
		// Cleared each frame, so CanShoot reports only whether this frame fired.
		_canShoot = false;


		if (_rapidFire &&
		    canFire &&
		    isGrounded()) 
		{
			if (_totalTime > _bulletDuration ) 
			{
				_canShoot = true;
			} 
			else 
			{
				_canShoot = false;
			}

			if (_canShoot) 
			{
				fire ();
			}
		}
	}
	
	private void setFireTimer()
	{
		Debug.Log ("Timer Set");
		_fireTimer.setTimer(0.8f);
		_fireTimer.isEnabled = true;
		_fireTimer.timeSignal.add(onAllowFire);

	}

	/// <summary>
	/// Unsubscribes first so one setFireTimer call leads to a single shot, then fires and allows
	/// firing again.
	/// </summary>
	private void onAllowFire(object obj)
	{
		_fireTimer.timeSignal.remove(onAllowFire);
		_fireTimer.isEnabled = false;
		_fireTimer.resetTimer ();
		fire ();
		canFire = true;
		Debug.Log (canFire);
	}

	public void setCurrentWeapon(PlayerWeaponDC weaponDC)
	{
		_currentWeapon = weaponDC;
		_totalTime = 2.0f;
	}

	public void setCurrentBullet(List<BulletVC> bulletList)
	{
		_bah.bulletList = bulletList;
		_totalTime = 2.0f;
	}

	public void resetTimer()
	{
		_totalTime = 0.0f;
	}

	private void playAmmoShot()
	{
		PlayerSignals.onPlaySound.dispatch (_currentWeapon);
	}

	public void fireWeapon(bool rapidFire)
	{
		_rapidFire = rapidFire;
	}

	/// <summary>
	/// The shotgun sends one Hit signal here for all its pellets, because setBullet skips its
	/// per-bullet signal for that gun.
	/// </summary>
	public void fire()
	{

		playAmmoShot ();
		resetTimer ();

		int fireQuantity = 0;

		if (_currentWeapon.gunType == GunType.Shotgun) 
		{
			fireQuantity = 12;
		} 
		else 
		{
			fireQuantity = 1;
		}

		for (int i = 0; i < fireQuantity; i++)
		{
			fireBullet ();
		}
		
		if (_currentWeapon.gunType == GunType.Shotgun) 
		{
			PlayerSignals.onFireSignal.dispatch(HitEffectType.Hit);
		}

		fireSignal.dispatch (_currentWeapon.gunType);

	}

	public void updateBulletPos()
	{
		_bulletPos = _bulletHolder.transform.position;
	}

	public void setBulletHolder(GameObject bulletHolder)
	{
		_bulletHolder = bulletHolder;
	}

	public void fireBullet()
	{

		// Each call takes the next pooled bullet. The hit type starts as Miss until setBullet's
		// roll decides it.
		BulletVC bvc = getBullet ();
		ProjectileVC pvc = createProjectileScript (bvc);
		pvc.hitType = HitEffectType.Miss;
		bvc.trailRenderer.enabled = true;
		setBullet (bvc, pvc);
	}

	public void preCreateProjectileVC(BulletVC bvc)
	{
		ProjectileVC pvc = createProjectileScript (bvc);
	}

	/// <summary>
	/// After 0.1 s, onBulletTrailShow restores the trail time saved here.
	/// </summary>
	private void enableTrail(BulletVC bvc)
	{
		TrailRenderer tr = bvc.go.GetComponent<TrailRenderer>();
		bvc.trailTimer = new Timer ();
		bvc.trailTimer.setTimer (0.1f);
		bvc.trailTimer.signalObject = bvc;
		bvc.trailTimer.timeSignal.add (onBulletTrailShow);
		_timerList.Add (bvc.trailTimer);
		if ( tr != null){
			tr.enabled = true;
			bvc.trailTimeValue = tr.time;
		}
	}

	private void onBulletTrailShow(object obj)
	{
		BulletVC bvc = (BulletVC)obj;
		bvc.trailTimer.timeSignal.remove (onBulletTrailShow);
		removeTimer (bvc.trailTimer);
		bvc.trailTimer = null;
		TrailRenderer tr = bvc.go.GetComponent<TrailRenderer> ();
		if (tr != null) {
			tr.time = bvc.trailTimeValue;
		}
	}

	/// <summary>
	/// Removes only the first entry that is the same timer.
	/// </summary>
	private void removeTimer(Timer timer)
	{
		int size = _timerList.Count;
		for (int i = 0; i < size; i++) 
		{
			if (_timerList[i] == timer)
			{
				_timerList.RemoveAt(i);
				break;
			}
		}
	}

	private void setBullet(BulletVC bvc, ProjectileVC pvc)
	{
		pvc.weaponData = _currentWeapon;
		pvc.bulletHolder = _bulletHolder.transform;
		pvc.speed = _currentWeapon.speed;
		pvc.bvc = bvc;
		pvc.totalDistance = _bulletHolder.transform.position.z;
		pvc.target = _target;
		Vector3 bulletHolderPos = _bulletHolder.transform.position;
		Vector3 GOpos = new Vector3(0,0,0);
		// Only the shotgun uses this, scattering each pellet's start point up to 55 units along z
		// from the holder.
		float rp = UnityEngine.Random.Range(bulletHolderPos.z-55, bulletHolderPos.z+55);
		if (_currentWeapon.gunType == GunType.Shotgun)
		{
			GOpos = new Vector3(bulletHolderPos.x, bulletHolderPos.y, rp);
		}
		else
		{
			GOpos = bulletHolderPos;
		}
		pvc.holderPos = GOpos;
		pvc.hitData = generateHitData();
		Vector3 predTarget = new Vector3(0,0,0);

		// VELOCITY

		Vector3 bulletVelocity;


		Vector3 targetPos = _target.transform.position;
		Vector3 direction;

		// An integer from 0 to 99. With accuracyValue 0.5, rolls 0–50 hit and 51–99 miss, a 51%
		// hit chance; a value of 0.99 or more always hits.
		int hitChance = UnityEngine.Random.Range (0, 100);

		float accuracyValue = GunOffsetAccuracy [_currentWeapon.gunType] + _currentWeapon.accuracy;
		
		if(accuracyValue*100 < hitChance)
		{
			// On a miss, a random velocity aims the bullet at a predicted point off the target's
			// own position.
			bulletVelocity = setTargetVelocity();

			predTarget = predictTarget(targetPos, bulletHolderPos, bulletVelocity, HitEffectType.Miss);
			bvc.go.transform.LookAt(predTarget);
			pvc.lookAtName = _target.name + " Offset";
			pvc.hitType = HitEffectType.Miss;
			if (_currentWeapon.gunType != GunType.Shotgun)
			{
				PlayerSignals.onFireSignal.dispatch(pvc.hitType);
			}
			

		}
		else
		{
			Debug.Log ("Hit !!! - " + accuracyValue + " : " + hitChance);
			// On a hit, a fixed velocity aims the bullet at the position of the randomly chosen
			// body part.
			bulletVelocity = new Vector3 (0, -0.15f, 1.7f);
			predTarget = predictTarget(setTarget(pvc.hitData.hitPart),bulletHolderPos,bulletVelocity, HitEffectType.Hit);
			bvc.go.transform.LookAt(predTarget);
			pvc.lookAtName = _target.name;
			pvc.hitType = HitEffectType.Hit;
			if (_currentWeapon.gunType != GunType.Shotgun)
			{
				PlayerSignals.onFireSignal.dispatch(pvc.hitType);
			}
		}

		pvc.start = true;
	}

	/// <summary>
	/// HitType values not listed below keep the target's own position.
	/// </summary>
	private Vector3 setTarget(HitType hitType)
	{
		Vector3 target = _target.transform.position;
		switch (hitType)
		{
		case HitType.Head:
			target = (_partList[(int)PlayerParts.HEAD]).transform.position;
			break;
		case HitType.UpperBody:
			target = (_partList[(int)PlayerParts.UPPERBODY]).transform.position;
			break;
		case HitType.LowerBody:
			target = (_partList[(int)PlayerParts.LOWERBODY]).transform.position;
			break;
		case HitType.ArmLeft:
			target = (_partList[(int)PlayerParts.LEFTARM]).transform.position;
			break;
		case HitType.ArmRight:
			target = (_partList[(int)PlayerParts.RIGHTARM]).transform.position;
			break;
		case HitType.LegLeft:
			target = (_partList[(int)PlayerParts.LEFTLEG]).transform.position;
			break;
		case HitType.LegRight:
			target = (_partList[(int)PlayerParts.RIGHTLEG]).transform.position;
			break;
		}

		return target;
	}

	private Vector3 setVelocityBasedOnPart(HitType hitType)
	{
		// Sets the vertical component to the negated local height of the chosen part.
		Vector3 velocity = new Vector3(0, -0.15f, 1.7f);
		switch (hitType)
		{
		case HitType.Head:
			velocity.y = ((_partList[(int)PlayerParts.HEAD]).transform.localPosition.y * -1.0f);
			break;
		case HitType.UpperBody:
			velocity.y = ((_partList[(int)PlayerParts.UPPERBODY]).transform.localPosition.y * -1.0f);
			break;
		case HitType.LowerBody:
			velocity.y = ((_partList[(int)PlayerParts.LOWERBODY]).transform.localPosition.y * -1.0f);
			break;
		case HitType.ArmLeft:
			velocity.y = ((_partList[(int)PlayerParts.LEFTARM]).transform.localPosition.y * -1.0f);
			break;
		case HitType.ArmRight:
			velocity.y = ((_partList[(int)PlayerParts.RIGHTARM]).transform.localPosition.y * -1.0f);
			break;
		case HitType.LegLeft:
			velocity.y = ((_partList[(int)PlayerParts.LEFTLEG]).transform.localPosition.y * -1.0f);
			break;
		case HitType.LegRight:
			velocity.y = ((_partList[(int)PlayerParts.RIGHTLEG]).transform.localPosition.y * -1.0f);
			break;
		}
		return velocity;
	}

	private Vector3 setTargetVelocity()
	{
		float xPos = 0.0f;
		int randomPos = UnityEngine.Random.Range (0, 100);
		float yPos = 0.0f;
		float zPos = 0.0f;

		// The shotgun gets a much wider spread: x within ±1.47 instead of ±0.27.
		if (_currentWeapon.gunType == GunType.Shotgun) 
		{
			xPos = UnityEngine.Random.Range (-1.47f, 1.47f);
			yPos = UnityEngine.Random.Range (-0.02f, -0.55f);
			zPos = UnityEngine.Random.Range (1.2f, 1.7f);
		} 
		else 
		{
			xPos = UnityEngine.Random.Range (-0.27f, 0.27f);
			yPos = UnityEngine.Random.Range (-0.02f, -0.25f);
			zPos = UnityEngine.Random.Range (1.5f, 1.7f);
		}


		return new Vector3(xPos, yPos, zPos);
	}

	private Vector3 predictTarget(Vector3 targetPos, Vector3 bulletPos, Vector3 targetVelocity, HitEffectType hitEffect)
	{
		
		Vector3 toTarget = new Vector3 (targetPos.x - bulletPos.x, targetPos.y - bulletPos.y, targetPos.z - bulletPos.z);
		
		
		// Sets up an intercept quadratic: a = |v|² − speed², b = 2·v·d, c = |d|². The root uses
		// the absolute value of the scaled discriminant, so Sqrt never gets a negative input.
		float a = Vector3.Dot (targetVelocity, targetVelocity) - (_currentWeapon.speed * _currentWeapon.speed);
		float b = 2.0f * Vector3.Dot (targetVelocity, toTarget);
		float c = Vector3.Dot (toTarget, toTarget);
		float t;
		float bSquared = b * b;
		float fourAC = 4.0f * a * c;
		float twoA = 2.0f *a;
		float discriminantOverTwoA = (bSquared - fourAC) / twoA;
		float root = Mathf.Sqrt (Mathf.Abs (discriminantOverTwoA));
		float t1;
		float t2;
		float vertexT = -b/twoA;
		t1 = vertexT - root;
		t2 = vertexT + root;
		
		
		if (t1 > t2 && t2 > 0)
		{
			// The chosen time is divided by 15 to shrink the lead taken along the velocity.
			t = t2 / 15.0f;
		}
		else
		{
			t = t1 / 15.0f;
		}
		
		Vector3 PredictedTarget = new Vector3 (0,0,0);
		
		PredictedTarget.x = targetPos.x + targetVelocity.x * t;
		if (hitEffect == HitEffectType.Hit)
		{
			PredictedTarget.y = targetPos.y + targetVelocity.y * t;
		}
		else
		{
			// A miss multiplies the vertical lead by 7, which pushes the aim point further above
			// or below the target.
			PredictedTarget.y = targetPos.y + targetVelocity.y * (t * 7.0f);
		}
		// z uses −t, so the lead along z goes against the velocity, unlike x and y.
		PredictedTarget.z = targetPos.z + targetVelocity.z * -t;

		return PredictedTarget;
	}

	private Vector3 setOffset(Vector3 target1, Vector3 target2)
	{
		Vector3 offset = new Vector3 (0, 0, 0);
		// Each axis gets the difference plus (62 − speed); a speed of 60 adds 2 to each axis.
		offset.x = target1.x - target2.x + (62 - _currentWeapon.speed);
		offset.y = target1.y - target2.y + (62 - _currentWeapon.speed);
		offset.z = target1.z - target2.z + (62 - _currentWeapon.speed);
		return offset;
	}

	private HitData generateHitData()
	{
		HitData hitData = new HitData ();
		int maxValues = Enum.GetNames(typeof(HitType)).Length;
		// Picks uniformly among all HitType names. This assumes the values run from 0 to n−1 with
		// no gaps.
		int randomValue = UnityEngine.Random.Range (0, maxValues);
		hitData.hitPart = (HitType)randomValue;

		return hitData;
	}

	private BulletVC getBullet()
	{
		BulletVC bvc = _bah.getNextBullet ();
		bvc.enabled = true;
		bvc.weaponHolder = _bah.parent;
		// Detaches the bullet so it moves in world space instead of following its old parent.
		if (bvc.go.transform.parent != null)
		{
			bvc.go.transform.parent = null;
		}
		bvc.go.transform.position = _bulletHolder.transform.position;

		return bvc;
	}

	private ProjectileVC createProjectileScript(BulletVC bvc)
	{
		// A bullet object gets its ProjectileVC and cached renderers only the first time; after
		// that the component is reset for reuse.
		ProjectileVC pvc = bvc.go.GetComponent<ProjectileVC> ();
		if (pvc == null) 
		{
			pvc = bvc.go.AddComponent<ProjectileVC>();
			bvc.trailRenderer = bvc.go.GetComponent<LineRenderer>();
			bvc.meshes = bvc.go.GetComponentsInChildren<MeshRenderer>();
		}
		pvc.reset ();
		return pvc;
	}

	private void removeProjectileScript(BulletVC bvc)
	{
		ProjectileVC pvc = bvc.go.GetComponent<ProjectileVC>();
		if (pvc != null) 
		{
			UnityEngine.Object.Destroy(pvc);
		}
	}

	/// <summary>
	/// Reads _currentWeapon to choose the child name, so set the weapon first. Knife gives an empty
	/// name.
	/// </summary>
	public void setMuzzleEffects(GameObject go)
	{	
		
		_muzzleFXAnim = go.GetComponent<Animation>();
		_muzzleFX  = go.transform.FindChild(getMuzzleChildString()).gameObject;
	}

	private string getMuzzleChildString()
	{
		string childString = string.Empty;
		
		switch (_currentWeapon.gunType)
		{
			case GunType.Shotgun:
				childString = "muzzle_flare_shotgun";
				break;
			case GunType.M9:
				childString = "muzzle_grp_handguns_M9";
				break;
			case GunType.Glock17:
				childString = "muzzle_grp_handguns_glock";
				break;
			case GunType.M4A1:
				childString = "muzzle_grp_M4A1";
				break;
			case GunType.StonerLMG:
				childString = "muzzle_grp_LMG1";
				break;
			case GunType.TAR21:
				childString = "m4a1";
				break;
			case GunType.Knife:
				break;
			default:
				break;
		}
		return childString;
	}
	
	/// <summary>
	/// Blocks jumping and arms updateMuzzleEffects to hide the flash when the clip ends.
	/// </summary>
	public void enableMuzzleFire()
	{
		_canJump = false;
		HasSetAnim = false;
		_muzzleFX.SetActive(true);
		_muzzleFXAnim.Play();
	}
	
	public GameObject getBulletPos()
	{
		return _bulletHolder;
	}

	public bool isGrounded()
	{
		// Counts any height at or below 0 as grounded; firing only happens then.
		return _player.transform.position.y <= 0.0f;
	}

	public bool isElapsed(float delay)
	{
		bool hasElapsed = false;
		if (_muzzleFXAnim != null)
		{
			// Uses the clip named "Take 001"; a negative delay makes this true before the clip
			// ends.
			hasElapsed = _muzzleFXAnim["Take 001"].time >= (_muzzleFXAnim["Take 001"].length + delay);
		}
		return hasElapsed;
	}
}
