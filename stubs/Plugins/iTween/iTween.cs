// Replacement of iTween (tweening library): MoveTo, FadeFrom and Hash as the game calls them. Each call adds an
// iTween component to the target that moves it (or fades its renderers' material alpha) over the frames, with
// "time", "delay" and "easetype", and when done sends "oncomplete" to "oncompletetarget" (default: the target).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuart, easeOutExpo }

	Hashtable args;
	bool isFade;
	bool begun;
	float delay;
	float duration;
	float elapsed;
	EaseType ease = EaseType.easeOutExpo;
	Vector3 fromPosition;
	Vector3 toPosition;
	Renderer[] renderers;
	float fromAlpha;
	float[] toAlphas;

	// Keys are matched whatever their case ("easeType" and "easetype" are the same option).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.toPosition = (Vector3)args["position"];
	}

	// Sets the renderers' alpha to "alpha" at once and tweens it back to what it was.
	public static void FadeFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.isFade = true;
		tween.renderers = target.GetComponentsInChildren<Renderer>();
		tween.fromAlpha = Convert.ToSingle(args["alpha"]);
		tween.toAlphas = new float[tween.renderers.Length];
		for (int i = 0; i < tween.renderers.Length; i++)
		{
			tween.toAlphas[i] = tween.renderers[i].material.color.a;
			tween.SetAlpha(i, tween.fromAlpha);
		}
	}

	static iTween Launch(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		object ease = args["easetype"];
		if (ease is EaseType)
			tween.ease = (EaseType)ease;
		else if (ease != null)
			Enum.TryParse(ease.ToString(), out tween.ease);
		return tween;
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!begun)
		{
			begun = true;
			fromPosition = transform.position;
		}
		else
			elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
		float e = Ease(t);
		if (isFade)
		{
			for (int i = 0; i < renderers.Length; i++)
				if (renderers[i] != null)
					SetAlpha(i, fromAlpha + (toAlphas[i] - fromAlpha) * e);
		}
		else
			transform.position = fromPosition + (toPosition - fromPosition) * e;
		if (t < 1f)
			return;
		Destroy(this);
		object method = args["oncomplete"];
		if (method != null)
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage(method.ToString(), SendMessageOptions.DontRequireReceiver);
		}
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeOutQuart: return 1f - (float)Math.Pow(1f - t, 4);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			default: return t;
		}
	}

	void SetAlpha(int index, float alpha)
	{
		Color c = renderers[index].material.color;
		c.a = alpha;
		renderers[index].material.color = c;
	}
}
