/*
 * Sets up a level's ground by creating a Floor GameObject and attaching the terrain, obstacle,
 * ammo, QTE and background components to it. It then chooses the level and initializes the
 * recycler and background with it. Initialize(player, inTutorial, stage) must run first, since
 * LoadResources creates the Floor object and LevelProxyDO that InitValues needs. After that,
 * UpdateState drives the recycler and background each frame. The class also controls the level's
 * ambience and drum audio and forwards enemy health and QTE calls.
 */
using UnityEngine;


public class TerrainController : BasicController
{
    private const string GROUND_PREFAB = "Prefabs/Floor/Ground";
    
    private LevelProxyDO _levelProxyDO;
    private TerrainRecycler t_recycler;
    private ObstacleGenerator2 ob_generator;
    private TerrainBackground _terrainBackground;
    private AmmoGenerator _ammoGenerator;

    private GameObject _floor;
    private Transform _target;
    private GameObject _terrain;
    private LevelType _level;
    private Shuffler _shuffler;
    private AudioSource temp_ambience, temp_drums, temp_bgm;

    private bool _initialized;

    private bool _inTutorial;
    private int current_stage;

    public void Initialize(Transform player, bool inTutorial, int stage) {
        _target = player;
        _inTutorial = inTutorial;
        current_stage = stage;
        LoadResources();
        Initialize();  
        instance = this;
    }
    public LevelType getLeveltype {
        get { return _level; }
    }
    public void Initialize(Transform player, int stage) {
        Initialize(player, false, stage);
    }
    /// <summary>
    /// Guarded by isInitialized, so repeat calls do nothing. The separate _initialized flag is set
    /// only here.
    /// </summary>
    public override void Initialize() {
        if (isInitialized) {
            return;
        }
        base.Initialize();

        InitValues();
        _initialized = true;
    }
    /// <summary>
    /// Assigned at the end of Initialize(Transform, bool, int), after setup, so it stays null until
    /// then.
    /// </summary>
    public static TerrainController instance = null;
    public override void UpdateState() {
        t_recycler.OnUpdate();
        _terrainBackground.OnUpdate();
    }

    private void LoadResources() {
        _terrain = Resources.Load(GROUND_PREFAB) as GameObject;
        _floor = new GameObject("Floor");

        _levelProxyDO = new LevelProxyDO();
    }
    private void InitValues() {
        _levelProxyDO.initialize();

        // All generators sit on the same Floor object, which ObstacleGenerator2 depends on when it
        // looks up its QTEObstacleGenerator.
        ob_generator = _floor.AddComponent<ObstacleGenerator2>();
        _floor.AddComponent<TerrainRecycler>();
        _floor.AddComponent<Shuffler>();
        _floor.AddComponent<TerrainBackground>();
        _floor.AddComponent<AmmoGenerator>();
        _floor.AddComponent<QTEObstacleGenerator>();
        t_recycler = _floor.GetComponent<TerrainRecycler>();
        
        _shuffler = _floor.GetComponent<Shuffler>();
        _terrainBackground = _floor.GetComponent<TerrainBackground>();


        t_recycler.terrainPrefab = _terrain;
        t_recycler.target = _target;

        if (Skillz.Active) {
            initSkillzTerrain();
        }
        else {
            // Without Skillz, the level is the first entry of the shuffled level types.
            _level = _shuffler.shuffleLevelType(_levelProxyDO.GetLevelType())[0];
        }
        t_recycler.Initialize(_levelProxyDO, _level, _inTutorial, current_stage);
        _terrainBackground.Initialize(_levelProxyDO, _level, _target.gameObject);
        
    }
    private void initSkillzTerrain()
    {
        // Skillz terrain codes are compared as long values. Any other value falls back to the same
        // shuffled pick that is used without Skillz.
        switch (Skillz.Game.TerrainType) {
            case (long) SkillzManager.TerrainType.CEMETERY:
                _level = LevelType.Cemetery;
                break;
            case (long) SkillzManager.TerrainType.DESERT:
                _level = LevelType.Desert;
                break;
            case (long) SkillzManager.TerrainType.FOREST:
                _level = LevelType.Forest;
                break;
            default:
                _level = _shuffler.shuffleLevelType(_levelProxyDO.GetLevelType())[0];
                break;
        }
    }

    void playBGM(BGMType type) {
        static_audiomanager.getInstance.play_bgm(AudioReference.getInstance.getBGMPath(type));
    }
    AudioSource playSFX(SFXType type, bool loop = false) {
        return static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(type), loop);
    }
    /// <summary>
    /// Starts the ambience and a looping drum sound that match the level, then sets both to half
    /// volume. The bgm source is the AudioSource on the audio manager's g_instance_parent.
    /// </summary>
    public void initializeBGM(bool play = false) {
        if (_level == LevelType.Forest) {
            playBGM(BGMType.BGM_Jungle_Ambience);
            temp_drums = playSFX(SFXType.SFX_Jungle_Drums, true);
        }
        else if(_level == LevelType.Desert){
            playBGM(BGMType.BGM_Desert_Ambience);
            temp_drums = playSFX(SFXType.SFX_Desert_Drums, true);
        }
        else if (_level == LevelType.Cemetery) {
            playBGM(BGMType.BGM_Cemetery_Ambience);
            temp_drums = playSFX(SFXType.SFX_Cemetery_Drums, true);
        }

        temp_bgm = static_audiomanager.getInstance.g_instance_parent.GetComponent<AudioSource>(); 

        temp_bgm.volume = 0.5f;
        temp_drums.volume = 0.5f;
    }
    public void playBGM() {
        temp_bgm.volume = 0.5f;
        temp_drums.volume = 0.5f;
    }
    /// <summary>
    /// Outside the score screen, bgm is set to 2 and the drums are silenced. On the score screen,
    /// bgm is silenced and the drums drop to 0.2. playBGM() restores both to 0.5.
    /// </summary>
    public void pauseBGM(bool scorescreen = false) {
        temp_bgm.volume = !scorescreen ? 2 : 0f;
        temp_drums.volume = !scorescreen ? 0 : 0.2f;
    }

    public void GetEnemyLife(float life) {
        t_recycler.GetEnemyLife(life);
    }
    public void SetInitialObstacleEnable(bool enable) {
        t_recycler.SetInitialObstacleEnable(enable);
    }
    public void setCurrentQTEObstacle(int val) {
        ob_generator.setCurrentQTEObstacle(val);
    }
    public void setQTEAnimation(string spriteName) {
        ob_generator.setQteAnimation(spriteName);
    }
    public LevelType getLevel() {
        return _level;
    }
}
