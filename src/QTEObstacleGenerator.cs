/*
 * Places a fixed pool of quick-time obstacles on moving parent transforms, each with an ammo
 * object 10 units above it, and plays their hit animation. Initialize loads the pool, GenerateAmmo
 * must then fill the ammo list, and only after that can GenerateQTEObstacle claim the next free
 * slot for a parent. UpdateQTE re-places every claimed slot on each call so it follows its parent.
 * The pool, the ammo list, the parent list and the saved offsets share one index per slot.
 * setCurrentIndex picks the slot that setAnimation animates and, given a sprite name, reveals the
 * ammo for.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// QTE obstacle generator.
/// </summary>
public class QTEObstacleGenerator : MonoBehaviour {
	
	#region Variables

	/// <summary>
	/// Clip name looked up on each pooled obstacle's Animation; setAnimation and ResetQTEAnim both
	/// depend on the prefab having it.
	/// </summary>
	private const string HIT_ANIMATION = "hit";
	/// <summary>
	/// Pool size built by LoadResources, so at most ten parents can get an obstacle.
	/// </summary>
	private const int MAX_QTE_COUNT = 10;

	private GameObject _parent;
	private Transform _player;

	private List<Transform> _QTEObstaclePool;
	/// <summary>
	/// Scratch list holding the current parent's collider local positions until a slot is claimed.
	/// </summary>
	private List<Vector3> _childPosition;
	/// <summary>
	/// Offset of each claimed slot from its parent, already shifted by half the tile size in x and
	/// z.
	/// </summary>
	private List<Vector3> _savePosition;
	private List<Transform> _parentPosition;

	private LevelProxyDO _levelProxyDO;
	private LevelType _level;

	private QTEVC qteVC;

	/// <summary>
	/// Set to the pool size in LoadResources; count is both the number of claimed slots and the
	/// next free index.
	/// </summary>
	private int QTECount;
	private int count;
	private int _qteIndex;

	private AmmoGenerator _ammoGenerator;
	private List<GameObject> _ammoList;
	private Vector3 _ammoPos;
	private Camera _renderCam;

	#endregion

	#region Public

	/// <summary>
	/// Initialize the specified QTE obstacle generator.
	/// </summary>
	/// <param name="levelProxyDO">Level proxy DO.</param>
	/// <param name="level">Level.</param>
	/// <param name="player">Player.</param>
	public void Initialize(LevelProxyDO levelProxyDO, LevelType level, Transform player) {

		_levelProxyDO = levelProxyDO;
		_level = level;
		_player = player;

		// Expects an AmmoGenerator on the same GameObject; LoadResources initializes it.
		_ammoGenerator = gameObject.GetComponent<AmmoGenerator>();

		_QTEObstaclePool = new List<Transform>();
		_childPosition = new List<Vector3>();
		_savePosition = new List<Vector3>();
		_parentPosition = new List<Transform>();
		_ammoList = new List<GameObject>();

		_parent = new GameObject("QTEObstacle");
		_ammoPos = new Vector3(0, 10, 0);

		// Keeps the first camera named player_enemy; if none exists _renderCam stays null, and
		// setAnimation dereferences it whenever it gets a sprite name.
		foreach (Camera camera in FindObjectsOfType(typeof(Camera))) {
			if (camera.name == "player_enemy") {
				_renderCam = camera;
				break;
			}
		}

		// Runs last because it reads _levelProxyDO, _level, _parent and _ammoGenerator.
		LoadResources();
	}

	/// <summary>
	/// Generates the ammo.
	/// </summary>
	public void GenerateAmmo() {
		_ammoGenerator.GenerateAmmo();
		// Replaces the empty list made by Initialize; slots index into it, so it needs at least as
		// many entries as slots claimed.
		_ammoList = _ammoGenerator.getAmmoList();
	}

	/// <summary>
	/// Generates the QTE obstacle.
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="sizeSpace">Size space.</param>
	public void GenerateQTEObstacle(Transform parent, float sizeSpace) {
		// A parent with no children claims no slot.
		if(parent.childCount > 0) {

			foreach (BoxCollider bc in parent.GetComponentsInChildren<BoxCollider>()) {
				_childPosition.Add(bc.gameObject.transform.localPosition);
			}

			if(count < QTECount) {
				// Random.Range with int bounds excludes the upper one, so rand is a valid index
				// whenever the list is non-empty.
				int rand = Random.Range(0, _childPosition.Count);

				if(_childPosition.Count > 0) {
					// Adding the parent first makes _parentPosition.Count equal count + 1, so
					// index count refers to this parent.
					_parentPosition.Add(parent);
					Vector3 vector = _childPosition[rand];
					// Spot = parent position plus the child's local x and z plus half of
					// sizeSpace, at the parent's y; parent (0,0,100), child (4,0,6), sizeSpace 10
					// gives (9,0,111).
					_QTEObstaclePool[count].position = new Vector3(_parentPosition[count].position.x + (vector.x + sizeSpace / 2), _parentPosition[count].position.y, _parentPosition[count].position.z + (vector.z + sizeSpace / 2));

					// Ammo stays hidden until setAnimation shows it and is parented to the
					// obstacle so it moves with it.
					_ammoList[count].transform.position = _QTEObstaclePool[count].position + _ammoPos;
					_ammoList[count].SetActive(false);
					_ammoList[count].transform.parent = _QTEObstaclePool[count].transform;

					// The stored offset keeps the half-size shift, (9,0,11) in the example, so
					// UpdateQTE can rebuild the spot from the parent alone.
					vector.x = vector.x + (sizeSpace / 2);
					vector.z = vector.z + (sizeSpace / 2);
					_savePosition.Add(vector);

					count++;
					_childPosition.Clear();
				} 
			}
		}
	}

	/// <summary>
	/// Updates the QTE.
	/// </summary>
	public void UpdateQTE() {
		if(_parentPosition.Count > 0 && _QTEObstaclePool.Count > 0) {
			// _savePosition grows with count, so only claimed slots are touched.
			for(int j = 0; j < _savePosition.Count; j++) {
				_QTEObstaclePool[j].position = _parentPosition[j].position + _savePosition[j];
				_ammoList[j].transform.position = _QTEObstaclePool[j].position + _ammoPos;

				// A visible ammo is hidden once the player is more than 100 units past its
				// obstacle in z: obstacle z 500 hides at player z 601, not at 600.
				if(_player.position.z > _QTEObstaclePool[j].position.z + 100 && _ammoList[j].activeSelf) {
					_ammoList[j].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Restarts the obstacle animation.
	/// </summary>
	private void restartObstacleAnimation() {
		Debug.Log("restartObstacleAnimation" + _qteIndex + " : " + _level);

		if(getAnim()[HIT_ANIMATION].normalizedTime >= 1f) {
			getAnim()[HIT_ANIMATION].time = 0f;
			getAnim().Sample();
			getAnim()[HIT_ANIMATION].enabled = false;
		}
	}

	/// <summary>
	/// Forces the restart animation.
	/// </summary>
	private void forceRestartAnimation() {
		getAnim()[HIT_ANIMATION].time = 0f;
		getAnim().Sample();
		getAnim()[HIT_ANIMATION].enabled = false;
	}

	/// <summary>
	/// Gets the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="val">Value.</param>
	private Animation getAnim(int val) {
		return _QTEObstaclePool[val].animation;
	}

	/// <summary>
	/// Gets the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	private Animation getAnim() {
		return _QTEObstaclePool[_qteIndex].animation;
	}

	/// <summary>
	/// Enables the after.
	/// </summary>
	/// <returns>The after.</returns>
	/// <param name="f">The float value.</param>
	private IEnumerator EnableAfter(float f) {
		yield return new WaitForSeconds(f);
		// After the delay, turns on every pooled obstacle still inactive, claimed or not.
		for(int j = 0; j < QTECount; j++) {
			if(!_QTEObstaclePool[j].gameObject.activeInHierarchy) {
				_QTEObstaclePool[j].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Sets the QTE obstacle enable.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetQTEObstacleEnable(bool enable) {
		// Passing false does nothing.
		if(enable == true) {
			for(int j = 0; j < QTECount; j++) {

				// Only obstacles more than 700 units away turn on at once; nearer ones wait for
				// EnableAfter three seconds later.
				if(Mathf.Abs(Vector3.Distance(_player.transform.position, _QTEObstaclePool[j].position)) > 700) {
					_QTEObstaclePool[j].gameObject.SetActive(enable);
				}
			}
			StartCoroutine(EnableAfter(3f));
		}
	}

	#endregion

	#region Private

	/// <summary>
	/// Loads the resources.
	/// </summary>
	private void LoadResources() {
		for(int j = 0; j < MAX_QTE_COUNT; j++) {

			// Level values map to entry value minus one, so a level of value 1 reads entry 0.
			GameObject prefab = Resources.Load(_levelProxyDO.GetQTEObstacle()[(int)_level - 1].QTEPath) as GameObject;
			GameObject go = Instantiate(prefab) as GameObject;

			// Tags each instance with its pool index j and its level.
			qteVC = go.AddComponent<QTEVC>().GetComponent<QTEVC>();
			qteVC.id = j;
			qteVC.levelType = _level;

			go.transform.parent = _parent.transform;
			// Instances start inactive until SetQTEObstacleEnable turns them on.
			go.SetActive(false);

			_QTEObstaclePool.Add(go.transform);
		}

		QTECount = _QTEObstaclePool.Count;
		_ammoGenerator.Initialize();
	}

	/// <summary>
	/// Sets the index of the current.
	/// </summary>
	/// <param name="val">Value.</param>
	public void setCurrentIndex(int val) {
		// No range check, so val must be below QTECount.
		_qteIndex = val;
	}

	/// <summary>
	/// Stops the quick.
	/// </summary>
	/// <param name="anim">Animation.</param>
	public void StopQuick(Animation anim) {
		anim.Stop();
	}

	/// <summary>
	/// Resets the QTE animation.
	/// </summary>
	/// <param name="anim">Animation.</param>
	public void ResetQTEAnim(Animation anim) {
		// Rewinds the hit clip and plays the default clip, then stops it 0.01 seconds later.
		anim[HIT_ANIMATION].time = 0;
		anim.Play ();

		// The callback is named by string, so renaming StopQuick means changing this string.
		static_coroutine.getInstance.DoReflection(this, "StopQuick", new System.Object[]{anim}, 0.01f);
	}

	/// <summary>
	/// Sets the animation.
	/// </summary>
	/// <param name="spriteName">Sprite name.</param>
	public void setAnimation(string spriteName) {

		// Plays the hit clip at triple speed and schedules ResetQTEAnim after 0.4 of its length; a
		// 1.5 second clip resets after 0.6 seconds.
		_QTEObstaclePool[_qteIndex].animation[HIT_ANIMATION].speed = 3;
		_QTEObstaclePool[_qteIndex].animation.Play(HIT_ANIMATION);
		static_coroutine.getInstance.DoReflection(this, "ResetQTEAnim", new System.Object[]{_QTEObstaclePool[_qteIndex].animation}, _QTEObstaclePool[_qteIndex].animation[HIT_ANIMATION].length*0.4f);
		
		// With a null sprite name only the animation plays; otherwise the ammo turns to
		// _renderCam, shows that sprite at its pixel size, then its root is scaled to 0.08.
		if(spriteName != null) {
			_ammoList[_qteIndex].transform.LookAt(_renderCam.transform);
			_ammoList[_qteIndex].SetActive(true);
			_ammoList[_qteIndex].GetComponentInChildren<UISprite>().spriteName = spriteName;
			_ammoList[_qteIndex].GetComponentInChildren<UISprite>().MakePixelPerfect();
			_ammoList[_qteIndex].transform.localScale = Vector3.one * 0.08f;
		}
	}

	#endregion
}
