/*
 * Starts a jump at speed 80 through the view, then pops itself from the state manager once the
 * view reports ground.
 */
using TNetSdk;
using UnityEngine;

public class JumpState : BasicEnemyState
{
	private const float JUMP_SPEED = 80f;
	public JumpState(EnemyStateManager stateManager, EnemyView enemyView)
		: base(stateManager, enemyView)
	{
	}

	public override void OnStart()
	{
		enemyView.Jump( JUMP_SPEED );
	}
	
	public override void OnUpdate()
	{
		if (enemyView.IsOnGround())
		{
			enemyStateManager.PopState();
		}
	}
}
