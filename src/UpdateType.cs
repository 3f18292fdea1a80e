/*
 * Three update kinds: Save 0, Load 1 and Sync 2, in declaration order.
 */
using UnityEngine;

public enum  UpdateType
{
	Save,
	Load,
	Sync
}
