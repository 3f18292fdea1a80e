using UnityEngine;
using TNetSdk;

/// <summary>
/// Hit state.
/// </summary>
public class HitState : TimedState
{
	private const float HIT_EFFECT_TIME = 0.5f;
	private float timeElapsed;
	private bool hasTween;
	private bool hit;

	/// <summary>
	/// Initializes a new instance of the <see cref="HitState"/> class.
	/// </summary>
	/// <param name="stateManager">State manager.</param>
	/// <param name="enemyView">Enemy view.</param>
	public HitState(EnemyStateManager stateManager, EnemyView enemyView)
		: base(stateManager, enemyView, true)
	{
	}

	/// <summary>
	/// Raises the start event.
	/// </summary>
	public override void OnStart()
	{
		timeElapsed = 0f;
		hasTween = false;
		// hit
		enemyView.HitWithProjectile(true);
		StartTimer(HIT_EFFECT_TIME);
	}

	/// <summary>
	/// Raises the end event.
	/// </summary>
	public override void OnEnd()
	{
		enemyView.HitWithProjectile(false);
	}

	public override void OnPause()
	{
		enemyView.HitWithProjectile(false);
	}

	private void FlashToRed()
	{
		hasTween = true;
	}

	private void FlashToWhite()
	{
	}

	private void CountToFlashWhite()
	{
		if(hasTween)
		{
			timeElapsed += Time.deltaTime;
			if(timeElapsed >= HIT_EFFECT_TIME/2)
			{
				FlashToWhite();			
				hasTween = false;
			}
		}
	}

	/// <summary>
	/// Raises the update event.
	/// </summary>
	public override void OnUpdate()
	{
		base.OnUpdate();
		CountToFlashWhite();
	}
}
