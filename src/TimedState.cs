/*
 * Base for enemy states that pop themselves after a set time. OnStart clears the timer, so
 * subclasses call StartTimer to arm it; OnUpdate sums frame time and pops once.
 */
using UnityEngine;
using TNetSdk;


public class TimedState : BasicEnemyState
{
	private float targetTime;
	private float currentTime;
	private bool hasStarted;
	public TimedState(EnemyStateManager stateManager, EnemyView enemyView)
		: base(stateManager, enemyView)
	{
	}
	
	public TimedState(  EnemyStateManager stateManager, 
						EnemyView enemyView,
						bool transparent )
		: base(stateManager, enemyView, transparent)
	{
	}
	
	public override void OnStart()
	{
		targetTime = 0;
		currentTime = 0;
		hasStarted = false;
	}
	
	public override void OnUpdate()
	{
		if(hasStarted)
		{
			currentTime+=Time.deltaTime;
			// With a count of 0.5 the pop happens on the first frame where summed deltas reach
			// 0.5, and hasStarted then stops further pops.
			if(currentTime >= targetTime)
			{
				enemyStateManager.PopState();				
				hasStarted = false;
			}
		}
	}
	
	public void StartTimer(float count)
	{
		this.targetTime = count;
		this.currentTime = 0;
		this.hasStarted = true;
	}
}
