/*
 * Wraps Enum.GetName: returns the constant's name for val in enumType, or null when no constant
 * has that value.
 */
using UnityEngine;
using System;

//-------------------------------------------------------------------------
// Common helpers for Enums
//-------------------------------------------------------------------------
public class Cast: MonoBehaviour
{
	public static string enumToStr(System.Type enumType, object val)
	{
		return Enum.GetName(enumType,val);
	}
}
