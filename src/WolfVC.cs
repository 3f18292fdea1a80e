/*
 * Fires the single-collision enemy signal whenever a collider holding a Projectile enters this
 * object's trigger.
 */
using TNetSdk;
using UnityEngine;

public class WolfVC : MonoBehaviour 
{
	private Projectile _projectile;

	private void OnTriggerEnter(Collider collider)
	{
		_projectile = collider.gameObject.GetComponent<Projectile>();

		if (_projectile != null)
		{
			dispatch();
		}
	}

	private void dispatch()
	{
		EnemySignal.singleCollisionSignal.dispatch();
	}
}
