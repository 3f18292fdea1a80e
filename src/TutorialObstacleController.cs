/*
 * Places a prefab of tutorial obstacles a fixed distance ahead of the player, and can return the
 * player and a second character to where they stood when the prefab was placed. Initialize loads
 * the prefab, gives every child a MeshCollider and hides the group. setObstaclesPositionInFront
 * must run before repositionCharactersBehindTheObstacles or redoObstacleScene, because it fills
 * the cached positions and the farthest z that those rely on.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialObstacleController : BasicController{

	private TutorialObstacleView m_tutorialObstacleView;

	private Transform _targetTrans;
	private Transform _redTrans;
	private Vector3 target_cachedPos;
	private Vector3 red_cachedPos;
	
	private Vector3 obstacles_cachedPos;
	
	private float _distanceFromTarget = 1200;
	private float _distanceBetweenCharacters = 200;
	
	

	private Transform _parentObstacleTransform;
	
	private List<Transform> _obstacleList;
	
	private float _farthestObstacle; // stores the z-axis position of the farthest obstacle

	public void Initialize(Transform targetTrans, Transform redTrans) {
		
		// Repeat calls return early, so the prefab is loaded only once per controller.
		if (isInitialized) {
			return;
		}
		base.Initialize();
		
		_targetTrans = targetTrans;
		_redTrans = redTrans;
		
		InitView();
		InitObstacleList();
	}
	
	
	public override void Initialize() {
		Initialize(null, null);
	}


	public void setActive(bool flag) {
		
		_parentObstacleTransform.gameObject.SetActive(flag);
		if(flag)
			StartState();
		else
			StopState();
	}
	
	private void InitView(){
		m_tutorialObstacleView = new TutorialObstacleView ();
		
		m_tutorialObstacleView.CreateGUI ();
		
	}
	
	private void InitObstacleList() {
		
		_obstacleList = new List<Transform>();
		_parentObstacleTransform = m_tutorialObstacleView.tutorialObstacleGO.GetComponent<Transform>();

		foreach(Transform t in _parentObstacleTransform.GetComponentsInChildren<Transform>()) {
			
			if(t == _parentObstacleTransform) {
				
				continue;
			}
			
			// Every descendant except the parent gets a MeshCollider and joins the list used for
			// re-showing obstacles and the farthest-z check.
			t.gameObject.AddComponent<MeshCollider>();
			_obstacleList.Add(t);
		}
		
		_parentObstacleTransform.gameObject.SetActive(false);	
	}
	
	public void setObstaclesPositionInFront() {
		
		Vector3 pos = _targetTrans.position;
		target_cachedPos = pos;
		Debug.Log("Wolf temp Pos" + pos);
		red_cachedPos = _redTrans.position;
		// Obstacles go 1200 units ahead on z and are centred on x = 0, whatever the target's x.
		pos = pos + Vector3.forward * _distanceFromTarget;
		pos.x = 0;
		obstacles_cachedPos = pos;
		_parentObstacleTransform.position = obstacles_cachedPos;
		
		storeFarthestObstacle();
		
		if(!_parentObstacleTransform.gameObject.activeSelf) {
			
			_parentObstacleTransform.gameObject.SetActive(true);
		}
	}
	
	public void repositionCharactersBehindTheObstacles() {
		_redTrans.position = red_cachedPos;
		_targetTrans.position = target_cachedPos;
	}
	
	public void redoObstacleScene() {
		
		setObstaclesPositionInFront();
		// Re-shows any obstacle whose renderer was turned off; every listed child must have a
		// Renderer here.
		for(int i = 0; i < _obstacleList.Count; i++ ) {
			
			Renderer r = _obstacleList[i].renderer;
			if(!r.enabled) {
				
				r.enabled = true;
			}
		}
	}
	
	private void storeFarthestObstacle() {
		
		// _farthestObstacle is recomputed from scratch on every placement, so it always holds
		// the largest z of the current placement.
		_farthestObstacle = float.MinValue;
		for(int i = 0; i < _obstacleList.Count; i++) {
			
			float z = _obstacleList[i].position.z;
			_farthestObstacle = _farthestObstacle < z ? z : _farthestObstacle;
		}
	}
	
	public float getFarthestObstacle() {
		return _farthestObstacle;
	}
	
	
	
	public void setTarget(Transform target) {
		_targetTrans = target;
	}
	
	public override void UpdateState() {
		
	}
	
	public Transform getParentObstacleTransform() {
		return _parentObstacleTransform;
	}
	
	public List<Transform> getObstacleTransformList() {
		return _obstacleList;
	}
	
	public void Destroy() {
		Destroy(_parentObstacleTransform.gameObject);
	}
}
