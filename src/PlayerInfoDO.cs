using UnityEngine;
using System;
using System.Collections.Generic;


/* 
	the PlayerInfoDO is group of variables that are needed by the player during the play herself
	these are the the variables that will be initialized everytime the game play starts
	these include: stage, scores for each levels, etc.

	The groups of variables here would drive other proper serive class methods to respond
*/
public class PlayerInfoDO {

	//	Total damage of bullets
	public int totalDamage = 0;	

	//	Current level score of the player.
	//	This determines the score that was gained during the level.
	public int levelScore = 0;


	//	Total score of the player.
	//	This is the sum of the player's damage, distance, etc.
	public int totalScore = 0;

	//	What death type does the player belong to
	public DeathType deathType;

	/**
		Bullets Hit count
		@deprecated		
	*/
	public int hits = 0 ;

	/**
		@deprecated
	*/
	public int bloodDropBonus = 0;

	//  the total distance travelled by the player
	//  one of the factor that determines the final score of the player
	public int totalDistance = 0;

	//	Total time spent by the player
	public int totalTime = 0;

	public int remainingTime;

	public DateTime timeStamp;

	public float enemyLife = 100;

	public float maxLife;
	public bool weaponIsDirty = false;

	//	Cheat will enable powerups to appear
	public bool useCheat = false;

	public Dictionary<string, HitDC> hitDict = new Dictionary<string, HitDC>();

	//	if we should allow the game to start
	public bool canStart = false;

	//  is the wolf dead
	public bool isEnemyDead = false;

	//	is game over?
	public bool isGameOver = false;

	public GameOverType gameOverType = GameOverType.Collision;

	public long FBAppRequestBPBonus = 200;

	public string locale = "English";

	public void Reinit (int stage, int gameFinishedCount){
		enemyLife = (StaticLevelData.getInstance().HPWolfLevel.ContainsKey (stage) ? StaticLevelData.getInstance().HPWolfLevel[stage] : 400) + gameFinishedCount*100;
		maxLife = enemyLife;
		remainingTime = StaticLevelData.getInstance().HPWolfTimeLevel.ContainsKey (stage) ? StaticLevelData.getInstance().HPWolfTimeLevel[stage] : 35;
	}


}
