/*
 * Lets the enemy run forward and steer around objects on layer 15, planning one waypoint at a time
 * for a WaypointFollower. When the follower is idle and the state is enabled, three forward rays
 * look ahead; a hit starts a search for a clear slanted heading, otherwise the enemy mostly keeps
 * straight and now and then changes lane at random. The follower's speed is copied from the view
 * every frame, and OnStart and OnResume both restart the run clip and rebuild the layer mask.
 */
using TNetSdk;
using UnityEngine;

public class RunningState : BasicEnemyState
{
	private const float WOLF_WIDTH = 10f;
	private const float RADAR_RADIUS = 300f;
	private const int OBSTACLE_LAYER = 15;
	/// <summary>
	/// Search angles are multiplied by this before Mathf.Tan: 15 becomes PI/18, a slope of about
	/// 0.18.
	/// </summary>
	private const float PI_OVER_270 = Mathf.PI/270f;
	private const float RANDOM_CHANCEPERCENT = 0.1f;
	
	private WaypointFollower waypointSystem;
	private Transform _transform;
	private int layerMask;
	
	public RunningState(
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
		InitializeState();
	}
	
	public override void OnUpdate()
	{
		if( waypointSystem.IsSleeping() && stateEnabled )
		{
			Vector3 enemyPosition = _transform.position;
			// raises the position for calculating the limit of the raycast wall
			enemyPosition.y += WOLF_WIDTH;
			// reaches the wall
			if( Physics.Raycast( enemyPosition, _transform.forward,  enemyView.GetSpeed()*2, layerMask ) 
			   || Physics.Raycast( enemyPosition + Vector3.right * 0.25f, _transform.forward,  enemyView.GetSpeed()*2, layerMask ) 
			   || Physics.Raycast( enemyPosition + Vector3.left * 0.25f, _transform.forward,  enemyView.GetSpeed()*2, layerMask ) )
			{
				// A hit on any of the three rays, cast from the raised position and 0.25 units to
				// each side with length twice the speed (600 at speed 300), starts the lane
				// search.
				MoveToNextFreeLane( enemyPosition );
			} else if (Time.timeScale != 0) {
				// there is no wall around here
				SetChangeLaneChance( enemyPosition );
			}
		}

		// With time stopped and no hit, nothing is queued, so the follower stays asleep and the
		// check runs again next frame.
		waypointSystem.SetSpeed( enemyView.GetSpeed() );
		waypointSystem.Update();
	}

	void SetChangeLaneChance( Vector3 enemyPosition )
	{
		// Random.Range on ints yields 0 to 99; against 0.1 every value above 0 keeps straight, so
		// only a roll of 0, 1 in 100, changes lane.
		int randomChance = Random.Range( 0, 100 );
		
		if ( randomChance > RANDOM_CHANCEPERCENT )
		{
			MoveForward( enemyPosition, _transform.forward );
		} else {
			MoveToNextFreeLane( enemyPosition );
		}
	}
	void InitializeState()
	{
		waypointSystem.SetSpeed( enemyView.GetSpeed() );
		layerMask = 1 << OBSTACLE_LAYER;
		enemyView.run();
	}
	
	void MoveForward( Vector3 enemyPosition, Vector3 forward ) 
	{
		Vector3 nextPoint = enemyPosition +  forward.normalized * (enemyView.GetSpeed() * Time.deltaTime );
		nextPoint.y = 0;
		waypointSystem.AddPoint(nextPoint);
	}

	/**
	 * uses the waypoint to mark where the enemy wants to go.
	 */
	void MoveToNextFreeLane( Vector3 enemyPosition )
	{
		// Probe length is one frame of travel, e.g. speed 300 and 0.02 s give 6 units; headings
		// above 270 are then folded negative, so 350 becomes -10.
		float delta = enemyView.GetSpeed() * Time.deltaTime;
		// turning ?
		float yRotation = _transform.rotation.eulerAngles.y;
		
		// normalizing
		if ( yRotation > 270f ) yRotation -= 360f;
		//finding an grade to move forward to.
		Vector3 dir = Vector3.zero;
		// Only x changes per candidate; MoveForward normalizes this vector and then zeroes y, so a
		// slanted step covers less ground than a straight one.
		dir.y = 1;
		dir.z = 1;
		//max angle
		float slope;
		// The search widens by 15 degrees per pass until the left angle reaches -90 and the right
		// reaches 90; with heading 0 it tries 15, 30, 45, 60 and 75.
		float angle = 15f;
		float mod_angle_to_left = yRotation - angle;
		float mod_angle_to_right = yRotation + angle;
		RaycastHit hit;
		bool turnDecided = false;
		
		// A limit to not turn back
		while( mod_angle_to_left > -90 || mod_angle_to_right < 90 )
		{
			// If it is on the right side.
			if ( yRotation >= 0 )
			{
				// left
				slope = Mathf.Tan( Mathf.Abs( mod_angle_to_left ) * PI_OVER_270 );
				// Facing right (heading 0 or more) tries left first, otherwise right first; the
				// first ray of probe length that hits nothing on the layer sets the waypoint.
				dir.x = -Mathf.Abs( slope );
				if ( !Physics.Raycast ( enemyPosition, dir, out hit, delta, layerMask ) ) 
				{
					MoveForward( enemyPosition, dir );
					turnDecided = true;
					break;
				}
				// right
				slope = Mathf.Tan( Mathf.Abs( mod_angle_to_right ) * PI_OVER_270 );
				dir.x = Mathf.Abs( slope );
				if ( !Physics.Raycast ( enemyPosition, dir, out hit, delta, layerMask ) ) 
				{
					MoveForward ( enemyPosition, dir );
					turnDecided = true;
					break;
				}
			} else { // else if it is in the left side
				// right
				float tangent = Mathf.Tan( Mathf.Abs( mod_angle_to_right ) * PI_OVER_270 );
				dir.x = Mathf.Abs( tangent );
				if ( !Physics.Raycast ( enemyPosition, dir, out hit, delta, layerMask ) ) 
				{
					MoveForward( enemyPosition, dir );
					turnDecided = true;
					break;
				}
				// left
				tangent = Mathf.Tan( Mathf.Abs( mod_angle_to_left ) * PI_OVER_270 );
				dir.x = -Mathf.Abs( tangent );
				if ( !Physics.Raycast ( enemyPosition, dir, out hit, delta, layerMask ) ) 
				{
					MoveForward( enemyPosition, dir );
					turnDecided = true;
					break;
				}
			}
			angle += 15f;
			mod_angle_to_left = yRotation - angle;
			mod_angle_to_right = yRotation + angle;
		}
		// problem?
		if ( !turnDecided && Physics.Raycast ( enemyPosition, _transform.forward, out hit, delta, layerMask ) )
		{
			// If every slant is blocked and the straight ray also hits, that object is
			// deactivated, ActivateForceRemove is scheduled by name with it and a 3f delay value,
			// and a straight point is queued; if the straight ray misses, nothing is queued this
			// frame.
			if ( hit.transform != null ) {
				Debug.LogError( "DAMN" );
				hit.collider.gameObject.SetActive(false);
				object[] args = new object[1];
				args[0] = hit.collider.gameObject;
				static_coroutine.getInstance.DoReflection( this, "ActivateForceRemove", args, 3f );

				// only forward
				MoveForward( enemyPosition, _transform.forward );
			}
		}
	}

	/// <summary>
	/// Public and matched by its name string in the DoReflection call, which passes back the object
	/// deactivated there.
	/// </summary>
	public void ActivateForceRemove(GameObject g)
	{
		g.SetActive( true );
	}
}
