using System;

/**
 * Type of fading to apply to screen
 */
public enum FadeType
{
	FadeIn = 0,
	FadeOut,
	FadeToColor
}
