/*
 * Slides a menu panel by one screen width (Right, Left) or height (Down) over animationTime,
 * after a delay. Sliding in, the panel comes from off screen on the side it moves away from and
 * stops at its own place; sliding out, it leaves its place in the SlideType direction. Its own
 * place is its local position when the component first came up, so repeated slides don't drift.
 * The panel is put at the start at once, also while it waits for the delay; at the end the
 * callback runs once.
 */
using UnityEngine;

public class SlideAnimation : CommonAnimation {
	Vector3 _home;
	bool _hasHome;
	Vector3 _slideFrom;
	Vector3 _slideTo;

	public static SlideAnimation setAnimation(GameObject go, SlideType type, float time, bool slideIn
	                                          ,float delay=0, object classPtr=null, string callbackFcn=null)
	{
		SlideAnimation temp;
		if ((temp = go.GetComponent<SlideAnimation>()) == null) {
			temp = go.AddComponent<SlideAnimation>();
		}
		temp.Initialize();
		if (classPtr != null && callbackFcn != null) {
			temp.addCallBack(classPtr, callbackFcn, null, true);
		}
		temp.slide(type, time, slideIn, delay);
		return temp;
	}

	public override void Initialize() {
		base.Initialize();
		if (!_hasHome) {
			_home = target.localPosition;
			_hasHome = true;
		}
	}

	void slide(SlideType type, float time, bool slideIn, float delay) {
		Vector3 distance = Vector3.zero;
		switch (type) {
		case SlideType.Right:
			distance = Vector3.right * Screen.width;
			break;
		case SlideType.Left:
			distance = Vector3.left * Screen.width;
			break;
		case SlideType.Down:
			distance = Vector3.down * Screen.height;
			break;
		}
		_slideFrom = slideIn ? _home - distance : _home;
		_slideTo = slideIn ? _home : _home + distance;

		animationTime = time;
		timeAnimating = -delay;
		isAnimating = true;
		target.localPosition = _slideFrom;
	}

	void Update() {
		if (isAnimating) {
			timeAnimating += frameTime();
			if (timeAnimating < animationTime) {
				if (timeAnimating > 0) {
					target.localPosition = Vector3.Lerp(_slideFrom, _slideTo, timeAnimating / animationTime);
				}
			}
			else {
				isAnimating = false;
				target.localPosition = _slideTo;
				doCallback();
			}
		}
	}
}
