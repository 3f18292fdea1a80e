// Replacement of the Standard Assets camera script SmoothLookAt: while look is on, the object turns each frame
// toward target, easing its look point after the target's position.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public bool look = true;

	const float damping = 6f;
	Vector3 lookPoint;
	bool hasLookPoint;

	void LateUpdate()
	{
		if (!look || target == null)
			return;
		if (!hasLookPoint)
		{
			lookPoint = target.position;
			hasLookPoint = true;
		}
		lookPoint = Vector3.Lerp(lookPoint, target.position, damping * Time.deltaTime);
		transform.LookAt(lookPoint);
	}
}
