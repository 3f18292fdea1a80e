/*
 * Builds a hard-coded list of five terrain level groups and wraps it in a CardDeck so levels can
 * be drawn one by one. Each group is a set of platform prefab paths, and all platforms in a group
 * share one bounds length. Initialize must run before GetNextLevel or GetLevels, because both rely
 * on the fields it sets. GetLevels returns the live list. Each group's own platform shuffler is
 * created inside GetDefaultLevelsData, so every group returned here is ready for GetNextPlatform.
 */
using System.Collections.Generic;

public class LevelDataProxy
{
    List<LevelPlatformGroupDO> _levels;
    CardDeck<LevelPlatformGroupDO> _levelShuffler;

    public LevelDataProxy()
    {
    }
    
    public void Initialize()
    {
        // The level list must exist before the deck is built from it.
        _levels = GetDefaultLevelsData();
        _levelShuffler = new CardDeck<LevelPlatformGroupDO>(_levels);
    }

    public LevelPlatformGroupDO GetNextLevel()
    {
        // Returns whatever the level deck yields when GetNext is called with true.
        return _levelShuffler.GetNext(true);
    }

    public List<LevelPlatformGroupDO> GetLevels()
    {
        return _levels;
    }

    protected List<LevelPlatformGroupDO> GetDefaultLevelsData()
    {
        PlatformDO prefab1 = new PlatformDO();
        prefab1.prefabName = "Prefabs/Environments/Forest_v9/TerrainForest1";
        // boundsLength is how far along z a platform reaches when WorldGenerator lays pieces end
        // to end. The lengths are 180 for forest, 300 for village, 120 for desert, and 100 for
        // city and grass.
        prefab1.boundsLength = 180;

        PlatformDO prefab2 = new PlatformDO();
        prefab2.prefabName = "Prefabs/Environments/Forest_v9/TerrainForest2";
        prefab2.boundsLength = 180;

        PlatformDO prefab3 = new PlatformDO();
        prefab3.prefabName = "Prefabs/Environments/Forest_v9/TerrainForest3";
        prefab3.boundsLength = 180;

        PlatformDO prefab4 = new PlatformDO();
        prefab4.prefabName = "Prefabs/Environments/Forest_v9/TerrainForest4";
        prefab4.boundsLength = 180;



        // The forest group holds four terrains, and every other group holds three.
        LevelPlatformGroupDO platfromLevel1 = new LevelPlatformGroupDO(); 
        platfromLevel1.AddPlatform(prefab1);   
        platfromLevel1.AddPlatform(prefab2);
        platfromLevel1.AddPlatform(prefab3);
        platfromLevel1.AddPlatform(prefab4);


        PlatformDO prefab5 = new PlatformDO();
        prefab5.prefabName = "Prefabs/Environments/Village/TerrainVillage1";
        prefab5.boundsLength = 300;

        PlatformDO prefab6 = new PlatformDO();
        prefab6.prefabName = "Prefabs/Environments/Village/TerrainVillage2";
        prefab6.boundsLength = 300;

        PlatformDO prefab7 = new PlatformDO();
        prefab7.prefabName = "Prefabs/Environments/Village/TerrainVillage3";
        prefab7.boundsLength = 300;



        LevelPlatformGroupDO platfromLevel2 = new LevelPlatformGroupDO(); 
        platfromLevel2.AddPlatform(prefab5);   
        platfromLevel2.AddPlatform(prefab6);
        platfromLevel2.AddPlatform(prefab7);


        PlatformDO prefab8 = new PlatformDO();
        prefab8.prefabName = "Prefabs/Environments/Desert_v4/TerrainDesert1";
        prefab8.boundsLength = 120;

        PlatformDO prefab9 = new PlatformDO();
        prefab9.prefabName = "Prefabs/Environments/Desert_v4/TerrainDesert2";
        prefab9.boundsLength = 120;

        PlatformDO prefab10 = new PlatformDO();
        prefab10.prefabName = "Prefabs/Environments/Desert_v4/TerrainDesert3";
        prefab10.boundsLength = 120;


        LevelPlatformGroupDO platfromLevel3 = new LevelPlatformGroupDO(); 
        platfromLevel3.AddPlatform(prefab8);   
        platfromLevel3.AddPlatform(prefab9);
        platfromLevel3.AddPlatform(prefab10);



        PlatformDO prefab11 = new PlatformDO();
        prefab11.prefabName = "Prefabs/Environments/City_v3/TerrainCity1";
        prefab11.boundsLength = 100;

        PlatformDO prefab12 = new PlatformDO();
        prefab12.prefabName = "Prefabs/Environments/City_v3/TerrainCity2";
        prefab12.boundsLength = 100;

        PlatformDO prefab13 = new PlatformDO();
        prefab13.prefabName = "Prefabs/Environments/City_v3/TerrainCity3";
        prefab13.boundsLength = 100;

        LevelPlatformGroupDO platfromLevel4 = new LevelPlatformGroupDO();
        platfromLevel4.AddPlatform(prefab11);
        platfromLevel4.AddPlatform(prefab12);
        platfromLevel4.AddPlatform(prefab13);

        PlatformDO prefab14 = new PlatformDO();
        prefab14.prefabName = "Prefabs/Environments/Grassland_v2/TerrainGrass1";
        prefab14.boundsLength = 100;

        PlatformDO prefab15 = new PlatformDO();
        prefab15.prefabName = "Prefabs/Environments/Grassland_v2/TerrainGrass2";
        prefab15.boundsLength = 100;
                
        PlatformDO prefab16 = new PlatformDO();
        prefab16.prefabName = "Prefabs/Environments/Grassland_v2/TerrainGrass3";
        prefab16.boundsLength = 100;

        LevelPlatformGroupDO platfromLevel5 = new LevelPlatformGroupDO();
        platfromLevel5.AddPlatform(prefab14);
        platfromLevel5.AddPlatform(prefab15);
        platfromLevel5.AddPlatform(prefab16);



        
        // create random played decks for each level
        platfromLevel1.CreateShuffler();
        // Each shuffler is created only after all of its group's AddPlatform calls, because
        // GetNextPlatform draws from it.
        platfromLevel2.CreateShuffler();
        platfromLevel3.CreateShuffler();
        platfromLevel4.CreateShuffler();
        platfromLevel5.CreateShuffler();
       
        
        // The order here is forest, desert, village, city, grass. WorldGenerator indexes both its
        // material list and its strips by this same level number, and its materials are added in
        // the same order.
        List<LevelPlatformGroupDO> dataLevel = new List<LevelPlatformGroupDO>();
        dataLevel.Add(platfromLevel1);
        dataLevel.Add(platfromLevel3);
        dataLevel.Add(platfromLevel2);
        dataLevel.Add(platfromLevel4);
        dataLevel.Add(platfromLevel5);

        return dataLevel;
    }
}
