/*
 * Defines three screenshot kinds: GameOver is 0, Distance 1 and EnemyHits 2.
 */
using UnityEngine;


public enum ScreenShotType{
	GameOver = 0,
	Distance,
	EnemyHits
}
