/*
 * Places random obstacle prefabs on the child platforms of its GameObject, then hides and re-shows
 * them according to stage and enemy health. Initiliaze derives a difficulty threshold from the
 * stage, loads the level's prefabs and sets up the QTEObstacleGenerator on the same GameObject.
 * GenerateObstacle fills one list per platform, and SetLevelObstacle hides obstacles in lists
 * longer than the threshold. GetEnemyLife raises a one-shot flag when health enters a new band,
 * and OnUpdate consumes that flag to re-enable some hidden obstacles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstacleGenerator2 : MonoBehaviour
{
    GameObject[] obstaclePrefabs;
    string levelstring;

    private List<GameObject> _qtePrefabs = new List<GameObject>();

    private List<GameObject> _ammoGO = new List<GameObject>();
    private List<int> _intlist = new List<int>();

    /// <summary>
    /// One inner list per child platform, in child order. A list is added even for a platform that
    /// gets no obstacles, so index i always matches the i-th child.
    /// </summary>
    private List<System.Collections.Generic.List<GameObject>> _obstacleList = new List<System.Collections.Generic.List<GameObject>>();

    private LevelProxyDO _levelProxyDO;
    private LevelType _level;
    private Transform _player;

    private int maxObstacleNum;
    private int numRows = 5;
    private int count = 12;
    private float sizeSpace = 85;

    private int ammocnt = 0;

    private int _qteNumRows = 2;
    private int _qteCount = 1;

    private int o_index = 0;
    private int t_index = 0;

    private int min_obstacle = 2;
    private int current_stage;

    /// <summary>
    /// GetEnemyLife sets show_obstacle, and OnUpdate clears it after one ShowLevelObstacles call.
    /// once stops GetEnemyLife from raising it again within the same health band.
    /// </summary>
    private bool show_obstacle = false;
    private bool show_once = true;
    private bool once = true;

    private int max_level = 5;

    private AmmoGenerator _ammoGenerator;

    private int obstacle_count = 0;

    private QTEObstacleGenerator _qteObstacleGenerator;

    /// <summary>
    /// The stage is set first so that min_obstacle is known. InitializeVal must run before
    /// LoadResources because it sizes the prefab array that LoadResources fills. When Skillz is
    /// active, its stage replaces the one passed in.
    /// </summary>
    public void Initiliaze(LevelProxyDO levelProxyDO, LevelType level, Transform player, int stage)
    {
        _levelProxyDO = levelProxyDO;
        _level = level;
        _player = player;
        if (Skillz.Active) {
            stage = Skillz.Game.Stage;
        }
        set_current_stage(stage);
        InitializeVal();
        LoadResources();
    }


    private void InitializeVal()
    {
        // Levels are numbered from 1, so level value 1 reads entry 0.
        maxObstacleNum = _levelProxyDO.GetLevelOsbtacle()[(int)_level - 1].getObstacles().Count;
        obstaclePrefabs = new GameObject[maxObstacleNum];
        _qteObstacleGenerator = gameObject.GetComponent<QTEObstacleGenerator>();
        _qteObstacleGenerator.Initialize(_levelProxyDO, _level, _player);
    }

    private void LoadResources()
    {
        for (int i = 0; i < maxObstacleNum; i++) {
            string path = _levelProxyDO.GetLevelOsbtacle()[(int) _level - 1].getObstacles()[i].obstaclePath;
            obstaclePrefabs[i] = Resources.Load(path) as GameObject;
        }
    }
    /// <summary>
    /// Shuffles the list in place by swapping each tail slot with a random earlier slot. The
    /// integer Random.Range excludes its upper bound, so index falls in 0..remaining-1 and the
    /// modulo leaves it unchanged. Returns the list it was given.
    /// </summary>
    List<int> shuffleInt(List<int> list) {
        int remaining = list.Count;
        for (int i = 0; remaining > 1; remaining--, i++) {
            var index = Random.Range(0, remaining) % remaining;
            var temp = list[index];
            list[index] = list[remaining - 1];
            list[remaining - 1] = temp;
        }
        return list;
    }
    private IEnumerator EnableAfter(List<GameObject> gs, float f) {
        yield return new WaitForSeconds(f);
        for (int i = 0; i < gs.Count; i++) {
            gs[i].renderer.enabled = true;
            gs[i].collider.enabled = true;
        }
    }
    /// <summary>
    /// For every platform that has a hidden obstacle, re-enables indices 0 through obstacle_count
    /// of that platform. Obstacles more than 700 units from the player appear at once, and nearer
    /// ones appear after 3 seconds through EnableAfter. Example: obstacle_count 1 restores the
    /// first two obstacles.
    /// </summary>
    private void ShowLevelObstacles()
    {
        Debug.Log("SHOW ONCE ----------------->" + Time.time);
        List<GameObject> GrayOutObstacleList = new List<GameObject>();
        for (int i = 0; i < _obstacleList.Count; i++) {
            for (int o = 0; o < _obstacleList[i].Count; o++) {
                if (_obstacleList[i][o].renderer.enabled == false) {
                    for (int j = 0; j <= obstacle_count; j++) {
                        if (_obstacleList[i].Count > j && _obstacleList[i][j] != null) {
                            
                            if (Mathf.Abs(Vector3.Distance(_player.transform.position, _obstacleList[i][j].transform.position)) > 700) {
                                _obstacleList[i][j].renderer.enabled = true;
                                _obstacleList[i][j].collider.enabled = true;
                            }
                            else {
                                GrayOutObstacleList.Add(_obstacleList[i][j]);
                            }
                        }
                    } 
                }
            }
        }
        StartCoroutine(EnableAfter(GrayOutObstacleList, 3));
    }
    /// <summary>
    /// Called once per frame by its owner. The show_once latch lets a raised show_obstacle run
    /// ShowLevelObstacles a single time, and the latch rearms once the flag is false.
    /// </summary>
    public void OnUpdate() {

        _qteObstacleGenerator.UpdateQTE(); 
        
        if (show_obstacle) {
            if (show_once) {
                ShowLevelObstacles();
                show_once = false;
                show_obstacle = false;
            }
        }
        else
            show_once = true;
    }

    public void GenerateObstacle()
    {
        _qteObstacleGenerator.GenerateAmmo();
        foreach (Transform platform in transform.transform) {
            _obstacleList.Add(new List<GameObject>());
            t_index = _obstacleList.Count - 1;
            Debug.Log ("Terrain Count" + t_index);
            //platform gameObject don't have render component
            if (platform.renderer == null)
                 continue;

            var platformOriginalLocX = platform.renderer.bounds.min.x;
            var platformOriginalLocZ = platform.renderer.bounds.min.z;
            var platformBoundsX = platform.renderer.bounds.size.x;
            var platformFrontZ = platform.renderer.bounds.size.z;
            // There is about a 49% chance per platform that the next ammo object is moved onto
            // that platform, 15 units above its position.
            bool shouldExecute = false || UnityEngine.Random.Range(0,100) < 49;
            if (shouldExecute && ammocnt < _ammoGO.Count) {
                _ammoGO[ammocnt].transform.parent = platform;
                
                _ammoGO[ammocnt].transform.position = new Vector3(platform.position.x, platform.position.y + 15, platform.position.z);
                
                ammocnt++;
            }
            //create a grid of platform
            float sliceSize = platformFrontZ / numRows;
            // The platform depth is split into numRows slices. The loop starts at 1, so the front
            // slice never gets obstacles; with 5 rows that leaves 4 candidate rows, each used with
            // a 70% chance.
            for (int i = 1; i < numRows; i++) {
                bool shouldCreateObstacle = UnityEngine.Random.Range(0, 10) < 7;
                if (!shouldCreateObstacle) continue;
                float startObst = platformOriginalLocX;

                float remainWidth = platformBoundsX;
                // Walks across the width in steps of sizeSpace (85), and each step spawns one
                // random prefab with a 70% chance. Example: a width of 340 gives 4 steps.
                while(remainWidth > 0) {
                    GameObject obstacle = obstaclePrefabs[UnityEngine.Random.Range(0, obstaclePrefabs.Length)];
                    var sliceSpace = sizeSpace;

                    // Width is used up before the spawn check, so a skipped step still advances.
                    // It also means the first x offset is already 85, plus a random gap of up to
                    // 100.
                    remainWidth -= sliceSpace;
                    bool shouldCreateStandard = UnityEngine.Random.Range(0, 10) < 7;
                    if (!shouldCreateStandard){
                        continue;
                    }
                    var space_first = UnityEngine.Random.Range(0f, 100f);
                    var space_second = UnityEngine.Random.Range(0f, 50f);

                    var _obstacle = Object.Instantiate(obstacle) as GameObject;
                    _obstacle.transform.parent = platform;


                    // The obstacle keeps the prefab's own y, and z lands in row i with up to 50
                    // units of jitter.
                    _obstacle.transform.position = new Vector3(startObst + (platformBoundsX - remainWidth + space_first), _obstacle.transform.position.y, platformOriginalLocZ + i * sliceSize + space_second);

                    _obstacleList [t_index].Add (_obstacle);

                    o_index++;
                }
            }
            //Generate QTE
            
            bool shouldCreateQte = UnityEngine.Random.Range(0, 100) < 40;
            // There is a 40% chance per platform that a QTE obstacle is requested for it.
            if (shouldCreateQte) {
                _qteObstacleGenerator.GenerateQTEObstacle(platform, sizeSpace);
            }
            o_index = 0;
        }
      
    }
    /// <summary>
    /// Adds current_stage to min_obstacle, capped at max_level. Starting from 2, current_stage 2
    /// gives 4 and current_stage 4 gives 5.
    /// </summary>
    private void set_level_difficulty() {
        if (min_obstacle + current_stage < max_level + 1)
            min_obstacle = min_obstacle + current_stage;
        else
            min_obstacle = max_level;
        Debug.Log("min_obstacle: " + min_obstacle + " current_stage : " + current_stage);
    }
    /// <summary>
    /// For each list longer than min_obstacle, schedules hiding of indices 0 to Count-2, so the
    /// last obstacle in that list stays visible. The shuffle only changes the order of the
    /// scheduled calls.
    /// </summary>
    public void SetLevelObstacle()
    {
        Debug.Log("min_obstacle: ---------------> " + min_obstacle);
        for (int i = 0; i < _obstacleList.Count; i++) {
            bool shouldExecute = false || _obstacleList[i].Count > min_obstacle;
            if (shouldExecute) {
                var num = _obstacleList[i].Count - 1;
                for (int j = 0; j < num; j++) {
                    _intlist.Add(j);
                }

                List<int> allIndex = shuffleInt(_intlist); 

                for (int o = 0; o < num; o++) {
                    var index = allIndex[o];

                    // The target method is named by a string here, so renaming setActiveAfterFalse
                    // would break this call.
                    static_coroutine.getInstance.DoReflection(this, "setActiveAfterFalse", new object[]{i, index}, 0.1f);

                }
            }
            // _intlist is a shared field, so it is emptied before the next platform reuses it.
            _intlist.Clear();
        }

    }
    public void setActiveAfterFalse(int i, int rand)
    {
        _obstacleList[i][rand].collider.enabled = false;
        _obstacleList[i][rand].renderer.enabled = false;
    }
    /// <summary>
    /// Turns a 0..1 health fraction into a truncated percentage. The range 61–79 maps to
    /// obstacle_count 0, 41–59 maps to 1, and 21–39 maps to 2. Entering a new band rearms once and
    /// raises show_obstacle one time. The exact values 60, 40 and 20, and any value outside the
    /// bands, only rearm. Example: 0.55 becomes 55, which gives obstacle_count 1.
    /// </summary>
    public void GetEnemyLife(float life) {
        int en_life = (int)(life * 100);
        if (en_life < 80 && en_life > 60) {
            if (obstacle_count != 0) once = true;
            obstacle_count = 0;
            if (once) {
                show_obstacle = true;
                once = false;
            }
        }
        else if (en_life < 60 && en_life > 40) {
            if (obstacle_count != 1) once = true;
            obstacle_count = 1;
            if (once) {
                show_obstacle = true;
                once = false;
            }
        }
        else if (en_life < 40 && en_life > 20) {
            if (obstacle_count != 2) once = true;
            obstacle_count = 2;
            if (once) {
                show_obstacle = true;
                once = false;
            }
        }
        else {
            once = true;
        }
    }
    /// <summary>
    /// Destroys descendants of each matrix cell that has children; GetComponentsInChildren includes
    /// the cell itself, which is skipped. Descendants without a renderer are always destroyed.
    /// Rendered ones are destroyed only when their absolute world x is below boundary: with
    /// boundary 50, x = -30 is removed but x = 60 is kept.
    /// </summary>
    public void destroyObstaclesInFrontOfTheCharacters(Transform[,] transMatrix, int rows, int cols, float boundary)
    {
        for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {

                if (transMatrix[r, c].childCount > 0) {
                    Transform[] trans = transMatrix[r, c].GetComponentsInChildren<Transform>();
                    for (int i = 0; i < trans.Length; i++) {
                        //ignore itself
                        if (trans[i] == transMatrix[r, c]) {
                            continue;
                        }

                        //obstacle don't have render
                        if (trans[i].renderer == null){
                            Debug.LogError ("WHO CALLED");

                            Destroy (trans[i].gameObject);
                        }
                        else {
                            var dis = Mathf.Abs(trans[i].position.x);
                            if (dis < boundary) {
                                trans[i].renderer.enabled = false;
                                Debug.LogError ("WHO CALLED");
                                Destroy (trans[i].gameObject);


                                Debug.Log(trans[i] + "; " + dis + "; " + boundary);
                            }
                            
                        }
                    }
                }
            }
        }
    }


    /// <summary> QTE OBSTACLE BEHAVIOR </summary>
    public void SetObjectsEnable(bool enable) {
        _qteObstacleGenerator.SetQTEObstacleEnable(enable);
    }
    /// <summary>
    /// Stages below 6 give current_stage 0. Otherwise stage / max_level, using integer division, is
    /// added, so stage 12 adds 2.
    /// </summary>
    private void set_current_stage(int stage) {
        Debug.Log("stage: " + stage + " (stage / max_level) " + stage / max_level);
        if (stage < 6)
            current_stage = 0;
        else
            current_stage = current_stage + stage / max_level;
        set_level_difficulty();
        Debug.Log("min_obstacle:" + min_obstacle + " current_stage : " + current_stage);
    }


    /// <summary> QTE OBSTACLE CONTROL </summary>
    public void setCurrentQTEObstacle(int val)
    {
        _qteObstacleGenerator.setCurrentIndex(val);
    }

    public void setQteAnimation(string spriteName)
    {
        _qteObstacleGenerator.setAnimation(spriteName);
    }
}
