/*
 * Builds a fixed, in-memory catalogue of resource paths for three levels: forest, desert and
 * cemetery. initialize must run first, because it creates the containers and then fills them
 * through setData. Every builder adds its entries in the order forest, desert, cemetery, so index
 * 0, 1 and 2 of each returned list describe the same level. The getters return the stored lists
 * themselves, so a change one caller makes is seen by all later callers.
 */
using System.Collections.Generic;

public class LevelProxyDO
{
    /// <summary>
    /// These are loop bounds for the obstacle builders. Each loop starts at 1 and stops before the
    /// count, so a count of 12 gives eleven prefabs, ob1 to ob11.
    /// </summary>
    int forest_count = 12;
	int cemetery_count = 13;
	int desert_count = 12;
    

    private LevelGroupData _levelGroupData;
    private List<LevelObstacleGroup> _levelObstacleGroup;
    
    public LevelProxyDO()
    {}
  
    /// <summary>
    /// Initialize
    /// </summary>
    public void initialize()
    {
        // Fresh containers are made on every call, so a second initialize rebuilds the catalogue
        // instead of appending duplicates; lists returned earlier keep their old entries.
        _levelGroupData = new LevelGroupData();
        _levelObstacleGroup = new List<LevelObstacleGroup>();
        setData();
    }

    public List<LevelObstacleGroup> GetLevelOsbtacle()
    {
        return _levelObstacleGroup;
    }

    /// <summary>
    /// Dereferences the store created in initialize, so calling this earlier throws a
    /// NullReferenceException.
    /// </summary>
    public List<TerrainObject> GetLevelTerrain()
    {
       return _levelGroupData.getTerrain();
    }

    public List<BackgroundObject> GetLevelBackground()
    {
        return _levelGroupData.getBackground();
    }

    public List<LevelType> GetLevelType()
    {
        return _levelGroupData.getLevelType();
    }

    public List<QTEObstacleObject> GetQTEObstacle()
    {
        return _levelGroupData.getQTEObstacle();    
    }

    /// <summary>
    /// Each builder writes into the containers made in initialize, so this must run after they
    /// exist.
    /// </summary>
    private void setData()
    {
        setObstacleData();
        setTerrainData();
        setBackgroundData();
        setLevelType();
        setQTEObstacle();
    }
	
   	private void setObstacleData()
	{
			LevelObstacleGroup forest = new LevelObstacleGroup();
			LevelObstacleGroup desert = new LevelObstacleGroup();
			LevelObstacleGroup cementry = new LevelObstacleGroup();
		
		for (int i=1; i<forest_count; i++) {
			
			// The path comes from concatenation: for example, i = 3 gives
			// Prefabs/Floor/Forest/ob3.
			string _dynamiclocation =("Prefabs/Floor/Forest/ob" + i + "");
			ObstacleObject _temp = new ObstacleObject();
			_temp.obstaclePath = _dynamiclocation;
			_temp.type = LevelType.Forest;
			forest.addObstacle(_temp);
		}
		
		for (int i=1; i<desert_count; i++) {
			
			string _dynamiclocation =("Prefabs/Floor/Desert/ob" + i + "");
			ObstacleObject _temp = new ObstacleObject();
			_temp.obstaclePath = _dynamiclocation;	
			_temp.type = LevelType.Desert;
			desert.addObstacle(_temp);
		}
		
		// cemetery_count is 13, so this group gets twelve obstacles, ob1 to ob12, one more than
		// the other two.
		for (int i=1; i<cemetery_count; i++) {
			
			string _dynamiclocation =("Prefabs/Floor/Cemetery/ob" + i + "");
			ObstacleObject _temp = new ObstacleObject();
			_temp.obstaclePath = _dynamiclocation;
			_temp.type = LevelType.Cemetery;
			cementry.addObstacle(_temp);
		}
		
		// The order of adding fixes the group indices: 0 is forest, 1 is desert and 2 is cemetery.
		_levelObstacleGroup.Add(forest);
		_levelObstacleGroup.Add(desert);
		_levelObstacleGroup.Add(cementry);
	}
	
	private void setTerrainData()
	{
		TerrainObject _forestTerrain = new TerrainObject();
		_forestTerrain.terrainPath = "Prefabs/Floor/Forest/Material/c_terrain";
		
		TerrainObject _desertTerrain = new TerrainObject();
		_desertTerrain.terrainPath = "Prefabs/Floor/Desert/Material/c_terrain";
		
		TerrainObject _cemeteryTerrain = new TerrainObject();
		_cemeteryTerrain.terrainPath = "Prefabs/Floor/Cemetery/Material/c_terrain";
		
		_levelGroupData.addTerrainData(_forestTerrain);
		_levelGroupData.addTerrainData(_desertTerrain);
		_levelGroupData.addTerrainData(_cemeteryTerrain);
	}
	
	private void setBackgroundData()
	{
		BackgroundObject _forestBackground = new BackgroundObject();
		_forestBackground.horizonPath = "Prefabs/Floor/Forest/Material/c_horizon";
		_forestBackground.skyPath = "Prefabs/Floor/Forest/Material/c_sky";
		// Same path as the forest entry built in setTerrainData.
		_forestBackground.terrainPath = "Prefabs/Floor/Forest/Material/c_terrain";
		_forestBackground.fogPath = "Prefabs/Floor/Forest/Material/c_fog";
		// Only the cemetery background gets a moon; the other two keep an empty path.
		_forestBackground.moonPath = string.Empty;
		
		BackgroundObject _desertBackground = new BackgroundObject();
		_desertBackground.horizonPath = "Prefabs/Floor/Desert/Material/c_horizon";
		_desertBackground.skyPath = "Prefabs/Floor/Desert/Material/c_sky";
		_desertBackground.terrainPath = "Prefabs/Floor/Desert/Material/c_terrain";
		_desertBackground.fogPath = "Prefabs/Floor/Desert/Material/c_fog";
		_desertBackground.moonPath = string.Empty;
		
		BackgroundObject _cemeteryBackground = new BackgroundObject();
		_cemeteryBackground.horizonPath = "Prefabs/Floor/Cemetery/Material/c_horizon";
		_cemeteryBackground.skyPath = "Prefabs/Floor/Cemetery/Material/c_sky";
		_cemeteryBackground.terrainPath = "Prefabs/Floor/Cemetery/Material/c_terrain";
		_cemeteryBackground.fogPath = "Prefabs/Floor/Cemetery/Material/c_fog";
		_cemeteryBackground.moonPath = "Prefabs/Floor/Cemetery/Material/c_moon";
		
		_levelGroupData.addBackgroundData(_forestBackground);
		_levelGroupData.addBackgroundData(_desertBackground);
		_levelGroupData.addBackgroundData(_cemeteryBackground);
	}

    private void setLevelType()
    {
        _levelGroupData.addLevelType(LevelType.Forest);
        _levelGroupData.addLevelType(LevelType.Desert);
        _levelGroupData.addLevelType(LevelType.Cemetery);
    }

    private void setQTEObstacle()
    {
        // All three levels share one QTE prefab path, but three entries are still added so this
        // list lines up by index with the others.
        QTEObstacleObject _forestQTEObstacle = new QTEObstacleObject();
        _forestQTEObstacle.QTEPath = "Prefabs/QTE/qte_wooden_box";

        QTEObstacleObject _desertQTEObstacle = new QTEObstacleObject();
        _desertQTEObstacle.QTEPath = "Prefabs/QTE/qte_wooden_box";    

        QTEObstacleObject _cemeteryQTEObstacle = new QTEObstacleObject();
        _cemeteryQTEObstacle.QTEPath = "Prefabs/QTE/qte_wooden_box";

        _levelGroupData.addQTEObstacle(_forestQTEObstacle);
        _levelGroupData.addQTEObstacle(_desertQTEObstacle);
        _levelGroupData.addQTEObstacle(_cemeteryQTEObstacle);

    }
}
