/*
 * Moves the enemy forward while drifting sideways toward x 0, queuing one point per frame whenever
 * the WaypointFollower has no points left, and syncing its speed from the view each frame. Unlike
 * MoveForwardState it does not check stateEnabled.
 */
using TNetSdk;
using UnityEngine;

public class MoveToCenterState : BasicEnemyState
{
	private const int OBSTACLE_LAYER = 15;
	
	private WaypointFollower waypointSystem;
	private Transform _transform;
	private int layerMask;
	
	public MoveToCenterState(
		EnemyStateManager stateManager,
		EnemyView enemyView)
		: base(stateManager, enemyView)
	{
		this.waypointSystem = new WaypointFollower(enemyView.GetEnemy().transform);
		this._transform = enemyView.GetEnemy().transform;
	}
	
	public override void OnStart()
	{
		InitializeState();
	}
	
	public override void OnEnd()
	{
	}
	
	public override void OnResume ()
	{
	}
	
	public override void OnUpdate()
	{
		if( waypointSystem.IsSleeping() )
		{
			Vector3 enemyPosition = _transform.position;
			enemyPosition.y += 10;

			MoveToCenter( enemyPosition, _transform.forward );
		}

		waypointSystem.SetSpeed( enemyView.GetSpeed() );
		waypointSystem.Update();
	}
	
	void InitializeState()
	{
		waypointSystem.SetSpeed( enemyView.GetSpeed() );
		layerMask = 1 << OBSTACLE_LAYER;
		enemyView.run();
	}
	
	void MoveToCenter( Vector3 enemyPosition, Vector3 forward ) 
	{
		// Strafes along the enemy's right when x is negative and along its left otherwise, so at x
		// 0 it still drifts left; the sideways step is 1.5 units per second times frame time.
		Vector3 directionStrafe = (enemyPosition.x < 0 ) ? _transform.right : -_transform.right; 
		Vector3 strafingDelta = directionStrafe.normalized * ( Time.deltaTime ) * 1.5f;
		Vector3 nextPoint = enemyPosition +  forward.normalized * ( enemyView.GetSpeed() * ( Time.deltaTime ) ) + strafingDelta;
		nextPoint.y = 0;
		waypointSystem.AddPoint(nextPoint);
	}
}
