/*
 * Places the quick-time-event tutorial prefab ahead of the player and plays its obstacle animation
 * on demand. Initialize loads the prefab, lists all its descendants, attaches QTEVC to the child
 * named by QTEFOREST, caches that object's Animation, and hides the group.
 * setObstaclesPositionInFront then shows the group 1200 units ahead of the target.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialQTEController : BasicController{
	
	private const string QTEFOREST = "QTEForest";
	
	private TutorialQTEView m_tutorialQTEView;
	
	
	private Transform _parentTutorialQTETransform;
	
	private List<Transform> _obstacleList;
	
	private Transform _parentObstacleTransform;
	
	private Transform _redTrans;
	private Transform _targetTrans;
	
	private float _farthestObstacle;
	
	private GameObject _qteForest;
	
	private Animation _qteObstacleAnim;
	
	private float _distanceFromTarget = 1200;
	
	
	public void Initialize(Transform targetTrans, Transform redTrans) {
		
		base.Initialize ();
		
		_redTrans = redTrans;
		_targetTrans = targetTrans;
		
		InitView();
		InitObstacleList();
	}
	
	public override void Initialize() {
		Initialize(null, null);
	}
	
	private void InitView(){
		m_tutorialQTEView = new TutorialQTEView ();
		
		m_tutorialQTEView.CreateGUI ();
		
	}
	
	private void InitObstacleList() {
		
		_obstacleList = new List<Transform>();
		_parentTutorialQTETransform = m_tutorialQTEView.TutorialQTEGO.GetComponent<Transform>();
		foreach(Transform t in _parentTutorialQTETransform.GetComponentsInChildren<Transform>()) {
			
			if(t == _parentTutorialQTETransform) {
				
				continue;
			}
			
			_obstacleList.Add(t);
			Debug.Log (t);
			
		}
		
		Debug.Log (_parentTutorialQTETransform);
		
		// The prefab must contain a direct child with this name, because a missed lookup fails at
		// .gameObject.
		_qteForest = _parentTutorialQTETransform.FindChild(QTEFOREST).gameObject;
		_qteForest.AddComponent<QTEVC>();
		_qteObstacleAnim = _qteForest.GetComponent<QTEVC>().animation;

		_parentTutorialQTETransform.gameObject.SetActive(false);	
	}
	
	public void setObstaclesPositionInFront() {
		
		Vector3 pos = _targetTrans.position;
		// Unlike the tutorial obstacles, x is kept here, so the scene lines up with the target's
		// current x.
		pos = pos + Vector3.forward * _distanceFromTarget;
		_parentTutorialQTETransform.position = pos;
		
		if(!_parentTutorialQTETransform.gameObject.activeSelf) {
			
			_parentTutorialQTETransform.gameObject.SetActive(true);
		}
	}
	
	private void storeFarthestObstacle() {
		
		for(int i = 0; i < _obstacleList.Count; i++) {
			
			float z = _obstacleList[i].position.z;
			_farthestObstacle = _farthestObstacle < z ? z : _farthestObstacle;
		}
	}
	
	
	public void redoObstacleScene() {
		
		setObstaclesPositionInFront();
		for(int i = 0; i < _obstacleList.Count; i++ ) {
			
			Renderer r = _obstacleList[i].renderer;
			// Descendants without a Renderer are skipped; the rest are shown again.
			if(r == null)
				continue;
			if(!r.enabled) {
				
				r.enabled = true;
			}
		}
	}
	
	public void setObstacleAnimation() {
		// Plays the default clip of the animation cached during setup.
		_qteObstacleAnim.Play();
	}
}
