/*
 * Collects the obstacles of one level in the order they are added; getObstacles returns the live
 * list rather than a copy.
 */
using System.Collections.Generic;

public class LevelObstacleGroup
{
    private List<ObstacleObject> _obstacleData;
    
    public LevelObstacleGroup()
    {
        _obstacleData = new List<ObstacleObject>();
    }
    
    public void addObstacle(ObstacleObject obstacle)
    {
        _obstacleData.Add(obstacle);
    }
    
    public List<ObstacleObject> getObstacles()
    {
        return _obstacleData;
    }
}
