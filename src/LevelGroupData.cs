/*
 * Holds four lists of level data: terrain, background, QTE obstacle and level type. The
 * constructor creates each list empty, and only the matching add method grows it.
 */
using System.Collections.Generic;

public class LevelGroupData
{
	List<TerrainObject> _terrainData;
	List<BackgroundObject> _backgroundData;
    List<QTEObstacleObject> _QTEData;
    List<LevelType> _levelDataType;	
	
	public LevelGroupData()
	{
		_terrainData = new List<TerrainObject>();
		_backgroundData = new List<BackgroundObject>();
        _QTEData = new List<QTEObstacleObject>();
        _levelDataType = new List<LevelType>();
	}
	
	public void addTerrainData(TerrainObject terrain)
	{
		_terrainData.Add(terrain);
	}
	
	/// <summary>
	/// Returns the stored list itself, not a copy, so every caller sees and can change the same
	/// entries; the other getters work the same way.
	/// </summary>
	public List<TerrainObject> getTerrain()
	{
		return _terrainData;	
	}
	
	public void addBackgroundData(BackgroundObject background)
	{
		_backgroundData.Add(background);
	}
	
	public List<BackgroundObject> getBackground()
	{
		return _backgroundData;	
	}

    public void addLevelType(LevelType type)
    {
        _levelDataType.Add(type);
    }
    
    public List<LevelType> getLevelType()
    {
        return _levelDataType;    
    }

    public void addQTEObstacle(QTEObstacleObject data)
    {
        _QTEData.Add(data);
    }

    public List<QTEObstacleObject> getQTEObstacle()
    {
        return _QTEData;
    }
}
