// Replacement of NGUI (UI library): UITweener, the base of the tweens, and the tweens that the game adds.
// A tween runs over the frames for its duration (game time), hands OnUpdate the share
// done (0 to 1), and turns itself off when done.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor;

	protected abstract void OnUpdate(float factor, bool isFinished);

	void Update()
	{
		mFactor = duration > 0f ? Mathf.Clamp(mFactor + Time.deltaTime / duration, 0f, 1f) : 1f;
		bool isFinished = mFactor >= 1f;
		OnUpdate(mFactor, isFinished);
		if (isFinished) enabled = false;
	}

	// Starts a tween of type T on go (the one it has, or a new one) from the beginning.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.enabled = true;
		return comp;
	}
}

// Tweens the color of the object's widget.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}
}

// The game only adds these (NGUITweening) and gives them no values, so they have nothing to move.
public class TweenPosition : UITweener
{
	protected override void OnUpdate(float factor, bool isFinished) { }
}

public class TweenRotation : UITweener
{
	protected override void OnUpdate(float factor, bool isFinished) { }
}

public class TweenScale : UITweener
{
	protected override void OnUpdate(float factor, bool isFinished) { }
}
