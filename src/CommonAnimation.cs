/*
 * Base of the small tween components (MoveAnimation, FadeAnimation, ScaleAnimation, SlideAnimation,
 * BlinkingAnimation, PointAnimation). Initialize caches the transform that is animated; the
 * subclasses advance timeAnimating over the frames towards animationTime. One callback can be
 * registered by name: doCallback calls that public method of classPtr with args by reflection.
 * A one-shot callback is cleared before it runs, so the method it calls may register the next one.
 */
using UnityEngine;

public class CommonAnimation : MonoBehaviour {
	public float animationTime;

	protected Transform target;
	protected bool isAnimating;
	protected float timeAnimating;

	object _classPtr;
	string _callbackFcn;
	object[] _args;
	bool _oneShot;

	public virtual void Initialize() {
		target = transform;
	}

	public void addCallBack(object classPtr, string callbackFcn, object[] args = null, bool oneShot = false) {
		// Only one callback is kept; a new one replaces the old.
		_classPtr = classPtr;
		_callbackFcn = callbackFcn;
		_args = args;
		_oneShot = oneShot;
	}

	public void removeCallback() {
		_classPtr = null;
		_callbackFcn = null;
		_args = null;
	}

	protected void doCallback() {
		if (_classPtr == null || _callbackFcn == null) {
			return;
		}
		object classPtr = _classPtr;
		string callbackFcn = _callbackFcn;
		object[] args = _args;
		if (_oneShot) {
			removeCallback();
		}
		// GetMethod finds public methods only, and the name must not be overloaded.
		classPtr.GetType().GetMethod(callbackFcn).Invoke(classPtr, args);
	}

	// Frame time in real seconds, as MoveAnimation counts it: timeScale does not slow the
	// animations, and at timeScale 0 they go on by fixedDeltaTime.
	protected float frameTime() {
		return (Time.timeScale > 0) ? Time.deltaTime / Time.timeScale : Time.fixedDeltaTime;
	}
}
