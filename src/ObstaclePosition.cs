/*
 * Builds rows of pooled obstacles on a 9 by 9 grid and keeps them cycling ahead of the player.
 * Initialize creates the lists and helper components; SetList and SetObstaclePool replace those
 * lists, so they must be called after it. CreateObstacles picks a lane pattern for each row, draws
 * one obstacle per open lane from the jumpable, destructible and indestructible lists, places the
 * row and merges it into an ObstacleGroup stored in one of five level lists. ChangeObstacleLevel
 * parks the previous level list and lays the new one out ahead of the player, and MoveObstacle
 * sends the front group to the back once the player passes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstaclePosition : MonoBehaviour {

	//Game Configuration
	private const float OBSTACLE_STARTING_POSITION_X = -125f;
	private const float OBSTACLE_STARTING_POSITION_Y = 0f;
	private const float OBSTACLE_STARTING_POSITION_Z = 1000f;
	/// <summary>
	/// GROUND_WIDTH/10 and GROUND_HEIGHT/10 scale the obstacle sizes, so lanes are 22*1.5 = 33
	/// units apart in x and rows are 250*1 = 250 units apart in z.
	/// </summary>
	private const float GROUND_WIDTH = 15f;
	private const float GROUND_HEIGHT = 10f;
	private const int GRIDSIZE_X = 9;
	private const int GRIDSIZE_Y = 9;
	private const int OBSTACLE_SIZE_X = 22;
	private const int OBSTACLE_SIZE_Z = 250;

	private List<GameObject> _jumpable;
	private List<GameObject> _destructible;
	private List<GameObject> _inDestructible;
	private List<bool> _sPatternHolder;
	private List<bool> _dPatternHolder;
	private List<bool> _tPatternHolder;
	private List<bool> _patternList;
	private List<List<bool>> _patternChecker;
	private List<bool> _ammoList;
	private List<ObstacleType> _obstacleType;
	private List<ObstaclePattern> _obstaclePatternList;
	/// <summary>
	/// Holds one list per grid row y, containing the obstacles pulled for that row in the order
	/// they were generated.
	/// </summary>
	private List<List<GameObject>> _obstaclePool;
	private List<GameObject> _obstacleGroup;
	/// <summary>
	/// Holds five lists of merged row groups, one for each level 0 to 4; index 0 of a list is the
	/// group MoveObstacle checks next.
	/// </summary>
	private List<List<GameObject>> _obstacleLevel;
	private Shuffler _shuffler;
	private ObstacleList _obstacleList;
	private Obstacle _obstacle;
	private AmmoGenerator _ammoGenerator;
	private GameObject _player;

	private Vector3 _initObstalcePos;
	private Vector3 _setObstaclePos;
	private Vector2 _obstaclePos;

	private float _playerPos;
	/// <summary>
	/// Holds the number of true lanes in the current row pattern; FilterObstacle places the row
	/// once that many obstacles are pooled.
	/// </summary>
	private int _counter;
	/// <summary>
	/// Holds the row slot in z; it ends at 8 after a layout and grows by one each time a group is
	/// recycled.
	/// </summary>
	private int _positionY;
	private int _level;
	/// <summary>
	/// Holds the level given to CreateObstacles; at level 2, TRIPLE patterns use the double holder
	/// instead.
	/// </summary>
	private int _fiterLevel;
	/// <summary>
	/// Set to 4 while level 4 is shown, so the next level change knows to park list 4.
	/// </summary>
	private int _prevLevel;
	/// <summary>
	/// The z origin used by newObstaclePos, set by PlaceAgainObstacle relative to the player.
	/// </summary>
	private Vector3 _initialpos;

	private bool _isShuffling;

	/// <summary>
	/// Call after Initialize, which overwrites these with empty lists. GenerateObstacles reads
	/// index 0 of the chosen list, so each list must be non-empty when CreateObstacles runs.
	/// </summary>
	public void SetList(List<GameObject> jumpable, List<GameObject> destructible, List<GameObject> inDestructible){
		_jumpable = jumpable;
		_destructible = destructible;
		_inDestructible = inDestructible;
	}

	/// <summary>
	/// The pool given here needs indexes 0 to 4, because CreateObstacles and ChangeObstacleLevel
	/// index level lists up to 4.
	/// </summary>
	public void SetObstaclePool(List<List<GameObject>> pool){
			_obstacleLevel = pool;
	}

	public void SetPlayer(GameObject player){
		_player = player;
	}

	public void Initialize(){
		// The lists must exist before InitializeValues fills them from the ObstacleList component
		// and appends the five level lists.
		InitializeLists ();
		InitializeValues ();
	}

	private void InitializeLists(){

		_obstacleList = gameObject.AddComponent<ObstacleList>();
		_shuffler = gameObject.AddComponent<Shuffler>().GetComponent<Shuffler>();

		_jumpable = new List<GameObject>();
		_destructible = new List<GameObject>();
		_inDestructible = new List<GameObject>();

		_sPatternHolder = new List<bool>();
		_dPatternHolder = new List<bool>();
		_tPatternHolder = new List<bool>();

		_patternList = new List<bool>();
		_patternChecker = new List<List<bool>>();
		_ammoList = new List<bool>();
		_obstacleLevel = new List<List<GameObject>>();
		_obstaclePool = new List<List<GameObject>>();

		_obstacleType = new List<ObstacleType>();
		_obstaclePatternList = new List<ObstaclePattern>();
		_obstacleGroup = new List<GameObject>();
	}

	private void InitializeValues(){

		_obstacleType = _obstacleList.getObstacleType();
		_sPatternHolder = _obstacleList.getSingleObstacleList();
		_dPatternHolder = _obstacleList.getDoubleObstacleList();
		_tPatternHolder = _obstacleList.getTripleObstacleList();
		_ammoList = _obstacleList.getAmmoList();

		_initObstalcePos = new Vector3 (0.0f, 0.0f, 0.0f);
		_setObstaclePos = new Vector3 (0.0f, 0.0f, 0.0f);
		_obstaclePos = new Vector2 (0.0f, 0.0f);

		_counter = 0;
		_positionY = 0;
		_isShuffling = false;

		_ammoGenerator = gameObject.AddComponent<AmmoGenerator>().GetComponent<AmmoGenerator>();
		_ammoGenerator.Initialize();

		// Creates one list for each level 0 to 4; CreateObstacles and ChangeObstacleLevel index
		// these directly.
		for(int i=0;i<5;i++){
			_obstacleLevel.Add(new List<GameObject>());
		}
	}

	private Vector3 ObstacleInitialPosition(){

		// This fixed point (-125, 0, 1000) is the grid origin for the first layout; later layouts
		// use newInitialPos instead.
		_initObstalcePos.Set (OBSTACLE_STARTING_POSITION_X, OBSTACLE_STARTING_POSITION_Y, OBSTACLE_STARTING_POSITION_Z);
		return _initObstalcePos;
	}

	private Vector3 SetObstaclePosition(Vector2 gridPos){

		Vector3 initPos = ObstacleInitialPosition ();
		// Both ranges have equal bounds, so both offsets come out 0 and obstacles sit exactly on
		// grid points.
		float subValY = Random.Range(0,0);
		float subValX = Random.Range(0.0f,0.0f);
		// Example: lane 4 in row 2 gives x = -125 + 4*22*1.5 = 7 and z = 1000 + 2*250*1 = 1500; y
		// is set to 0.
		float setPositionX = initPos.x + (gridPos.x + subValX) * OBSTACLE_SIZE_X * (GROUND_WIDTH/10f);
		float setPositionZ = initPos.z + (gridPos.y + subValY) * OBSTACLE_SIZE_Z * (GROUND_HEIGHT/10f);

		_setObstaclePos.Set(setPositionX, 0.0f, setPositionZ);
		return _setObstaclePos;
	}

	private void ShuffleObstaclePattern(){
		// CreateNewObstacleList uses only element 0 after this shuffle, so each row gets a
		// randomly chosen pattern type.
		_obstaclePatternList = _obstacleList.getRowPattern();
		_shuffler.shuffleObstaclePattern(_obstaclePatternList);
	}

	private void SetObstaclePattern(ObstaclePattern pattern, List<bool> list){

		// Assigning list only changes the local parameter. From here on the pattern is
		// _patternList, which refers to the chosen holder itself, so shuffling it also reorders
		// that holder for later rows.
		switch(pattern){
		case ObstaclePattern.SINGLE:
			list = _sPatternHolder;
			break;
		case ObstaclePattern.DOUBLE:
			list = _dPatternHolder;
			break;
		case ObstaclePattern.TRIPLE:
			if(_fiterLevel==2){
			list = _dPatternHolder;
			}else{
			list = _tPatternHolder;
			}
			break;
	}
		_patternList = list;
		_shuffler.shuffleBool(_patternList);
		_shuffler.shuffleBool(_ammoList);

		// If any three neighbouring lanes are true, the pattern is reshuffled and i is stepped
		// back so the check runs again. Counting starts only once the check passes, and the
		// pattern does not change after that, so _counter ends as the number of true lanes. For
		// example, a passing pattern with three true lanes adds 3.
		for(int i=0;i<list.Count;i++){
			if(CheckFilterPattern(_patternList)){
				_shuffler.shuffleBool(_patternList);
				i--;
			}else{
				if(_patternList[i]){
					_counter++;
				}
			}

		}
	}
	/// <summary>
	/// Creates the obstacle rows for the given level.
	/// GRIDSIZE_Y = 9 rows are created, each with GRIDSIZE_X = 9 lanes.
	/// </summary>
	public void CreateObstacles(int level) {

		_fiterLevel = level;
		_playerPos = _player.transform.position.z;
		// Nine rows are appended, but the loop below indexes rows 0 to 8, so the pool must be
		// empty beforehand (see ClearObstaclePool) for each row's count to reach _counter.
		for (int i = 0; i < GRIDSIZE_Y; i++) {
			_obstaclePool.Add(new List<GameObject>());
		}

		// y is used both as the row index into _obstaclePool and as the z grid position, so row y
		// lands at z = 1000 + 250*y.
		for (int y = 0; y < GRIDSIZE_Y; y++) {
			_positionY = y;
			CreateNewObstacleList (y, _positionY, level);
		}

		// Source objects that were never activated for a row are destroyed and removed; objects
		// used in rows stay.
		deleteInActive (_jumpable);
		deleteInActive (_destructible);
		deleteInActive (_inDestructible);
		// Level lists 1 to 4 are shuffled, parked and deactivated, so only list 0 keeps its layout
		// until ChangeObstacleLevel places another list.
		rePositionObstacle (_obstacleLevel [1]);
		rePositionObstacle (_obstacleLevel [2]);
		rePositionObstacle (_obstacleLevel [3]);
		rePositionObstacle (_obstacleLevel [4]);

	}

	/// <summary>
	/// The parameter hides the _player field. When the player is more than 50 units past the front
	/// group of the current level, that group moves to the next row slot behind the others.
	/// Example: with _initialpos.z = 1200, the groups sit at 1200 to 3200 and _positionY is 8; once
	/// the player passes z 1250, the front group moves to 1200 + 9*250 = 3450.
	/// </summary>
	public void MoveObstacle(GameObject _player){

		if(_obstacleGroup!=null){
			if (_player.transform.position.z > (_obstacleLevel [_level] [0].transform.position.z + 50f)) {
				_positionY++;
				RecycleObstacleList (_obstacleLevel [_level], _positionY);
			}
		}
	}

	//Get a random obstacle from the List
	void GenerateObstacles(List<ObstacleType> type, int x, int y, int pos){

		// This is only a default that the switch below replaces; the list is still read at index
		// 0, so it must not be empty.
		GameObject gamObj = _jumpable [0];

		// rand runs from 0 to 99. Values 91 to 99 (9 in 100) pick type index 0 or 1 at random, and
		// every other value picks index 2, so the type list needs at least three entries.
		int rand = Random.Range (0, 100);
		int ctr = 0;

		if (rand > 90) {
			int obs = Random.Range (0, 2);
			ctr = obs;
		} else {
			ctr = 2;
		}

		switch (type [ctr]) {

		case ObstacleType.Jumpable:
			gamObj = _jumpable [0];
			// RecycleObstacle moves the taken object to the end, so the next call takes a
			// different one until the list wraps around.
			RecycleObstacle (_jumpable, gamObj);
			break;

		case ObstacleType.Destructible:
			gamObj = _destructible [0];
			RecycleObstacle (_destructible, gamObj);
			break;

		case ObstacleType.Indestructible:
			gamObj = _inDestructible [0];
			RecycleObstacle (_inDestructible, gamObj);
			break;
	}

		FilterObstacle (gamObj, x, y, pos);

	}

	//Activates the obstacle and stores it in the Obstacle Pool(List)

	private void FilterObstacle(GameObject obstacleGO, int x, int y, int pos){

		obstacleGO.SetActive (true);
		_obstaclePool [y].Add (obstacleGO);

		// Placement waits for the last obstacle of the row; once the row holds _counter objects,
		// all of them are positioned in one pass.
		if (_obstaclePool [y].Count == _counter) {
			PlaceObstacles (_obstaclePool, x, y, pos);
		}

	}

	//Places the obstacles filtered into the position with the game play.

	private void PlaceObstacles(List<List<GameObject>> obstacleList, int x, int y, int posZ){

		Vector3 obstaclePosition;
		int count = 0;

		// count walks the row's pooled obstacles in the order they were added and matches them to
		// true lanes from left to right. Lane a becomes grid x = a, and the row's pos becomes grid
		// y.
		if (_patternList != null) {
			for (int a = 0; a < _patternList.Count; a++) {

				if (_patternList [a] == true) {

					_obstaclePos.Set ((float)a, (float)posZ);
					obstaclePosition = SetObstaclePosition (_obstaclePos);
					//place each object in the pool to the default position
					//the obstacle will be reposition later during the game
					obstacleList[y][count++].transform.position = obstaclePosition;

				}
			}
		}
	}

	private void rePositionObstacle(List<GameObject> typeList){

		//To randomize the obstacle positions
		_shuffler.shuffleObstacleGO (typeList);

		foreach (var go in typeList) {
			// Parked groups sit at (500,500,500), away from the grid, until PlaceAgainObstacle
			// moves and reactivates them.
			go.transform.position = new Vector3 (500.0f, 500.0f, 500.0f);
			go.SetActive (false);
		}
	}

	private void PlaceAmmo(int count, float pos){
		if (_ammoList[count]) {
		}
	}

	/// <summary>
	/// Builds row y: it resets _counter, chooses and filters a lane pattern, pulls one obstacle per
	/// true lane, then parents them under a new ObstacleGroup that goes into the level list. The
	/// pattern needs at least GRIDSIZE_X entries and at least one true lane, because
	/// _obstaclePool[y][0] is read below.
	/// </summary>
	void CreateNewObstacleList(int y, int pos, int level)
	{

		//Used for creating different new obstacle pool for each position/lane
		_counter = 0;

		//Change types of patterns
		ShuffleObstaclePattern ();

		//Set the level of pattern & apply each bool (1,0) value to the lanes
		SetObstaclePattern (_obstaclePatternList [0], _patternList);

		// shuffleObstacleGO moves only inactive entries, so active obstacles keep their places
		// while unused ones are reordered.
		_shuffler.shuffleObstacleGO (_inDestructible);

		//Generate an obstacle for each lane set in the pattern
		for (int i = 0; i < GRIDSIZE_X; i++)
		{
			if(_patternList[i] == true)
			{
				GenerateObstacles(_obstacleType, i, y, pos);
			}
		}

		//Each obstacle will be combined to a row to avoid the draw call
		GameObject obsHolder = new GameObject ();
		obsHolder.name = "ObstacleGroup";

		var ObsPosition = obsHolder.transform.position;
		// The group takes the z of the row's first obstacle and keeps x and y at 0, which is the z
		// that MoveObstacle compares the player against.
		ObsPosition.z = _obstaclePool [y] [0].transform.position.z;
		obsHolder.transform.position = ObsPosition;

		// The group takes the original parent of the children, so it sits where the obstacles were
		// in the hierarchy before they are moved under it.
		foreach (var item in _obstaclePool[y]) {
			obsHolder.layer = item.layer;
			obsHolder.isStatic = true;
			obsHolder.transform.parent = item.transform.parent;
			item.transform.parent = obsHolder.transform;
		}

		//Combine all the obstacles to reduce drawcall
		CombineChildren combine = obsHolder.AddComponent<CombineChildren> ();
		combine.ForceMake();
		// Groups are appended in row order, so for a fresh level list the index matches row y.
		_obstacleLevel [level].Add (obsHolder);
	}

	//Recycles only a single obstacle
	//Remove the previous obstacles and readd them (Recycle)
	private void RecycleObstacle(List<GameObject> obstacleList, GameObject obstacle){
		obstacleList.Remove (obstacle);
		obstacleList.Add (obstacle);
	}

	/// <summary>
	/// Moves the front group to z slot posZ, then rotates it to the end so that index 0 is the next
	/// group MoveObstacle checks.
	/// </summary>
	private void RecycleObstacleList(List<GameObject> obstacleList, float posZ){
		GameObject obs = obstacleList [0];
		_shuffler.shuffleBool (_ammoList);
		obs.transform.position = newObstaclePos (posZ);
		PlaceAmmo (0, newObstaclePos(posZ + 0.5f).z);
		obstacleList.Remove (obs);
		obstacleList.Add (obs);
	}

	//Clears the obstacle pool
	public void ClearObstaclePool(){
		for (int i = 0; i < _obstaclePool.Count; i++) { 

		}
		// Must run before another CreateObstacles, which indexes rows 0 to 8 while appending new
		// rows after any existing ones.
		_obstaclePool.Clear ();
	}

	/// <summary>
	/// Returns true when any three consecutive entries are true. Starts 0 to 6 are checked, so with
	/// nine lanes the last window is 6, 7, 8. For example, lanes 3, 4 and 5 true gives true, while
	/// T,T,F,T,T gives false.
	/// </summary>
	private bool CheckFilterPattern(List<bool> pattern){
		for (int i = 0; i < pattern.Count; i++) {
			if (i <= 6) {
				if (pattern [i] && pattern [i + 1] && pattern [i + 2]) {
					return true;
				}
			}

		}
		return false;
	}

	/// <summary>
	/// Unity defers Destroy to the end of the frame, so activeSelf stays readable. Removal comes
	/// after the loop because changing a list during foreach throws.
	/// </summary>
	private void deleteInActive(List<GameObject> type){
		foreach (var go in type) {
			if (go.activeSelf == false) {
				Destroy (go);
			}
		}
		type.RemoveAll (go => go.activeSelf == false);
	}

	/// <summary>
	/// Needs at least GRIDSIZE_Y groups in the list. Sets the origin 1000 units ahead of the player
	/// and lays out groups 0 to 8 every 250 units; _positionY ends at 8, so the next recycle uses
	/// slot 9.
	/// </summary>
	private void PlaceAgainObstacle(List<GameObject> list){
		_positionY = 0;
		_initialpos = newInitialPos ();
		for (int i = 0; i < GRIDSIZE_Y; i++) {
			_positionY = i;
			GameObject obs = list [i];
			obs.SetActive (true);
			obs.transform.position = newObstaclePos (_positionY);
			PlaceAmmo (i, newObstaclePos(_positionY + 0.5f).z);
		}
	}

	private Vector3 newInitialPos(){
		_initObstalcePos.Set (0.0f, 0.0f, _player.transform.position.z + OBSTACLE_STARTING_POSITION_Z);
		return _initObstalcePos;
	}

	private Vector3 newObstaclePos(float pos){

		// A fractional pos lands between rows; for example, 0.5 gives a z 125 units past slot 0.
		float setPositionZ = _initialpos.z + pos * OBSTACLE_SIZE_Z * (GROUND_HEIGHT/10f);
		_setObstaclePos.Set(_initialpos.x, _initialpos.y, setPositionZ);
		return _setObstaclePos;
	}

	/// <summary>
	/// level must be 0 to 4. The list hidden is normally level - 1, and level 0 hides and re-lays
	/// itself. After level 4, list 4 is hidden whatever the new level is, and _prevLevel goes back
	/// to 0. Example: going from 3 to 4 hides list 3 and sets _prevLevel to 4; then going from 4 to
	/// 0 hides list 4 and lays out list 0.
	/// </summary>
	public void ChangeObstacleLevel(int level){
		_level = level;

		if (level <= 0) {
			if (_prevLevel >= 4) {
				rePositionObstacle (_obstacleLevel [_prevLevel]);
				PlaceAgainObstacle (_obstacleLevel [level]);
				_prevLevel = 0;
			} else {
				rePositionObstacle (_obstacleLevel [level]);
				PlaceAgainObstacle (_obstacleLevel [level]);
			}
		} else {

			if(_prevLevel>=4){
				rePositionObstacle(_obstacleLevel[_prevLevel]);
				PlaceAgainObstacle(_obstacleLevel[level]);
				_prevLevel = 0;
			}else{
				rePositionObstacle(_obstacleLevel[level - 1]);
				PlaceAgainObstacle(_obstacleLevel[level]);
			}
		}
		
		if (level == 4) {
			_prevLevel = 4;
		}
	}

	/// <summary>
	/// Returns the front group of the current level, the same group MoveObstacle measures the
	/// player against.
	/// </summary>
	public GameObject getObstacleHit(){
		return _obstacleLevel [_level] [0].gameObject;
	}
		
}
