/*
 * Fades a GameObject's NGUI widgets over animationTime. FadeIn takes the alpha from 0 to 1 and
 * FadeOut from 1 to 0, on the UIPanelAlphas below the object when it has any, else on each widget.
 * FadeToColor takes each widget's colour from what it was at the start to the given colour. The
 * start value is set at once, also when the fade waits for a delay; the end value is set when it
 * ends, and then the callback runs.
 * setAnimation reuses or adds the component, like MoveAnimation.
 */
using UnityEngine;

public class FadeAnimation : CommonAnimation {
	public bool paused;

	FadeType _type;
	Color _color;

	UIPanelAlpha[] _panelAlphas;
	UIWidget[] _widgets;
	Color[] _startColors;

	public static FadeAnimation setAnimation(bool startImmediately, GameObject go, FadeType type, float time
	                                         ,Color color=default(Color), object classPtr=null, string callbackFcn=null
	                                         ,object[] args=null, bool oneShot=false, float delay=0)
	{
		FadeAnimation temp;
		if ((temp = go.GetComponent<FadeAnimation>()) == null) {
			temp = go.AddComponent<FadeAnimation>();
		}
		temp.Initialize();
		temp.setValues(type, time, color);
		if (classPtr != null && callbackFcn != null) {
			temp.addCallBack(classPtr, callbackFcn, args, oneShot);
		}
		if (startImmediately) {
			temp.StartAnimation(true, delay);
		}
		return temp;
	}

	// Starts at once.
	public static FadeAnimation setAnimation(GameObject go, FadeType type, float time, Color color
	                                         ,object classPtr=null, string callbackFcn=null, object[] args=null, bool oneShot=false)
	{
		return setAnimation(true, go, type, time, color, classPtr, callbackFcn, args, oneShot, 0);
	}

	public void setValues(FadeType type, float time, Color color=default(Color)) {
		_type = type;
		animationTime = time;
		_color = color;
	}

	public void setTime(float time) {
		animationTime = time;
	}

	// false ends the fade at once: end value, then the callback.
	public void StartAnimation(bool flag=true, float delay=0) {
		if (flag == false) {
			endAnimation();
			return;
		}
		findWidgets();
		timeAnimating = -delay;
		isAnimating = true;
		apply(0);
	}

	void Update() {
		if (isAnimating && !paused) {
			timeAnimating += frameTime();
			if (timeAnimating < animationTime) {
				if (timeAnimating > 0) {
					apply(timeAnimating / animationTime);
				}
			}
			else {
				endAnimation();
			}
		}
	}

	void endAnimation() {
		if (_widgets == null) {
			findWidgets();
		}
		isAnimating = false;
		apply(1);
		doCallback();
	}

	void findWidgets() {
		_panelAlphas = GetComponentsInChildren<UIPanelAlpha>(true);
		_widgets = GetComponentsInChildren<UIWidget>(true);
		_startColors = new Color[_widgets.Length];
		for (int i = 0; i < _widgets.Length; i++) {
			_startColors[i] = _widgets[i].color;
		}
	}

	void apply(float percent) {
		if (_type == FadeType.FadeIn || _type == FadeType.FadeOut) {
			float alpha = (_type == FadeType.FadeIn) ? percent : 1f - percent;
			if (_panelAlphas.Length > 0) {
				foreach (UIPanelAlpha panelAlpha in _panelAlphas) {
					panelAlpha.alpha = alpha;
				}
			}
			else {
				foreach (UIWidget widget in _widgets) {
					widget.alpha = alpha;
				}
			}
		}
		else {
			for (int i = 0; i < _widgets.Length; i++) {
				_widgets[i].color = Color.Lerp(_startColors[i], _color, percent);
			}
		}
	}
}
