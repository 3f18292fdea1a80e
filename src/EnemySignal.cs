/*
 * Exposes one static Signal with no payload, shared by all callers.
 */
using UnityEngine;

public class EnemySignal : MonoBehaviour {
	public static Signal singleCollisionSignal = new Signal();
}
