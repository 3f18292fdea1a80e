/*
 * Builds every level's terrain ahead of time and swaps between levels. Initialize loads five
 * terrain materials and two base platforms. InitValues then adds a WorldPosition component and a
 * LevelDataProxy, and for each level builds three combined strips of eight platform prefabs,
 * parked hidden. ChangeLevel hides the current pool, retints the base platforms with the level's
 * material, activates that level's strips and hands them with their lengths to WorldPosition,
 * which lays them out. UpdateState then lets WorldPosition recycle pieces as the player moves.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldGenerator : BasicController
{
    public static Signal<int> onChangeWorld = new Signal<int>();
	private const string PREFAB_NAME = "Prefabs/Environments/Platform";
    private const string TerrainForest = "Prefabs/Environments/Forest_v9/c_terrain";
    private const string TerrainVillage = "Prefabs/Environments/Village/terrain_vill";
    private const string TerrainDesert = "Prefabs/Environments/Desert_v4/c_terrain";
    private const string TerrainCity   = "Prefabs/Environments/City_v3/terrain";
    private const string TerrainGrass  = "Prefabs/Environments/GrassLand_v2/c_terrain";
	
    public LevelDataProxy _levelDataProxy;
    public WorldPosition _worldPosition;
	
	public List<GameObject> platform = new List<GameObject>();
	public List<GameObject> platformPool = new List<GameObject>();
	public List<Material> platformMaterial = new List<Material>();
	
	public List<List<GameObject>> _allPlatformLevels = new List<List<GameObject>>();
	public List<List<float>> _allBoundLengths = new List<List<float>>();
	
	protected GameObject _player;
    protected GameObject _environmentParent;
    
    protected LevelPlatformGroupDO _level;
    protected List<float> _boundLenghts;
    protected int _numberOfInterchanges;
    protected int _numberOfPlatform;
    protected Vector3 _notVisiblePos;
    protected Bounds _currentBounds;
    
    private bool _initialized = false;
    private int _nextLevel;
    private AudioBGMType _bgmType;
    
   
    /// <summary>
    /// Storing the player first means InitValues will not fall back to finding an object named
    /// "Character".
    /// </summary>
    public void Initialize (GameObject player)
    {
        Debug.Log("World Generated");
		_player = player;	
		Initialize ();
    }
    
    public override void Initialize()
    {
        Debug.Log("World Generated");
        
        // A repeat call returns here, although the log line above still prints.
        if (isInitialized) return;
        base.Initialize();
        
        // Base platforms are loaded only when the list is empty, so entries already in it are kept
        // and no further ones are added.
        if(platform.Count==0)
            LoadResources();

        InitValues();

        _initialized = true;
    }
    
    public override void UpdateState()
    {
        _worldPosition.MoveWorld(_player);
    }
    
    public int nextLevel {
        get { return _nextLevel; }
        set { _nextLevel = value; }
    }
    
    public AudioBGMType bgmType 
    {
        get { return _bgmType; }
        set { _bgmType = value; }
    }
    
    private void LoadResources()
    {
        Material platformForestMaterial = (Material)Resources.Load(TerrainForest);
        Material platformVillageMaterial = (Material)Resources.Load(TerrainVillage);
        Material platformDesertMaterial = (Material)Resources.Load(TerrainDesert);
        Material platformCityMaterial = (Material)Resources.Load(TerrainCity);
        Material platformGrassMaterial = (Material)Resources.Load(TerrainGrass);

        // Material index equals level index in ChangeLevelPlatform. The order forest, desert,
        // village, city, grass matches the order of LevelDataProxy's level list.
        platformMaterial.Add(platformForestMaterial);
        platformMaterial.Add(platformDesertMaterial);
        platformMaterial.Add(platformVillageMaterial);
        platformMaterial.Add(platformCityMaterial);
        platformMaterial.Add(platformGrassMaterial);


        // Two base platform instances are made. Each child gets a trigger MeshCollider, and each
        // root gets a CombineChildren component.
        for (int i=0; i < 2; i++)
        {
            GameObject base_Platform_1 = (GameObject)Resources.Load(PREFAB_NAME);
            GameObject InstantiatePlatform = (GameObject)GameObject.Instantiate(base_Platform_1);
            // LoadResources runs before InitValues sets _notVisiblePos, so this position is still
            // the default zero vector.
            InstantiatePlatform.transform.position = _notVisiblePos;

            foreach (Transform child in InstantiatePlatform.transform)
            {
                MeshCollider meshCollider = child.gameObject.AddComponent<MeshCollider>();
                meshCollider.isTrigger = true;
            }
            InstantiatePlatform.AddComponent<CombineChildren>();

            platform.Add(InstantiatePlatform);
        }
    }
    
    private void InitValues()
    {
        _worldPosition = base.gameObject.AddComponent<WorldPosition>().GetComponent<WorldPosition>();
        _worldPosition.Initialize();

		// WorldPosition keeps this same list and rotates its order while recycling.
		// ChangeLevelPlatform loops over every entry, so that order does not matter there.
		_worldPosition.SetPlatformList(platform);

        bgmType = AudioBGMType.Forest;


        _environmentParent = new GameObject("EnvironmentPlatforms");
        // Eight platforms per strip and three strips per level. A forest strip is therefore 8 ×
        // 180 = 1440 long, a desert strip 960, a village strip 2400, and a city or grass strip
        // 800.
        _numberOfPlatform = 8;
        _numberOfInterchanges = 3;
        nextLevel = 0;
        
        _levelDataProxy = new LevelDataProxy();
        _levelDataProxy.Initialize();
        _boundLenghts = new List<float>();
        
        
        
        // One empty list per level, so GenerateAllLevels can add to index l.
        for(int i = 0; i < _levelDataProxy.GetLevels().Count; i ++)
        {
            _allBoundLengths.Add(new List<float>()); 
            _allPlatformLevels.Add(new List<GameObject>());
        }
        
        // Set before GenerateWorld, so every strip is parked at (500,500,500).
        _notVisiblePos = new Vector3(500,500,500);
        
        
        if(_player == null)
            _player = GameObject.Find("Character");    
        
        // CreatPlatform reads the list passed to SetPlatformList above, so that call must come
        // first.
        _worldPosition.CreatPlatform();
        GenerateWorld();
    }
    
    private void GenerateWorld()
    {
        GenerateAllLevels();
        ChangeLevel(0);
    }
    
    /// <summary>
    /// level must be a valid index into both the five materials and _allPlatformLevels (0 to 4).
    /// The pool and the length list are cleared first, so WorldPosition receives only this level's
    /// strips.
    /// </summary>
    public void ChangeLevel (int level)
    {
        DestroyPlatformGOList();
        ChangeLevelPlatform(level);   
        for (int i=0; i < _numberOfInterchanges; i++) 
        {
            GameObject item = _allPlatformLevels[level][i];
            float boundsLength = _allBoundLengths[level][i];
            item.SetActive(true);
            platformPool.Add(item);
            _boundLenghts.Add(boundsLength);
        }
        
        // The same list instances are shared, and WorldPosition reorders them in place as it
        // recycles.
        _worldPosition.SetPlatformAssetList(platformPool, _boundLenghts);
        _worldPosition.CreateWorld();
    }
    
    /// <summary>
    /// For each level, pieces drawn from the group's shuffler are placed end to end from z = 0, so
    /// forest pieces sit at 0, 180, …, 1260. The parent's children are combined while it still sits
    /// at the origin; the parent is then moved to _notVisiblePos and deactivated.
    /// </summary>
    private void GenerateAllLevels()
    {
        for (int l=0; l < _levelDataProxy.GetLevels().Count; l++)
        {
            _level = _levelDataProxy.GetLevels()[l];

            for (int j =0; j < _numberOfInterchanges; j++)
            {
               float platformLength = 0;
               GameObject controlerPlatform = new GameObject("PlatformParent");
               GameObject[] everyPlatform = new GameObject[_numberOfPlatform];
               Vector3 pos = Vector3.zero;
                
                for (int i=0; i < _numberOfPlatform; i++) 
                {
                    PlatformDO platformDO = _level.GetNextPlatform();
                    GameObject GO = (GameObject)Resources.Load(platformDO.prefabName);
          
                    GameObject InstantiatePlatform = (GameObject)GameObject.Instantiate (GO);
                    InstantiatePlatform.transform.position = pos;
                    
                    InstantiatePlatform.transform.parent = controlerPlatform.transform;
                    controlerPlatform.isStatic = true;
                    // The strip parent takes the layer of the instantiated pieces, so its combined
                    // mesh stays on their layer.
                    controlerPlatform.layer = InstantiatePlatform.layer;
                    
                    platformLength += platformDO.boundsLength;
                    everyPlatform[i] = InstantiatePlatform;
                    pos.z += platformDO.boundsLength;
                }
                
                CombineChildren combine = controlerPlatform.AddComponent<CombineChildren>();
                combine.ForceMake();
                controlerPlatform.transform.position = _notVisiblePos;
                
                controlerPlatform.transform.parent = _environmentParent.transform;
                
                controlerPlatform.SetActive(false);
                _allPlatformLevels[l].Add(controlerPlatform);
                // Each strip's total length is added at the same index as the strip itself, so
                // _allPlatformLevels and _allBoundLengths stay parallel.
                _allBoundLengths[l].Add(platformLength);
                
            }
        }
    }
    
    /// <summary>
    /// Applies the level's material to every child renderer of each base platform, and to the root
    /// as well when the root has a renderer.
    /// </summary>
    private void ChangeLevelPlatform(int level)
    {
        for (int i = 0; i < platform.Count; i++)
        {
            foreach(Transform child in platform[i].transform)
            {
                child.renderer.material = platformMaterial[level];
            }
            if (platform[i].renderer != null)
            {
                platform[i].renderer.material = platformMaterial[level];
            }
        }
    }

    
    /// <summary>
    /// The strips are deactivated, not destroyed, and stay in _allPlatformLevels for reuse.
    /// Clearing both lists together keeps them parallel.
    /// </summary>
    private void DestroyPlatformGOList()
    {
        foreach(GameObject item in platformPool)
        {
            item.SetActive(false);          
        }
        platformPool.Clear();
        _boundLenghts.Clear();
    }
    
    
    
}
