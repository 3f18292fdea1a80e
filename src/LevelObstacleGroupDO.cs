/*
 * Holds one level's ordered ObstacleDO list. AddObstacle every entry first; then CreateShuffler
 * builds the CardDeck that GetNextObstacle draws from, and that deck stays null until then.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelObstacleGroupDO  
{
	public string levelName = string.Empty;
	private List<ObstacleDO> _obstacles;
	private CardDeck<ObstacleDO> _shuffler;

	public LevelObstacleGroupDO(){
		_obstacles = new List<ObstacleDO> ();
	}

	public void AddObstacle(ObstacleDO obstacles){
		_obstacles.Add (obstacles);
	}

	public List<ObstacleDO> GetObstacles(){
		return _obstacles;
	}

	public void CreateShuffler(){
		_shuffler = new CardDeck<ObstacleDO> (_obstacles);
	}

	public ObstacleDO GetNextObstacle(){
		return _shuffler.GetNext (true);
	}
}
