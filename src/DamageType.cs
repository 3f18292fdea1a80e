/*
 * Lists three damage kinds, Single, Multiple and AOE, numbered from zero.
 */
using System;

public enum DamageType
{
	Single = 0,
	Multiple,
	AOE
}
