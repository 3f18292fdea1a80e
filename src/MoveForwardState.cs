/*
 * Drives the enemy straight along its facing by feeding a WaypointFollower one point at a time.
 * Each frame the follower's speed is copied from the view, and a new point is queued only when the
 * follower has run out of points and the state is enabled.
 */
using TNetSdk;
using UnityEngine;

public class MoveForwardState : BasicEnemyState
{
	private const int OBSTACLE_LAYER = 15;

	private WaypointFollower waypointSystem;
	private Transform _transform;
	private int layerMask;

	public MoveForwardState(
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
		if( waypointSystem.IsSleeping() && stateEnabled )
		{
			Vector3 position = _transform.position;
			MoveForward( position, _transform.forward );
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

	void MoveForward( Vector3 enemyPosition, Vector3 forward ) 
	{
		// The point lies one frame of travel ahead at ground height: speed 300 and a 0.02 s frame
		// give 6 units.
		Vector3 nextPoint = enemyPosition +  forward.normalized * (enemyView.GetSpeed() * Time.deltaTime );
		nextPoint.y = 0;
		waypointSystem.AddPoint(nextPoint);
	}
}
