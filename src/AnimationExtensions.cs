/*
 * Coroutine helpers for the legacy Animation component that start a clip and then yield each frame
 * until nothing plays or the component is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AnimationExtensions
{
	public static IEnumerator WhilePlaying(this Animation animation, string animationName)
	{
		animation.PlayQueued(animationName, QueueMode.PlayNow);
		// isPlaying covers every clip on the component, so the wait lasts until all of them stop.
		do
		{
			yield return null;
		} while (animation != null && animation.isPlaying);
	}

	public static IEnumerator WhileCrossFading(this Animation animation, string animationName)
	{
		// The fade time is a fifth of the clip length, e.g. a 1.5 s clip cross-fades over 0.3 s.
		animation.CrossFadeQueued(animationName, animation[animationName].length * 0.2f, QueueMode.PlayNow);
		do
		{
			yield return null;
		} while (animation != null && animation.isPlaying);
	}

	public static IEnumerator WhileCrossFading(this Animation animation, string animationName, float fadeLength)
	{
		animation.CrossFadeQueued(animationName, fadeLength, QueueMode.PlayNow);
		do
		{
			yield return null;
		} while (animation != null && animation.isPlaying);
	}

	public static IEnumerator WhileCrossFading(this Animation animation, string animationName, float fadeLength, QueueMode mode)
	{
		animation.CrossFadeQueued(animationName, fadeLength, mode);
		do
		{
			yield return null;
		} while (animation != null && animation.isPlaying);
	}
}
