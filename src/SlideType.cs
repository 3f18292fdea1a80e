/*
 * Three slide directions with implicit values: Right 0, Left 1 and Down 2.
 */
using UnityEngine;

public enum SlideType{
	Right,
	Left,
	Down
}
