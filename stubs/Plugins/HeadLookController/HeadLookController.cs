// Replacement of the head-look example controller: holds the look settings the game sets. The bone chains it
// would bend are set in a scene's inspector, which does not exist here, so there is nothing to turn.
using UnityEngine;

public class HeadLookController : MonoBehaviour
{
	public Vector3 headLookVector = Vector3.forward;
	public Vector3 headUpVector = Vector3.up;
	public Vector3 target = Vector3.zero;
	public float effect = 1f;
}
