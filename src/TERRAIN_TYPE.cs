/*
 * Three terrain kinds numbered in declaration order: SNOW 0, GALAXY 1 and HELL 2.
 */
using UnityEngine;

public enum TERRAIN_TYPE
{
	SNOW,
	GALAXY,	
	HELL
	
};
