/*
 * Makes an object blink: its NGUI widgets are shown for showTime, then hidden for hideTime, over
 * and over until StartAnimation(false) or until the component is destroyed, which both leave them
 * shown. setAnimation(go, blinksPerSecond) reuses or adds the component and starts it with equal
 * shown and hidden times.
 */
using UnityEngine;

public class BlinkingAnimation : CommonAnimation {
	float _hideTime;
	float _showTime;
	UIWidget[] _widgets;

	public static BlinkingAnimation setAnimation(GameObject go, float blinksPerSecond) {
		BlinkingAnimation temp;
		if ((temp = go.GetComponent<BlinkingAnimation>()) == null) {
			temp = go.AddComponent<BlinkingAnimation>();
		}
		temp.Initialize();
		temp.setTime(0.5f / blinksPerSecond, 0.5f / blinksPerSecond);
		temp.StartAnimation(true);
		return temp;
	}

	public void setTime(float hideTime, float showTime) {
		_hideTime = hideTime;
		_showTime = showTime;
		animationTime = hideTime + showTime;
	}

	public void StartAnimation(bool flag) {
		if (_widgets == null) {
			_widgets = GetComponentsInChildren<UIWidget>(true);
		}
		isAnimating = flag;
		timeAnimating = 0;
		show(true);
	}

	void Update() {
		if (isAnimating && animationTime > 0) {
			timeAnimating = (timeAnimating + frameTime()) % animationTime;
			show(timeAnimating < _showTime);
		}
	}

	void OnDestroy() {
		if (_widgets != null) {
			show(true);
		}
	}

	void show(bool flag) {
		foreach (UIWidget widget in _widgets) {
			widget.enabled = flag;
		}
	}
}
