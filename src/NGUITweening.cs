/*
 * Wraps a GameObject and makes sure it carries a color, scale, rotation and position tween,
 * reusing components already present and adding any that are missing. The constructor and the
 * GameObject setter both rerun this lookup, so the public tween fields follow whichever object was
 * last assigned.
 */
using UnityEngine;

public class NGUITweening
{
	public TweenColor colorTween;

	public TweenPosition positionTween;

	public TweenRotation rotationTween;
	
	public TweenScale scaleTween;
		
	GameObject _gameObject;

	public NGUITweening (GameObject go)
	{
		_gameObject = go;
		setComponents ();
	}

	public GameObject GameObject {
		get {
			return _gameObject;
		}
		set {
			_gameObject = value;
			setComponents ();
		}
	}

	void setComponents ()
	{
		// A null object leaves the tween fields as they were, which is null if no object has been
		// assigned yet.
		if (_gameObject != null) {
			
			colorTween = _gameObject.GetComponent<TweenColor>();
			if (colorTween == null) {
				colorTween = _gameObject.AddComponent<TweenColor>();
			}

			scaleTween = _gameObject.GetComponent<TweenScale>();
			if (scaleTween == null) {
				scaleTween = _gameObject.AddComponent<TweenScale>();
			}

			rotationTween = _gameObject.GetComponent<TweenRotation>();
			if (rotationTween == null) {
				rotationTween = _gameObject.AddComponent<TweenRotation>();
			}

			positionTween = _gameObject.GetComponent<TweenPosition>();
			if (positionTween == null) {
				positionTween = _gameObject.AddComponent<TweenPosition>();
			}
		}
	}
}
