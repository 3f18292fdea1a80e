using UnityEngine;

/**
 *	used to track the number of male/female using the app
 */
public enum FlurryGender
{
	MALE = 0,
	FEMALE = 1
}
