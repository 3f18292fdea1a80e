/*
 * Builds the fixed catalogue of obstacle groups and hands them out. Initialize fills _levels from
 * GetDefaultLevelObstacleData and wraps that list in a CardDeck; after that, GetNextLevel draws
 * from the deck and GetLevels returns the list itself. GetDefaultLevelObstacleData creates five
 * groups of ten ObstacleDO entries each, giving every entry a prefab path and an ObstacleType. It
 * calls CreateShuffler on each group only after all of that group's entries are added. Initialize
 * must run before the other methods. The order of the returned list is the level index that
 * ObstacleGenerator's pool and its ChangeObstacleLevel(0) call rely on.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Both fields stay null after construction, so an instance can only be used once Initialize has
/// run.
/// </summary>
public class LevelObstacleDataProxy
{
	/// <summary>
	/// Groups in catalogue order: index 0 forest, 1 desert, 2 village, 3 city, 4 grassland.
	/// GetLevels returns this same list object, so a caller that modifies it modifies the proxy's
	/// data too.
	/// </summary>
	private List<LevelObstacleGroupDO> _levels;
	/// <summary>
	/// Built from _levels in Initialize; GetNextLevel draws a group from this deck instead of
	/// indexing _levels.
	/// </summary>
	private CardDeck<LevelObstacleGroupDO> _levelShuffler;

	/// <summary>
	/// The constructor sets nothing, so a new proxy holds no data until Initialize is called.
	/// </summary>
	public LevelObstacleDataProxy (){
	
	}

	/// <summary>
	/// Calling this again builds a fresh set of group objects and a new deck, so groups obtained
	/// earlier are no longer the ones held in _levels.
	/// </summary>
	public void Initialize(){
        _levels = GetDefaultLevelObstacleData();
        // The deck receives the complete five-group list, because GetDefaultLevelObstacleData has
        // already returned it.
        _levelShuffler = new CardDeck<LevelObstacleGroupDO> (_levels);
	}

    /// <summary>
    /// Throws NullReferenceException before Initialize, since _levelShuffler is still null. The
    /// true argument is passed to CardDeck.GetNext unchanged.
    /// </summary>
    public LevelObstacleGroupDO GetNextLevel(){
        return _levelShuffler.GetNext (true);
    }

    /// <summary>
    /// Returns null before Initialize. ObstacleGenerator uses this list to size its pool, with one
    /// sub-list per group, and to walk the groups in order.
    /// </summary>
    public List<LevelObstacleGroupDO> GetLevels(){
        return _levels;
    }

    /// <summary>
    /// Each group follows the same recipe. Create ten ObstacleDO objects, set prefabName to a path
    /// that ObstacleGenerator later passes to Resources.Load, and set OBType. Then add them in
    /// numbered order to a new LevelObstacleGroupDO. Adding a group means repeating this recipe and
    /// adding the group to levels at the end, which also gives ObstacleGenerator one more pool
    /// slot.
    /// </summary>
    protected List<LevelObstacleGroupDO> GetDefaultLevelObstacleData(){

		// Forest group: its types are mixed. Entries 1 and 6 are Jumpable, 2 and 7 Destructible,
		// and 3–5 and 8–10 Indestructible.
		ObstacleDO one = new ObstacleDO();
		one.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle1";
		// OBType is kept on the data object only. ObstacleGenerator sets each spawned child's
		// Obstacle.type from the child's name, not from this value.
		one.OBType = ObstacleType.Jumpable;

		ObstacleDO two = new ObstacleDO();
		two.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle2";
		two.OBType = ObstacleType.Destructible;

		ObstacleDO three = new ObstacleDO();
		three.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle3";
		three.OBType = ObstacleType.Indestructible;

		ObstacleDO four = new ObstacleDO();
		four.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle4";
		four.OBType = ObstacleType.Indestructible;

		ObstacleDO five = new ObstacleDO();
		five.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle5";
		five.OBType = ObstacleType.Indestructible;

		ObstacleDO six = new ObstacleDO();
		six.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle6";
		six.OBType = ObstacleType.Jumpable;

		ObstacleDO seven = new ObstacleDO();
		seven.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle7";
		seven.OBType = ObstacleType.Destructible;

		ObstacleDO eight = new ObstacleDO();
		eight.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle8";
		eight.OBType = ObstacleType.Indestructible;

		ObstacleDO nine = new ObstacleDO();
		nine.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle9";
		nine.OBType = ObstacleType.Indestructible;

		ObstacleDO ten = new ObstacleDO();
		ten.prefabName = "Prefabs/Obstacles/ForestObstacle/ForestObstacle10";
		ten.OBType = ObstacleType.Indestructible;

		// sample1 receives the forest entries in order, so its GetObstacles index j holds
		// ForestObstacle(j+1); for example, index 0 holds ForestObstacle1.
		LevelObstacleGroupDO sample1 = new LevelObstacleGroupDO ();
		sample1.AddObstacle (one);
		sample1.AddObstacle (two);
		sample1.AddObstacle (three);
		sample1.AddObstacle (four);
		sample1.AddObstacle (five);
		sample1.AddObstacle (six);
		sample1.AddObstacle (seven);
		sample1.AddObstacle (eight);
		sample1.AddObstacle (nine);
		sample1.AddObstacle (ten);

		//desert

		ObstacleDO desert1 = new ObstacleDO();
		// Desert group: all ten entries are Jumpable, as are all entries in the village, city and
		// grassland groups below.
		desert1.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle1";
		desert1.OBType = ObstacleType.Jumpable;

		ObstacleDO desert2 = new ObstacleDO();
		desert2.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle2";
		desert2.OBType = ObstacleType.Jumpable;

		ObstacleDO desert3 = new ObstacleDO();
		desert3.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle3";
		desert3.OBType = ObstacleType.Jumpable;

		ObstacleDO desert4 = new ObstacleDO();
		desert4.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle4";
		desert4.OBType = ObstacleType.Jumpable;

		ObstacleDO desert5 = new ObstacleDO();
		desert5.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle5";
		desert5.OBType = ObstacleType.Jumpable;

		ObstacleDO desert6 = new ObstacleDO();
		desert6.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle6";
		desert6.OBType = ObstacleType.Jumpable;

		ObstacleDO desert7 = new ObstacleDO();
		desert7.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle7";
		desert7.OBType = ObstacleType.Jumpable;

		ObstacleDO desert8 = new ObstacleDO();
		desert8.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle8";
		desert8.OBType = ObstacleType.Jumpable;

		ObstacleDO desert9 = new ObstacleDO();
		desert9.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle9";
		desert9.OBType = ObstacleType.Jumpable;

		ObstacleDO desert10 = new ObstacleDO();
		desert10.prefabName = "Prefabs/Obstacles/DesertObstacle/DesertObstacle10";
		desert10.OBType = ObstacleType.Jumpable;

		// sample2, the desert group, ends up at index 1 of the returned list.
		LevelObstacleGroupDO sample2 = new LevelObstacleGroupDO ();
		sample2.AddObstacle (desert1);
		sample2.AddObstacle (desert2);
		sample2.AddObstacle (desert3);
		sample2.AddObstacle (desert4);
		sample2.AddObstacle (desert5);
		sample2.AddObstacle (desert6);
		sample2.AddObstacle (desert7);
		sample2.AddObstacle (desert8);
		sample2.AddObstacle (desert9);
		sample2.AddObstacle (desert10);

		//village

		ObstacleDO village1 = new ObstacleDO();
		// Village entries use the path pattern VillageObstacle/VillageObstacleN, with N from 1 to
		// 10.
		village1.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle1";
		village1.OBType = ObstacleType.Jumpable;

		ObstacleDO village2 = new ObstacleDO();
		village2.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle2";
		village2.OBType = ObstacleType.Jumpable;

		ObstacleDO village3 = new ObstacleDO();
		village3.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle3";
		village3.OBType = ObstacleType.Jumpable;

		ObstacleDO village4 = new ObstacleDO();
		village4.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle4";
		village4.OBType = ObstacleType.Jumpable;

		ObstacleDO village5 = new ObstacleDO();
		village5.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle5";
		village5.OBType = ObstacleType.Jumpable;

		ObstacleDO village6 = new ObstacleDO();
		village6.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle6";
		village6.OBType = ObstacleType.Jumpable;

		ObstacleDO village7 = new ObstacleDO();
		village7.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle7";
		village7.OBType = ObstacleType.Jumpable;

		ObstacleDO village8 = new ObstacleDO();
		village8.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle8";
		village8.OBType = ObstacleType.Jumpable;

		ObstacleDO village9 = new ObstacleDO();
		village9.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle9";
		village9.OBType = ObstacleType.Jumpable;

		ObstacleDO village10 = new ObstacleDO();
		village10.prefabName = "Prefabs/Obstacles/VillageObstacle/VillageObstacle10";
		village10.OBType = ObstacleType.Jumpable;

		// sample3, the village group, becomes index 2.
		LevelObstacleGroupDO sample3 = new LevelObstacleGroupDO ();
		sample3.AddObstacle (village1);
		sample3.AddObstacle (village2);
		sample3.AddObstacle (village3);
		sample3.AddObstacle (village4);
		sample3.AddObstacle (village5);
		sample3.AddObstacle (village6);
		sample3.AddObstacle (village7);
		sample3.AddObstacle (village8);
		sample3.AddObstacle (village9);
		sample3.AddObstacle (village10);

		//city

		ObstacleDO city1 = new ObstacleDO();
		// City entries use CityObstacle/CityObstacleN, all Jumpable.
		city1.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle1";
		city1.OBType = ObstacleType.Jumpable;

		ObstacleDO city2 = new ObstacleDO();
		city2.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle2";
		city2.OBType = ObstacleType.Jumpable;

		ObstacleDO city3 = new ObstacleDO();
		city3.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle3";
		city3.OBType = ObstacleType.Jumpable;

		ObstacleDO city4 = new ObstacleDO();
		city4.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle4";
		city4.OBType = ObstacleType.Jumpable;

		ObstacleDO city5 = new ObstacleDO();
		city5.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle5";
		city5.OBType = ObstacleType.Jumpable;

		ObstacleDO city6 = new ObstacleDO();
		city6.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle6";
		city6.OBType = ObstacleType.Jumpable;

		ObstacleDO city7 = new ObstacleDO();
		city7.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle7";
		city7.OBType = ObstacleType.Jumpable;

		ObstacleDO city8 = new ObstacleDO();
		city8.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle8";
		city8.OBType = ObstacleType.Jumpable;

		ObstacleDO city9 = new ObstacleDO();
		city9.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle9";
		city9.OBType = ObstacleType.Jumpable;

		ObstacleDO city10 = new ObstacleDO();
		city10.prefabName = "Prefabs/Obstacles/CityObstacle/CityObstacle10";
		city10.OBType = ObstacleType.Jumpable;

		// sample4, the city group, becomes index 3.
		LevelObstacleGroupDO sample4 = new LevelObstacleGroupDO ();
		sample4.AddObstacle (city1);
		sample4.AddObstacle (city2);
		sample4.AddObstacle (city3);
		sample4.AddObstacle (city4);
		sample4.AddObstacle (city5);
		sample4.AddObstacle (city6);
		sample4.AddObstacle (city7);
		sample4.AddObstacle (city8);
		sample4.AddObstacle (city9);
		sample4.AddObstacle (city10);

		//grassland

		ObstacleDO grassland1 = new ObstacleDO();
		// Grassland entries use GrasslandObstacle/GrasslandObstacleN, all Jumpable.
		grassland1.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle1";
		grassland1.OBType = ObstacleType.Jumpable;

		ObstacleDO grassland2 = new ObstacleDO();
		grassland2.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle2";
		grassland2.OBType = ObstacleType.Jumpable;

		ObstacleDO grassland3 = new ObstacleDO();
		grassland3.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle3";
		grassland3.OBType = ObstacleType.Jumpable;

		ObstacleDO grassland4 = new ObstacleDO();
		grassland4.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle4";
		grassland4.OBType = ObstacleType.Jumpable;

		ObstacleDO grassland5 = new ObstacleDO();
		grassland5.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle5";
		grassland5.OBType = ObstacleType.Jumpable;

		ObstacleDO grassland6 = new ObstacleDO();
		grassland6.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle6";
		grassland6.OBType = ObstacleType.Jumpable;

		ObstacleDO grassland7 = new ObstacleDO();
		grassland7.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle7";
		grassland7.OBType = ObstacleType.Jumpable;

		ObstacleDO grassland8 = new ObstacleDO();
		grassland8.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle8";
		grassland8.OBType = ObstacleType.Jumpable;

		ObstacleDO grassland9 = new ObstacleDO();
		grassland9.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle9";
		grassland9.OBType = ObstacleType.Jumpable;

		ObstacleDO grassland10 = new ObstacleDO();
		grassland10.prefabName = "Prefabs/Obstacles/GrasslandObstacle/GrasslandObstacle10";
		grassland10.OBType = ObstacleType.Jumpable;

		// sample5, the grassland group, becomes index 4, the last.
		LevelObstacleGroupDO sample5 = new LevelObstacleGroupDO ();
		sample5.AddObstacle (grassland1);
		sample5.AddObstacle (grassland2);
		sample5.AddObstacle (grassland3);
		sample5.AddObstacle (grassland4);
		sample5.AddObstacle (grassland5);
		sample5.AddObstacle (grassland6);
		sample5.AddObstacle (grassland7);
		sample5.AddObstacle (grassland8);
		sample5.AddObstacle (grassland9);
		sample5.AddObstacle (grassland10);

		// Shufflers are created only after every AddObstacle call, so each deck is built from a
		// full ten-entry list. Calling GetNextObstacle on a group before this point would
		// dereference a null _shuffler.
		sample1.CreateShuffler ();
		sample2.CreateShuffler ();
		sample3.CreateShuffler ();
		sample4.CreateShuffler ();
		sample5.CreateShuffler ();

		// The Add order fixes the level index, from sample1 at 0 to sample5 at 4.
		// ObstacleGenerator's pool slot i and ChangeObstacleLevel(i) use this same index.
		List<LevelObstacleGroupDO> levels = new List<LevelObstacleGroupDO> ();
		levels.Add (sample1);
		levels.Add (sample2);
		levels.Add (sample3);
		levels.Add (sample4);
		levels.Add (sample5);

		// Every call builds new objects and a new list; nothing is cached between calls.
		return levels;
    }

}
