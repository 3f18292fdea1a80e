/*
 * Spawns every obstacle prefab once, up front, into per-level pools and hands them to an
 * ObstaclePosition component. Initialize(player) stores the player and runs Initialize, which sets
 * up values and loads the catalogue from LevelObstacleDataProxy. It then instantiates each group's
 * prefabs, tags their children with Obstacle components, parks them inactive and fills
 * _obstaclePool[i] for group i. After setup, UpdateState forwards to MoveObstacle unless paused,
 * and ChangeLevel selects a pool by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleGenerator : BasicController
{
    private const float OBSTACLE_INTERVAL = 1f;

	private ObstaclePosition _obstaclePosition;
	private LevelObstacleDataProxy _levelObstacleDataProxy;
	private LevelObstacleGroupDO _level;

	private ObstacleType obsTypeHolder;
	private ObstaclePattern obsPatttern;

    private GameObject _player;
    private GameObject _parent;
    private GameObject _obsTemp;
    private GameObject _obstacle;

    private List<GameObject> _jumpableObs;
    private List<GameObject> _destructibleObs;
    private List<GameObject> _inDestructibleObs;
	/// <summary>
	/// Holds one inner list per catalogue group, in the proxy's order; inner list i receives group
	/// i's clones in prefab order.
	/// </summary>
	private List<List<GameObject>> _obstaclePool;

    private float _time;
    private int _obsCount;

    private Vector3 _initPos;
    private bool isPaused;
    private bool isEnabled = true;


    /// <summary>
    /// The player must be stored before Initialize runs, because GenerateAllObstacles passes
    /// _player to SetPlayer. isEnabled starts true and nothing in this class changes it.
    /// </summary>
    public void Initialize(GameObject player)
    {
        _player = player;
        if (isEnabled)
        {
            Initialize();
        }
    }

    public override void Initialize()
    {
        // When isInitialized is already set, this returns early instead of spawning a second full
        // set of clones.
        if (isInitialized) return;

        base.Initialize();
        // InitializeValues must come first, because GenerateAllObstacles needs the proxy,
        // _obstaclePosition and the empty pool lists it creates.
        InitializeValues();
        GenerateObstacles();
    }

    public override void UpdateState()
    {
        if (isPaused) return;
        _obstaclePosition.MoveObstacle(_player);
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public void pause()
    {
        isPaused = true;
    }

    public void resume()
    {
        isPaused = false;
    }

    private void InitializeValues()
    {
        _parent = new GameObject("Parent");

		_obsCount = 10;
        _initPos = new Vector3(500, 500, 500);

		_levelObstacleDataProxy = new LevelObstacleDataProxy ();
		_levelObstacleDataProxy.Initialize ();

        _obstaclePosition = gameObject.AddComponent<ObstaclePosition>().GetComponent<ObstaclePosition>();
		_obstaclePosition.Initialize ();

        _jumpableObs = new List<GameObject>();
        _destructibleObs = new List<GameObject>();
        _inDestructibleObs = new List<GameObject>();
		_obstaclePool = new List<List<GameObject>>();

		// Creates one empty list per group, so _obstaclePool[i] exists for every i that
		// GenerateAllObstacles uses.
		for (int i = 0; i < _levelObstacleDataProxy.GetLevels ().Count; i++) {
			_obstaclePool.Add( new List<GameObject> ());
		}

    }

    private void GenerateObstacles()
    {
		GenerateAllObstacles ();
    }


	/// <summary>
	/// level indexes the pools as built from the proxy: 0 to 4 for the five groups.
	/// </summary>
	public void ChangeLevel ( int level ){

		_obstaclePosition.ChangeObstacleLevel (level);

	}

	private void GenerateAllObstacles(){
		GameObject platform;

		platform = new GameObject ("PlatformParent");

		_obstaclePosition.SetPlayer (_player);

		for (int i = 0; i < _levelObstacleDataProxy.GetLevels().Count; i++) {
            Debug.Log("LEVEL COUNT:" + _levelObstacleDataProxy.GetLevels().Count);
            _level = _levelObstacleDataProxy.GetLevels () [i];

			for (int j = 0; j < _level.GetObstacles ().Count; j++) {

                Debug.Log("COUNTER:" + j);
				ObstacleDO obstacleDO = _level.GetObstacles () [j];

                Debug.Log("Name: " + obstacleDO.prefabName + " Count: " + _level.GetObstacles().Count);

				// part1 is null if no prefab exists at prefabName; Object.Instantiate then throws,
				// which stops setup partway through.
				GameObject part1 = (GameObject) Resources.Load( obstacleDO.prefabName );
				GameObject Clone = (GameObject) Object.Instantiate( part1 );

                // Iterating a Transform visits only its direct children. A child whose name
                // contains any listed substring gets Jumpable and every other child gets
                // Indestructible, so no child is tagged Destructible here. Contains is
                // case-sensitive.
                foreach (Transform child in Clone.transform)
                {
                    if (child.name.Contains("Rock") || child.name.Contains("BoneSkull") || child.name.Contains("Haystack1")
                    || child.name.Contains("Haystack2") || child.name.Contains("WaterStation") || child.name.Contains("Vines")
                    || child.name.Contains("Barrel1") || child.name.Contains("Box"))
                    {
                        child.gameObject.AddComponent<Obstacle>().type = ObstacleType.Jumpable;
                    }
                    else
                    {
                        child.gameObject.AddComponent<Obstacle>().type = ObstacleType.Indestructible;
                    }
                }

                // Each clone is parked at _initPos and deactivated before it goes into the pool.
                Clone.transform.position = _initPos;
                Clone.SetActive(false);
                Clone.AddComponent<CombineChildren>().ForceMake();

                Clone.transform.parent = platform.transform;
                _obstaclePool[i].Add(Clone);

			}
		}

        _obstaclePosition.SetObstaclePool(_obstaclePool);
        // Starts on pool 0, the forest group.
        _obstaclePosition.ChangeObstacleLevel(0);
	}
    public GameObject GetObstacleHit()
    {
        return _obstaclePosition.getObstacleHit();
    }
}
