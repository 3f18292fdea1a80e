using UnityEngine;

/// <summary>
/// Tween the object's alpha.
/// </summary>

[AddComponentMenu("NGUI/Tween/Alpha")]
public class TweenAlpha : UITweener
{
	
	Transform mTrans;
	UIPanelAlpha mPanelAlpha;

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public float alpha
	{
		get
		{			
			return mPanelAlpha.alpha;
		}
		set
		{
	
			mPanelAlpha.alpha = value;
		}
	}

	/// <summary>
	/// Tween's starting value.
	/// </summary>
	
	public float from = 1f;

	/// <summary>
	/// Tween's ending value.
	/// </summary>

	public float to = 1f;

	void Awake () {
		mPanelAlpha = GetComponentInChildren<UIPanelAlpha> ();
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		return comp;
	}
}
