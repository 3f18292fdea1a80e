/*
 * Owns the wolf enemy's scene object and its motion, speed and animation playback. Initialize must
 * run first: it resolves clip names, instantiates the prefab and caches the child model, renderer,
 * blood points and bones, then resets speed and builds the blood-drop and hit-effect helpers that
 * need the model. Each frame Update pulls the model down under gravity until y reaches 0 and keeps
 * the run clip going when allowed. Enemy states read GetSpeed for movement and call the speed and
 * animation methods, and each clip method does nothing when its clip was the last one it started.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyView
{
	/// <summary>
	/// Loaded through Resources, so the prefab must sit under a Resources folder at this path.
	/// </summary>
	private const string PREFAB_NAME = "Prefabs/Characters/Wolf";
	private const string WOLF_NAME = "wolf";
	/// <summary>
	/// Forward speeds in units per second as used by the movement states; most setters add
	/// _totalSpeedIncrement on top of one of these bases.
	/// </summary>
	private const float NORMAL_SPEED = 300f;
	private const float SPEED_INCREMENT = 100f;
	private const float SIDE_SPEED = 1f;
	private const float FAST_SPEED = 500f;
	private const float HIT_SPEED = 297f;
	private const float MAX_SPEED = 700f;
	private const float MAX_SIDE_SPEED = 3f;
	private const float MAX_LEFT_LIMIT = -15f;
	private const float MAX_RIGHT_LIMIT = 15f;
	private const float GRAVITY_MULTIPLIER = 20f;
	private const float ACCELERATION = 0.00001f;
	private const float STRAFE_ANGLE = 10f;
	
	private GameObject _enemyPrefab;
	private GameObject _enemyModel;
	private GameObject _enemyCharacterModel;
	private Renderer _enemyCharacterRenderer;
	private Transform _transform;

	// start animation
	public bool animEnabled = true;
	/// <summary>
	/// Name of the clip last started by jumpup, jumpdown, run, death, hit, end or unEnd; each
	/// returns early when asked for that same clip, so repeated calls do not restart it.
	/// </summary>
	private string last_animation = string.Empty;
	// jump up ref
	private string jumpUpRef = string.Empty;
	// jump down ref
	private string jumpDownRef = string.Empty;
	// run ref
	private string runRef = string.Empty;
	// death ref
	private string deathRef = string.Empty;
	// hit ref
	private string hitRef = string.Empty;
	private string gameOverRef = string.Empty;
	// ref anims
	private string animStr = string.Empty;
	// end animation

	private bool paused = false;

	/// <summary>
	/// Only y is ever written, by gravity, Jump and StopFall; x and z stay zero from ResetState.
	/// </summary>
	private Vector3 currentVelocity;
	private float _forwardSpeed = 0f;
	/// <summary>
	/// Bonus built up by IncreaseSpeed and added to the base in MoveForward, HitWithProjectile and
	/// Overtake; two IncreaseSpeed calls give 200, so MoveForward then sets 500.
	/// </summary>
	private float _totalSpeedIncrement = 0f;
	private float _acceleration = 0f;
	public float stunDuration = 0f;

	/// <summary>
	/// Up to three bones found by name in findTransformMix; a slot stays null if its bone is
	/// absent.
	/// </summary>
	private Transform[] _wolfMixTransform;
	private Dictionary<string, Transform> _bloodHitPoints;
	private BloodDropEmitter _bloodDropEmitter;
	private HitFactory _hitFactory;
	private HitEffectQueueTrigger _heqt;
	/// <summary>
	/// Set only by death; after it run never plays again.
	/// </summary>
	private bool _isDead = false;

	public EnemyView ()
	{
	}

	/// <summary>
	/// The order matters: CreateEnemy sets _enemyModel and _transform, which ResetState does not
	/// need but InitDrops and Update read.
	/// </summary>
	public void Initialize ()
	{	
		// start
		this.jumpUpRef = Cast.enumToStr(typeof(WolfAnimType), WolfAnimType.JumpUp );
		this.jumpDownRef = Cast.enumToStr(typeof(WolfAnimType), WolfAnimType.JumpDown );
		this.runRef = Cast.enumToStr(typeof(WolfAnimType), WolfAnimType.Run );
		this.deathRef = Cast.enumToStr(typeof(WolfAnimType), WolfAnimType.Dead );
		this.hitRef = Cast.enumToStr(typeof(WolfAnimType), WolfAnimType.Hit );
		this.gameOverRef = Cast.enumToStr(typeof(WolfAnimType), WolfAnimType.GameOver );
		this.animStr = Cast.enumToStr(typeof(WolfAnimType), WolfAnimType.Run );
		// end
		CreateEnemy ();
		// No increment has built up yet, so speed starts at 300.
		ResetState ();

		InitDrops();
		InitHitEffects();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update ()
	{
		// Ground is any y at or below 0. Above it, gravity scaled by 20 is added to vertical
		// velocity and the model moves in its local space; otherwise the velocity is zeroed and y
		// clamped to 0.
		if (!IsOnGround()) {
			currentVelocity.y += Physics.gravity.y * GRAVITY_MULTIPLIER * Time.deltaTime;
			_transform.Translate( currentVelocity * Time.deltaTime);
		} else {
			StopFall ();
			PlaceOnTopOfGround ();
		}
		
		updateAnimation ();
	}

	private void InitHitEffects ()
	{
		_heqt = new HitEffectQueueTrigger ();
		_hitFactory = new HitFactory();
		_hitFactory.addWolfHitPrefab("Prefabs/Hit/WolfHit1");
		_hitFactory.addWolfHitPrefab("Prefabs/Hit/WolfHit2");
		_hitFactory.addWolfTextures("Prefabs/Hit/Textures/blood_hit_texture", true);
		_hitFactory.addWolfTextures("Prefabs/Hit/Textures/blood_hit_texture", true);
		_hitFactory.createWolfHitImages(2, 2);
	}

	public void addWolfHitEffect (Vector3 hitPos, Transform target)
	{
		List<GameObject> finalobjs = _hitFactory.retrieveWolfHitEffects();
		// Effects are taken from the factory and handed to the queue trigger with the hit position
		// and the target.
		_heqt.triggerEffectsByList(finalobjs, 0.25f, 0.25f, hitPos, target, false, 0);
	}

	private void InitDrops()
	{
		_bloodDropEmitter = new BloodDropEmitter();
		_bloodDropEmitter.init();
		// Needs _enemyModel, so InitDrops must follow CreateEnemy.
		_bloodDropEmitter.target = this._enemyModel;
		_bloodDropEmitter.setDropResources(20);
	}
	
	public void dropBlood( Vector3 hitPos )
	{
		_bloodDropEmitter.dropBlood(hitPos);
	}

	void updateAnimation ()
	{
		if (IsOnGround ()) {
			// run is guarded by last_animation, so calling it every grounded frame only starts the
			// clip once after another clip took over.
			if (this.runEnabled ()) {
				this.run ();
			}
		}
		else {
		}
	}

	void updateDeathAnimation ()
	{
		if (_isDead) { 
			string animRef = Cast.enumToStr(typeof(WolfAnimType), WolfAnimType.Dead ); 
			if( this.isElapsed ( animRef, 0f ) ) {
				PlayerSignals.playerDeathDoneSignal.dispatch( DeathType.None );
			}
		}
	}

	bool runEnabled()
	{
		// Blocks the run clip while the death, game-over or hit clip plays, while paused by
		// stopAnimation, or after death clears animEnabled.
		return ( ( !this.GetAnimation ().IsPlaying( this.deathRef) ) && ( !this.GetAnimation ().IsPlaying( this.gameOverRef) ) && ( !this.GetAnimation ().IsPlaying( this.hitRef ) ) && ( !paused ) && ( animEnabled ) );
	}

	public void setSpeed( float speed ) {
		this._forwardSpeed = speed;
	}

	public void setEnemyHitSpeed( bool flag ) {
		// Ignores the built-up increment: sets exactly 297 or 300.
		this._forwardSpeed = ( flag ) ? HIT_SPEED : NORMAL_SPEED;
	}
	/// <summary>
	/// Increases the speed.
	/// </summary>
	public void IncreaseSpeed()
	{
		// Each call adds 100, so four calls from 0 give 700, where IsMaxSpeed turns true.
		_totalSpeedIncrement += SPEED_INCREMENT;
		_forwardSpeed = NORMAL_SPEED + _totalSpeedIncrement;
	}

	public void IncreaseSpeed( float speed )
	{
		_totalSpeedIncrement += speed;
		_forwardSpeed = NORMAL_SPEED + _totalSpeedIncrement;
	}

	public bool IsMaxSpeed()
	{
		return _forwardSpeed >= MAX_SPEED;	
	}

	public float GetMaxSpeed() {
		return MAX_SPEED;
	}

	public float GetStartingSpeed() {
		return NORMAL_SPEED;
	}
	public float GetSpeed()
	{
		return _forwardSpeed;
	}

	/// <summary>
	/// Destroy this instance.
	/// </summary>
	public void Destroy()
	{
		Object.Destroy(_enemyModel);
	}

	/// <summary>
	/// Gets the enemy.
	/// </summary>
	/// <returns>The enemy.</returns>
	public GameObject GetEnemy()
	{
		return _enemyModel;
	}

	/// <summary>
	/// Gets the enemy position.
	/// </summary>
	/// <returns>The enemy position.</returns>
	public Vector3 GetEnemyPosition(){
		return this._enemyModel.transform.position;
	}

	/// <summary>
	/// Gets the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	public Animation GetAnimation() {
		return this._enemyCharacterModel.animation;
	}

	/// <summary>
	/// Public because CreateEnemy schedules it by method name with hp 0.
	/// </summary>
	public void ChangeModelTexture(int hp)
	{
		string resFolder = "WolfTextures/tex_wolf_";
		string resName = string.Empty;
		
		// The path is folder, level name and hp suffix: Desert with hp 2 gives
		// WolfTextures/tex_wolf_desert_half. hp 0 or any value outside 1 to 3 adds no suffix, and
		// a level type not listed leaves the name empty.
		switch (TerrainController.instance.getLeveltype) {
		case LevelType.Forest:
		{
			resName = "forest";
			break;
		}
		case LevelType.Cemetery:
		{
			resName = "graveyard";
			break;
		}
		case LevelType.Desert:
		{
			resName = "desert";
			break;
		}
		}
		
		switch (hp)
		{
		case 0:
		{
			break;
		}
		case 1:
		{
			resName += "_quarter";
			break;
		}
		case 2:
		{
			resName += "_half";
			break;
		}
		case 3:
		{
			resName += "_dead";
			break;
		}
		}
		
		// Writes to the shared material, so every renderer using it shows the new texture; a
		// missing resource makes the cast yield null and clears the texture.
		this._enemyCharacterRenderer.sharedMaterial.mainTexture = Resources.Load(resFolder + resName) as Texture2D;
	}

	private void CreateEnemy()
	{
		_enemyPrefab = Resources.Load( PREFAB_NAME ) as GameObject;
		_enemyModel = Object.Instantiate(_enemyPrefab) as GameObject;
		// The prefab needs a direct child named wolf with a BloodPoints child under it, or these
		// lookups fail.
		_enemyCharacterModel = _enemyModel.transform.FindChild(WOLF_NAME).gameObject;
		_enemyCharacterRenderer = _enemyModel.GetComponentInChildren<Renderer>();
		object[] a = { 0 };
		// The hp 0 texture swap is scheduled through static_coroutine by method name with a 0.1f
		// delay value instead of being called directly.
		static_coroutine.getInstance.DoReflection( this, "ChangeModelTexture", a, 0.1f );
		_bloodHitPoints = new Dictionary<string, Transform>();
		
		Transform wolfBloodPointsTransform = _enemyCharacterModel.transform.FindChild("BloodPoints" );

		foreach( Transform tr in wolfBloodPointsTransform )
		{	
			// Dictionary.Add throws on a duplicate key, so every BloodPoints child needs a unique
			// name.
			_bloodHitPoints.Add( tr.gameObject.name, tr.transform );
		}

		_transform = _enemyModel.transform;
		findTransformMix();
	}

	private void findTransformMix()
	{
		// Bones are taken in hierarchy order, so slot order follows where each bone sits, not the
		// order of names in the test.
		Transform[] arrayComp = _enemyModel.GetComponentsInChildren<Transform>();
		int len = arrayComp.Length;
		int currTransform = 0;
		int fixedSizeMix = 3;
		_wolfMixTransform = new Transform[fixedSizeMix];
		
		for( int i = 0; i < len; ++i)
		{
			if ( arrayComp[i].gameObject.name == "Bip003 Pelvis001" ||
			    arrayComp[i].gameObject.name == "Bip003 Spine002" ||
			    arrayComp[i].gameObject.name == "Bip003 Spine003" )
			{
				_wolfMixTransform[currTransform] = arrayComp[i].gameObject.transform;
				++currTransform;
				if ( currTransform == fixedSizeMix ) break;
			}
		}
	}
	
	private void ResetState()
	{
		currentVelocity = Vector3.zero;
		// Speed is built from the increment before the increment is cleared; from Initialize both
		// are 0, giving 300.
		_forwardSpeed = NORMAL_SPEED + _totalSpeedIncrement;
		_totalSpeedIncrement = 0f;
		_acceleration = ACCELERATION;
	}

	/// <summary>
	/// Jump the specified speed.
	/// </summary>
	/// <param name="speed">Speed.</param>
	public void Jump( float speed )
	{
		currentVelocity.y = speed;
		
		// Vertical velocity is set in any case, but the jump-up clip starts only when the call
		// comes while on the ground.
		if(IsOnGround() )
		{
			jumpup();
		}
	}

	/// <summary>
	/// Moves the forward.
	/// </summary>
	public void MoveForward()
	{
		_forwardSpeed = NORMAL_SPEED + _totalSpeedIncrement;
	}

	public void MoveForward(float speed)
	{
		_forwardSpeed = speed + _totalSpeedIncrement;
	}

	/// <summary>
	/// Hits with normal projectile.
	/// </summary>
	/// <param name="isHit">If set to <c>true</c> is hit.</param>
	public void HitWithProjectile(bool isHit)
	{
		if (isHit)
		{
			hit ();
			_forwardSpeed = HIT_SPEED + _totalSpeedIncrement;
			// When time runs slower than normal the hit speed is scaled by 1 minus timeScale: 297
			// at timeScale 0.5 becomes 148.5, while at 1 or more, and at 0, the factor is 1.
			_forwardSpeed *= Time.timeScale < 1 ? (1f - Time.timeScale) : 1f;
		}
		else
		{
			_forwardSpeed = NORMAL_SPEED + _totalSpeedIncrement;
		}
	}

	/// <summary>
	/// Overtake the specified isHit.
	/// </summary>
	/// <param name="isHit">If set to <c>true</c> is hit.</param>
	public void Overtake(bool isHit)
	{
		if (isHit)
		{
			hit ();
			// Hit speed here is 500 plus the increment; the miss branch restores 300 plus the
			// increment.
			_forwardSpeed = FAST_SPEED + _totalSpeedIncrement;
		}
		else
		{
			_forwardSpeed = NORMAL_SPEED + _totalSpeedIncrement;
		}
	}

	/// <summary>
	/// Determines whether this instance is on ground.
	/// </summary>
	/// <returns><c>true</c> if this instance is on ground; otherwise, <c>false</c>.</returns>
	public bool IsOnGround(){
		return _transform.position.y <= 0;
	}

	/// <summary>
	/// Determines whether this instance is on left lane.
	/// </summary>
	/// <returns><c>true</c> if this instance is on left lane; otherwise, <c>false</c>.</returns>
	public bool IsOnLeftLane(){
		// Limits are x -15 and 15, and a value equal to the limit counts.
		return _transform.position.x <= MAX_LEFT_LIMIT;
	}

	/// <summary>
	/// Determines whether this instance is on right lane.
	/// </summary>
	/// <returns><c>true</c> if this instance is on right lane; otherwise, <c>false</c>.</returns>
	public bool IsOnRightLane(){
		return _transform.position.x >= MAX_RIGHT_LIMIT;
	}

	/// <summary>
	/// Stun the specified s.
	/// </summary>
	/// <param name="s">S.</param>
	public void Stun(float s){
		stunDuration = s;
	}
	
	private void AccelerateMovement()
	{
		_forwardSpeed += _acceleration;
	}

	/// <summary>
	/// Places the on top of ground.
	/// </summary>
	private void PlaceOnTopOfGround()
	{
		Vector3 pos = _transform.position;
		pos.y = 0f;
		_transform.position = pos;
	}

	private void SetDeathEnemyPos()
	{
		Vector3 pos = _transform.position;
		// Lifts only the child model 8 units up and hides its shadow child; the root position is
		// written back as read.
		_enemyCharacterModel.transform.position += Vector3.up * 8;
		_enemyCharacterModel.transform.FindChild("Shadow(Clone)").gameObject.SetActive( false );
		_transform.position = pos;
	}

	/// <summary>
	/// Stops the fall.
	/// </summary>
	private void StopFall()
	{
		currentVelocity.y = 0f;
	}

	public void jumpup() {
		if ( last_animation == this.jumpUpRef ) return;
		
		last_animation = this.jumpUpRef;
		
		Animation anim = this.GetAnimation();
		// The wrap mode is set on the whole component, not just this clip, and layer 1 puts the
		// clip above the run clip on layer 0.
		anim.wrapMode = WrapMode.Once;
		anim[ this.jumpUpRef ].layer = 1;
		anim.Play( this.jumpUpRef );
	}
	public void jumpdown() {
		if ( last_animation == this.jumpDownRef ) return;
		
		last_animation = this.jumpDownRef;
		
		Animation anim = this.GetAnimation();
		anim[ this.jumpDownRef ].wrapMode = WrapMode.Once;
		anim[ this.jumpDownRef ].layer = 1;
		anim.Play( this.jumpDownRef );
	}
	
	public void run() {
		if ( last_animation == this.runRef || _isDead ) return;
		
		last_animation = this.runRef;
		
		Animation anim = this.GetAnimation();
		anim[ this.runRef ].wrapMode = WrapMode.Loop;
		anim[ this.runRef ].layer = 0;
		anim.Play( this.runRef );
	}

	public void death() {
		if ( last_animation == this.deathRef ) return;
		Debug.Log("Death Called");
		last_animation = this.deathRef;
		
		animEnabled = false;
		_isDead = true;

		Animation anim = this.GetAnimation();
		
		// All clips stop before the death clip plays; speed drops to 0.01 rather than 0.
		anim.Stop();
		anim.Play( this.deathRef );
		
		_forwardSpeed = 0.01f;
		SetDeathEnemyPos();
	}
	
	public void hit() {
		if ( last_animation == this.hitRef ) return;
		
		last_animation = this.hitRef;
		
		Animation anim = this.GetAnimation();
		// Plays without stopping other clips; runEnabled then holds the run clip off until hit
		// finishes.
		anim.Play( this.hitRef );
	}

	public void end() {
		if ( last_animation == this.gameOverRef ) return;
		
		last_animation = this.gameOverRef;
		
		Animation anim = this.GetAnimation();
		anim.wrapMode = WrapMode.Once;
		anim.Play( this.gameOverRef );
		
		_forwardSpeed = 0.01f;
	}

	public void unEnd() {
		// animStr holds the run clip name, so this restarts the looping run clip and sets speed to
		// 300 without the increment.
		if ( last_animation == this.animStr ) return;
		
		last_animation = this.animStr;
		
		Animation anim = this.GetAnimation();
		anim[ this.animStr ].wrapMode = WrapMode.Loop;
		anim.Play( this.animStr );
		
		_forwardSpeed = NORMAL_SPEED;
	}

	public void stopAnimation() {
		// paused keeps updateAnimation from restarting run until resumeAnimation.
		paused = true;
		this.GetAnimation().Stop();
	}
	public void resumeAnimation() {
		paused = false;
		// Plays run directly and leaves last_animation as it was.
		this.GetAnimation().Play( this.runRef );
	}

	public bool isElapsed( string animRef, float delay ) {
		Animation anim = this.GetAnimation(); 
		// True once the clip time reaches its length minus delay: length 2 and delay 0.5 give true
		// from 1.5 on.
		return ( anim[ animRef ].time >= anim[ animRef ].length - delay );
	}
}
