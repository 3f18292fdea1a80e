/*
 * Four transform animation kinds, numbered in declaration order from Scale 0 to Move 3.
 */
using UnityEngine;

public enum TransformAnimationType{
	Scale,
	Alpha,
	Shake,
	Move
}
