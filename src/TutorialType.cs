/*
 * Tutorial steps with explicit values 0 to 10, so moving a line keeps each step's number.
 */
using UnityEngine;

public enum TutorialType
{
	Intro				= 0,
	Controls			= 1,
	Obstacle			= 2,
	preQTE				= 3,
	QTEObstacleHit		= 4,
	Bloodpoints			= 5,
	Firing				= 6,
	Booster				= 7,
	Timer				= 8,
	Trophy				= 9,
	TrophyReward		= 10
	
};
