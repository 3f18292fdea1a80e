/*
 * Scales a GameObject's localScale (x and y; z is kept) from scaleFrom to scaleTo over
 * animationTime, optionally after a delay, then holds scaleTo for holdTime before it ends and
 * calls the callback. The start scale is set when the delay is over, or at once when
 * scaleDuringDelay is set. setAnimation reuses or adds the component, like MoveAnimation.
 */
using UnityEngine;

public class ScaleAnimation : CommonAnimation {
	Vector3 _scaleFrom;
	Vector3 _scaleTo;
	float _holdTime;

	public static ScaleAnimation setAnimation(GameObject go, Vector2 scaleFrom, Vector2 scaleTo, float time
	                                          ,float delay=0, float holdTime=0, bool startImmediately=false
	                                          ,object classPtr=null, string callbackFcn=null, object[] args=null, bool oneShot=false
	                                          ,bool scaleDuringDelay=false)
	{
		ScaleAnimation temp;
		if ((temp = go.GetComponent<ScaleAnimation>()) == null) {
			temp = go.AddComponent<ScaleAnimation>();
		}
		temp.Initialize();
		temp.setValues(scaleFrom, scaleTo, time, holdTime);
		if (classPtr != null && callbackFcn != null) {
			temp.addCallBack(classPtr, callbackFcn, args, oneShot);
		}
		if (startImmediately) {
			temp.StartAnimation(true, delay, scaleDuringDelay);
		}
		return temp;
	}

	public void setValues(Vector2 scaleFrom, Vector2 scaleTo, float time, float holdTime=0) {
		_scaleFrom = scaleFrom;
		_scaleTo = scaleTo;
		animationTime = time;
		_holdTime = holdTime;
	}

	// false ends the animation at once: scaleTo, then the callback.
	public void StartAnimation(bool flag=true, float delay=0, bool scaleDuringDelay=false) {
		if (flag == false) {
			endAnimation();
			return;
		}
		timeAnimating = -delay;
		isAnimating = true;
		if (delay <= 0 || scaleDuringDelay) {
			setScale(_scaleFrom);
		}
	}

	void Update() {
		if (isAnimating) {
			timeAnimating += frameTime();
			if (timeAnimating < animationTime) {
				if (timeAnimating >= 0) {
					setScale(Vector3.Lerp(_scaleFrom, _scaleTo, timeAnimating / animationTime));
				}
			}
			else if (timeAnimating < animationTime + _holdTime) {
				setScale(_scaleTo);
			}
			else {
				endAnimation();
			}
		}
	}

	void endAnimation() {
		isAnimating = false;
		setScale(_scaleTo);
		doCallback();
	}

	void setScale(Vector3 scale) {
		scale.z = target.localScale.z;
		target.localScale = scale;
	}
}
