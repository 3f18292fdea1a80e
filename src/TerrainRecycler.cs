/*
 * Keeps a fixed grid of ground tiles under the player by moving whole rows and columns of existing
 * tiles instead of creating new ones. Initialize loads one ground material per level type, builds
 * tiles and obstacles only when this object has no children yet, then indexes the children into
 * _matrix by position. Each OnUpdate moves the rear row forward once the target passes row 1,
 * re-centres the columns on the target's x, and lets the obstacle generator update. _matrix,
 * _locationX and _locationZ must always be shifted together, because every row and column lookup
 * relies on them matching the tile positions.
 */
using UnityEngine;

public class TerrainRecycler : MonoBehaviour {
		public Transform target;
		public GameObject terrainPrefab;
		public int numRows = 7;
		public int numColumns = 7;
		
		/// <summary>
		/// Tiles are indexed as [row, column], with rows stepping along z and columns along x.
		/// _locationX and _locationZ hold each column's x and each row's z in ascending order, and
		/// are shifted together with this matrix.
		/// </summary>
		private Transform[,] _matrix;
		private float[] _locationX;
		private float[] _locationZ;
		private Material[] _groundMaterial;

		private float _spacingX;
		private float _spacingZ;
		
		private Vector3 _lowerLeft;
		
		private LevelType _currentLevel;
		private ObstacleGenerator2 _obGenerator;
		
        private LevelProxyDO _levelProxyDO;
        private LevelType _level;
        private int maxLevel;
		
		// flags for each stage to control whether terrain needs to turn on / off obstacle when the game first starts
		private bool _inTutorial;
        private bool _setInitialEnable;

        /// <summary>
        /// was_show marks that the delayed second obstacle pass in OnUpdate is still pending;
        /// showTimer counts seconds toward it.
        /// </summary>
        private bool was_show;
        private float showTimer;
        private int cur_stage;
		
		
		/// <summary>
		/// Order matters: InitializeVal must run first because it sizes _groundMaterial and sets up
		/// the obstacle generator that GenerateTerrain uses. SetObstacleEnable runs last with
		/// whatever SetInitialObstacleEnable set beforehand, or false if it was never called.
		/// </summary>
		public void Initialize(LevelProxyDO levelProxyDO, LevelType level, bool inTutorial, int stage) {
            _levelProxyDO   = levelProxyDO;
            _level          = level;
            cur_stage       = stage;
            Debug.Log("Terrain initialize "+(int)_level);
            InitializeVal();
            LoadResources();
			
			GenerateTerrain();
			
			if(inTutorial) {
				
			}
			SetObstacleEnable();
		}

        public void Initialize(LevelProxyDO levelProxyDO, LevelType level, int stage = 0)
        {
            Initialize(levelProxyDO, level, false, stage);
		}
		
		// this function is called by other controller
		// these are because stages will be put inside the middle of scene not starting from the beggining
		public void SetInitialObstacleEnable(bool enable) {
			// Arming was_show here makes OnUpdate re-apply the setting once, about two seconds
			// later.
			_setInitialEnable = enable;
            was_show = _setInitialEnable;
        }

        /// <summary>
        /// Walks every descendant with a renderer on every tile and decides by world x distance
        /// from the centre line. With enabling on, visible objects within 0.7 spacing of the centre
        /// (200.2 units at 286) stay shown and get their BoxCollider re-enabled. Otherwise, objects
        /// within 0.2 spacing (57.2 units) and below z 2000 are hidden and lose their collider, so
        /// with enabling on, an already hidden object in that central strip stays hidden.
        /// </summary>
        private void SetObstacleEnable()
        {
            _obGenerator.SetObjectsEnable(_setInitialEnable);
            for (int row = 0; row < numRows; row++)
            {
                for (int col = 0; col < numColumns; col++)
                {
                    if (_matrix[row, col].childCount > 0)
                    {

                        Transform[] gos = _matrix[row, col].GetComponentsInChildren<Transform>();
                        for (int i = 0; i < gos.Length; i++)
                        {
                            if (gos[i] == _matrix[row, col])
                            {
                                continue;
                            }
                            if (gos[i].renderer == null)
                            {
                                continue;
                            }
                            float x = Mathf.Abs(gos[i].position.x);
                            float z = gos[i].position.z;

                            if (_setInitialEnable && gos[i].renderer.enabled)
                            {
                                if (x < _spacingX * 0.7f)
                                {
                                    gos[i].renderer.enabled = true;
                                    if (gos[i].GetComponent<BoxCollider>() == null)
                                    {
                                        continue;
                                    }
                                    if (!gos[i].GetComponent<BoxCollider>().enabled)
                                    {
                                        gos[i].GetComponent<BoxCollider>().enabled = true;
                                    }
                                }
                            }
                            else if (x < _spacingX * 0.2f && z < 2000)
                            {
                                gos[i].renderer.enabled = false;
                                if (gos[i].GetComponent<BoxCollider>() == null)
                                {
                                    continue;
                                }
                                if (gos[i].GetComponent<BoxCollider>().enabled)
                                {
                                    gos[i].GetComponent<BoxCollider>().enabled = false;
                                }
                            }
                        }
                    }
                }
            }
        }
		
		private void InitializeVal()
        {
            // One ground material slot per level type; LoadResources fills them by index.
            maxLevel = _levelProxyDO.GetLevelType().Count;
			_obGenerator = gameObject.GetComponent<ObstacleGenerator2>();
			_obGenerator.Initiliaze(_levelProxyDO, _level, target, cur_stage);
			
			_groundMaterial = new Material[maxLevel];
		}

		
		private void LoadResources() {
            for (int i = 0; i < maxLevel; i++)
            {
                // Resources.Load with an as-cast leaves the slot null when the path is missing or
                // does not hold a Material.
                string temp = _levelProxyDO.GetLevelTerrain()[i].terrainPath;

				_groundMaterial[i] = Resources.Load(temp) as Material;
			}
		}
		

		public void OnUpdate() {
            if (_setInitialEnable && was_show)
            {
                // The timer accumulates only while the pass is pending; once it passes 2 seconds
                // the obstacle pass re-runs once and the pending flag is cleared.
                showTimer += Time.deltaTime;
                if (showTimer > 2.0f)
                {
                    SetObstacleEnable();
                    showTimer = 0.0f;
                    was_show = false;
                }
            }
			// Rows are handled first, then columns, each moving only the tiles the target's new
			// position needs.
			UpdateRows ();
            UpdateColumns();
			
            _obGenerator.OnUpdate();
		}
		
		public void GenerateTerrain() {
			InitTerrainParameters ();

			// Tiles already under this object, such as ones placed in the editor, are reused as
			// they are; only an empty object gets new tiles and obstacles.
			if (transform.childCount == 0) {
                CreateTerrain();
				_obGenerator.GenerateObstacle();
				_obGenerator.SetLevelObstacle();
			}

			// The matrix is rebuilt from the children's positions, so it must run after any tile
			// creation.
			InitMatrix ();
		}
		
		public void CreateTerrain() {
			DestroyAllChildren ();
			
			InitTerrainParameters ();
			for (int row = 0; row < numRows; row++) {
				for(int col = 0; col < numColumns; col++) {
					GameObject go = Instantiate (terrainPrefab) as GameObject;
					// Level types map to the material slot one lower, so level 1 uses slot 0.
					go.transform.renderer.sharedMaterial = _groundMaterial[(int)_level-1];

					Transform t = go.transform;
					t.parent = transform;
					// Tiles are laid out from _lowerLeft, stepping x by spacing for each column index
					// and z for each row index.
					t.localPosition = new Vector3 (_lowerLeft.x + _spacingX * col, 0, _lowerLeft.z + _spacingZ * row);
				}
			}	
		}

        public void GetEnemyLife(float life)
        {
            _obGenerator.GetEnemyLife(life);
        }
		
		
		private void InitTerrainParameters()
        {
			Transform t = terrainPrefab.transform;
			_spacingX = 286f;
			_spacingZ = 286f;
			
			// Centres the columns on x = 0: with 7 columns and 286 spacing, lowerLeftX =
			// -(286*6)/2 = -858, giving columns at -858, -572, ..., 858.
			float lowerLeftX = -(_spacingX * (numColumns - 1)) / 2;
			
			_lowerLeft = new Vector3(lowerLeftX, 0, 0);		
		}
		
		
		private void InitMatrix() {
			_matrix = new Transform[numRows, numColumns];
			_locationX = new float[numColumns];
			_locationZ = new float[numRows];
			
			foreach(Transform t in transform) {
				
				Vector3 pos = t.localPosition;
				// Converts a tile's local position back to grid indices: a tile at x = 286, z =
				// 572 gives col = round((286+858)/286) = 4 and row = round(572/286) = 2. Every
				// direct child must sit on this grid, or the index falls outside the arrays.
				int row = Mathf.RoundToInt((pos.z - _lowerLeft.z) / _spacingZ);
				int col = Mathf.RoundToInt((pos.x - _lowerLeft.x) / _spacingX);
				_matrix[row, col] = t;
				
				_locationX[col] = pos.x;
				_locationZ[row] = pos.z;
			}
		}
		
		// this method is a must to cause in editor mode it does not destory it immediately
		private void DestroyAllChildren() {
			// Only objects that carry a Renderer are collected, so children without one are left
			// in place.
			Renderer[] children = transform.GetComponentsInChildren<Renderer>();
			
			for(int i = 0; i < children.Length; i++) {
				
				if(Application.isEditor && !Application.isPlaying) {
					
					DestroyImmediate(children[i].gameObject);
				}
				else {
					
					Destroy(children[i].gameObject);
				}
			}
		}
		
		private void DebugPrint() {
			for(int r = 0; r < numRows; r++) {
				for(int c = 0; c < numColumns; c++) {
				}
			}
			for(int c = 0; c < numColumns; c++) {
			}
            Debug.Log("==============================");
			for(int r = 0; r < numRows; r++) {
				// Logs each row's current z, which shows whether row recycling keeps the rows in
				// ascending order.
				Debug.Log("Row "+r+" : "+_locationZ[r]);
			}
		}
		
		private void UpdateRows() {
			// Once the target reaches row 1, row 0 is behind it and moves to the front: with rows at
			// 0..1716 and spacing 286, the row at 0 goes to 0 + 286*7 = 2002. At most one row moves per call.
			float targetZ = target.position.z;
			if(targetZ >= _locationZ[1]) {
				float firstRowZ = _locationZ[0];
				float newZ = firstRowZ + _spacingZ * numRows;
				
				for(int c = 0; c < numColumns; c++) {
					
					Transform tempTransform = _matrix[0, c];
					Vector3 pos = tempTransform.localPosition;
					
					for(int r = 1; r < numRows; r++) {
						// Each column slides down one row so the moved tile can take the last row
						// slot.
						_matrix[r - 1, c] = _matrix[r, c];
					}
					
					pos.z = newZ;
					tempTransform.localPosition = pos;
					_matrix[numRows - 1, c] = tempTransform;
				}
				for(int r = 1; r < numRows; r++) {
					_locationZ[r - 1] = _locationZ[r];
				}
				_locationZ[numRows - 1] = newZ;
			}
		}
		
		
		private void UpdateColumns() {
			// Integer division happens before rounding, so 7 columns give centre column 3.
			int centerColumn = Mathf.RoundToInt(_locationX.Length / 2);
			
			float targetX = target.position.x;
			int left = 0;
			int right = _locationX.Length-1;
			
			// Binary search for the pair of neighbouring column positions that brackets the
			// target's x, with medium as the probe. Example with columns at -858..858 and target x
			// = 400: medium 3 fails both bracket tests, so left becomes 3; then medium 4 matches
			// [286, 572] and the grid shifts by one column. The search stops when the probe can no
			// longer move, so a target outside all columns changes nothing.
			while(left >= 0 && right < _locationX.Length) {
				
				int medium = Mathf.RoundToInt((right + left) / 2);
				
				// directly to change the center column
				if(medium - 1 >= 0 && targetX >= _locationX[medium -1] && targetX <= _locationX[medium]) {
					if(medium != centerColumn) {
						ChangeCenterColumn(medium);
					}
					break;
				}
				else if(medium + 1 < _locationX.Length && targetX >= _locationX[medium] && targetX <= _locationX[medium + 1]) {
					if(medium != centerColumn) {
						ChangeCenterColumn(medium);
					}
					break;
				}
				else if(medium > 0 &&  medium < _locationX.Length - 1) {
					if(targetX > _locationX[medium] && left != medium) {
						left = medium;
					}
					else if(targetX < _locationX[medium] && right != medium) {
						right = medium;
					}
					else
						break;
				}
				else
					break;
			}
		}
		
		// index should not be middle or the first and last index
		private void ChangeCenterColumn(int index) {
			// Shifts one column for each step of distance from the centre, so index 5 with centre
			// 3 shifts right twice.
			int centerColumn = Mathf.RoundToInt(_locationX.Length / 2);
			int shifts = Mathf.Abs(centerColumn - index);
			
			if(index > centerColumn) {
				for(int i = 0; i < shifts; i++) {
					ShiftColumnToTheRight();
				}
			}
			else {
				for(int i = 0; i < shifts; i++) {
					ShiftColumnToTheLeft();
				}
			}
		}
		
		private void ShiftColumnToTheRight() {
			// The leftmost column moves past the right edge: -858 + 286*7 = 1144 with the 7 by 7
			// defaults.
			float x = _locationX[0];
			float newX = x + _spacingX * numColumns;
			
			for(int r = 0; r < numRows; r++) {
					
					Transform tempTransform = _matrix[r, 0];
					Vector3 pos = tempTransform.localPosition;
					
					for(int c = 0; c < numColumns - 1; c++) {
						// Every row slides one column left so the moved tile can fill the last
						// column.
						_matrix[r, c] = _matrix[r, c + 1];
					}
					
					pos.x = newX;
					tempTransform.localPosition = pos;
					_matrix[r, numColumns - 1] = tempTransform;
				}
				for(int c = 0; c < numColumns - 1; c++) {
					_locationX[c] = _locationX[c + 1];
				}
				_locationX[numColumns - 1] = newX;
		}
		
		
		private void ShiftColumnToTheLeft() {
			// Mirrors the right shift: the rightmost column moves to 858 - 286*7 = -1144 with the
			// defaults.
			float x = _locationX[_locationX.Length - 1];
			float newX = x - _spacingX * numColumns;
			
			for(int r = 0; r < numRows; r++) {
					
					Transform tempTransform = _matrix[r, numColumns - 1];
					Vector3 pos = tempTransform.localPosition;
					
					for(int c = numColumns - 1; c > 0; c--) {
						_matrix[r, c] = _matrix[r, c - 1];
					}
					
					pos.x = newX;
					tempTransform.localPosition = pos;
					_matrix[r, 0] = tempTransform;
				}
			for(int c = numColumns - 1; c > 0; c--) {
					_locationX[c] = _locationX[c - 1];
				}
				_locationX[0] = newX;
		}
}
