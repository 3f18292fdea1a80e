using UnityEngine;

/// <summary>
/// Controller of the wolf: builds its view and runs its movement states (running, straight ahead,
/// back to the center) on one EnemyStateManager and its hit states on a second one, so a hit
/// plays over the movement instead of halting it.
/// </summary>
public class EnemyController : BasicController {

	private EnemyView _enemyView;
	private EnemyStateManager _moveStateManager;
	private EnemyStateManager _hitStateManager;
	private bool _initialized = false;

	private RunningState _runningState;
	private MoveForwardState _moveForwardState;
	private MoveToCenterState _moveToCenterState;
	private HitState _hitState;
	private HitAnimationState _hitAnimationState;

	private int _textureLevel = 0;

	public bool VibeOn;

	public EnemyController () { }

	public override void Initialize () {
		Initialize(false);
	}

	public void Initialize (bool inTutorial) {
		if(_initialized) { return; }

		base.Initialize();
		_enemyView = new EnemyView();
		_enemyView.Initialize();
		InitStates();
		_initialized = true;
		setActionTypeNormalToMoveForwardState();
	}

	private void InitStates () {
		_moveStateManager = new EnemyStateManager();
		_hitStateManager = new EnemyStateManager();

		_runningState = new RunningState(_moveStateManager, _enemyView);
		_moveForwardState = new MoveForwardState(_moveStateManager, _enemyView);
		_moveToCenterState = new MoveToCenterState(_moveStateManager, _enemyView);
		_hitState = new HitState(_hitStateManager, _enemyView);
		_hitAnimationState = new HitAnimationState(_hitStateManager, _enemyView);
	}

	public override void UpdateState () {
		_enemyView.Update();
		_moveStateManager.UpdateCurrentState();
		if(_hitStateManager.GetCurrentState() != null) {
			_hitStateManager.UpdateCurrentState();
		}
	}

	public override void Destroy () {
		_enemyView.Destroy();
		base.Destroy();
	}

	public GameObject GetEnemy () {
		return _enemyView.GetEnemy();
	}

	public void setActionTypeNormalToRunningState () {
		_moveStateManager.ChangeState(_runningState);
	}

	public void setActionTypeNormalToMoveForwardState () {
		_moveStateManager.ChangeState(_moveForwardState);
	}

	public void setActionTypeNormalToMoveToCenterState () {
		_moveStateManager.ChangeState(_moveToCenterState);
	}

	public float GetSpeed () {
		return _enemyView.GetSpeed();
	}

	public void IncreaseSpeed () {
		if(!_enemyView.IsMaxSpeed()) {
			_enemyView.IncreaseSpeed();
		}
	}

	public void IncreaseSpeed (float speed) {
		_enemyView.IncreaseSpeed(speed);
	}

	public void setHitValues (float v) {
		_enemyView.Stun(v);
	}

	// A hit while the wolf is far ahead slows it for the HitState's time.
	public void setEnemyHit (bool hit) {
		if(hit) {
			_hitStateManager.ChangeState(_hitState);
		}
		else if(_hitStateManager.GetCurrentState() == _hitState) {
			_hitStateManager.PopState();
		}
	}

	// With the vibration option on, the device vibrates on each hit.
	public void onProjectileHit (Vector3 point, Transform colliderTransform) {
		if(VibeOn) {
			Handheld.Vibrate();
		}
		_enemyView.addWolfHitEffect(point, colliderTransform);
		_enemyView.dropBlood(point);
		if(_hitStateManager.GetCurrentState() != _hitState) {
			_hitStateManager.ChangeState(_hitAnimationState);
		}
	}

	public void UpdateTexture (float ratio) {
		int level = ratio > 0.75f ? 0 : ratio > 0.5f ? 1 : ratio > 0.25f ? 2 : 3;
		if(level != _textureLevel) {
			_textureLevel = level;
			_enemyView.ChangeModelTexture(level);
		}
	}

	public bool isElapsed (string animName, float time) {
		return _enemyView.isElapsed(animName, time);
	}

	public void setDeath () {
		clearHitStates();
		_enemyView.death();
	}

	public void setEnd () {
		clearHitStates();
		_enemyView.end();
	}

	public void setUnEnd () {
		_enemyView.unEnd();
	}

	public void enemyGameover () {
		clearHitStates();
		_enemyView.end();
	}

	public void pause () {
		_enemyView.stopAnimation();
	}

	public void resume () {
		_enemyView.resumeAnimation();
	}

	// Ending a HitState puts the normal speed back, so it must go before death or end stops the wolf.
	private void clearHitStates () {
		while(_hitStateManager.GetCurrentState() != null) {
			_hitStateManager.PopState();
		}
	}
}
