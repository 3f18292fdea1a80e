/*
 * Probes the space ahead of the player on each physics step and turns what it finds into
 * PlayerSignals events. Start finds the firing ray source and builds one layer mask per probe.
 * While isEnabled is set, FixedUpdate runs the firing raycast, then the obstacle, blood-drop and
 * ammo sphere casts, then the QTE sphere cast. Obstacle, blood-drop and ammo hits are routed by
 * layer through checkForCollision. The firing signal is sent only when its state changes, and ammo
 * contact only on its first step, while obstacle and QTE hits are reported on every step the
 * contact lasts.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour {

	private Transform _fireRaySource; 
	public bool isEnabled = false;

	private int _obstacleLM, _sphereLM, _targetLM, _qteObstacleLM, _ammoDropLM;
	public float rayCastDistance = 300.0f;
	public float radius = 10.0f;
	public bool enableObstacle = true;
	public bool enableAmmoHit = true;
	public bool enableQTEObstacle = true;
	private float _rayLength = 9.0f;
	public float distance = 10.0f;

	public bool hasDispatched = false;

	private Vector3 _vectorOffsetS;
	private Vector3 _vectorOffsetL;
	private Vector3 _vectorOffsetR;
	private Vector3 _vectorDestOffsetS;
	private Vector3 _vectorDestOffsetL;
	private Vector3 _vectorDestOffsetR;
	private Vector3 _destinationOffset;
	private CapsuleCollider _capsuleCollider;

	private Transform c_transform;
	public Transform enemy;
	public Transform player;
	private bool _fireSignaled;
	private int ammo_count;

	private float minFiringRange = -20f;
	private float maxFiringRange = 20f;

	
	// Use this for initialization
	void Start () {
		_vectorOffsetS = new Vector3(0f, 0f, 0f);
		_vectorOffsetL = new Vector3(0f, 0f, 0f);
		_vectorOffsetR = new Vector3(0f, 0f, 0f);
		
		_vectorDestOffsetS = new Vector3(0f, 17f, 13f);
		_vectorDestOffsetL = new Vector3(0f, 17f, 13f);
		_vectorDestOffsetR = new Vector3(0f, 17f, 13f);
		
		_destinationOffset = new Vector3(0f, 0f, 0f);


		// GameObject.Find runs only once, here. The scene must contain an object with this name,
		// or this line throws.
		_fireRaySource = GameObject.Find("FiringRayCastSource").transform;

		setLayerMask();

	}
	
	void FixedUpdate () {
		if(isEnabled) {
			setFiringRayCast();



			setObstacleSphereCast();
			setQTEObstacleSphereCast();
		}

	}

	/// <summary>
	/// Each mask has a single bit set for one layer index, so each cast only sees that layer. For
	/// example, 1 &lt;&lt; 15 gives 32768.
	/// </summary>
	private void setLayerMask(){
		int targetLayer = 14;
		_targetLM = 1 << targetLayer;
		
		int obstacleLayer = 15;
		_obstacleLM = 1 << obstacleLayer;
		
		int sphereLayer = 20;
		_sphereLM = 1 << sphereLayer;
		
		int QTELayer = 22;
		_qteObstacleLM = 1 << QTELayer;

		int ammoLayer = 12;
		_ammoDropLM = 1 <<ammoLayer;
	}

	private void setQTEObstacleSphereCast(){
		RaycastHit hit;
		// While a QTE obstacle stays inside the 5-unit sphere swept 60 units ahead, its id is
		// dispatched on every physics step. The hit object must carry a QTEVC component.
		if(enableQTEObstacle && Physics.SphereCast(transform.position, 5.0f, transform.forward, out hit, 60.0f, _qteObstacleLM)) {
			if(hit.collider.gameObject.layer == 22) {
				QTEVC qte = hit.collider.gameObject.GetComponent<QTEVC>();
				PlayerSignals.qteObstacleSignal.dispatch(qte.id);
			}
		}
	}

	private void setObstacleSphereCast(){
		RaycastHit hitObs;
		if(enableObstacle && Physics.SphereCast(transform.position, 1, transform.forward, out hitObs, 20.0f, _obstacleLM)) {
			if(hitObs.collider.enabled) {
				checkForCollision(hitObs.collider.gameObject);
			}
			
		}
		
		RaycastHit hit;
		// This blood-drop cast has no enable flag of its own, so it runs whenever the collider is
		// enabled.
		if(Physics.SphereCast(transform.position, 20.0f, transform.forward, out hit, 20.0f, _sphereLM)) {
				checkForCollision(hit.collider.gameObject);
		}

		RaycastHit hitAmmo;
		
		// ammo_count counts consecutive steps with an ammo hit. Only the first step, at count 0,
		// forwards the drop, and any step without a hit, or with enableAmmoHit off, resets it.
		// Example: hits on three steps in a row send one hitAmmo, and a miss after that arms it
		// again.
		if (enableAmmoHit && Physics.SphereCast (transform.position, 5.0f, transform.forward, out hitAmmo, 20.0f, _ammoDropLM)) {
			if (ammo_count < 1) {
				checkForCollision(hitAmmo.collider.gameObject);
			}
			ammo_count++;
		} else {
			ammo_count = 0;
		}
	}

	private void setFiringRayCast(){
		RaycastHit hitT;
		// _fireSignaled makes the signal edge-triggered: it sends true once when a target enters
		// the ray and false once when the target leaves.
		if(Physics.Raycast(_fireRaySource.position, _fireRaySource.forward, out hitT, rayCastDistance, _targetLM)) {
			if(!_fireSignaled) {
				_fireSignaled = true;
				PlayerSignals.fireSignal.dispatch(true);
			}
		}
		else if(_fireSignaled) {
			_fireSignaled = false;
			PlayerSignals.fireSignal.dispatch(false);
		}
	}

	/// <summary>
	/// Routes the hit by the object's layer. The blood-drop case needs a BloodDropVC component on
	/// the parent and a child named BloodDropCenter under this player.
	/// </summary>
	private void checkForCollision (GameObject go){
		if (isEnabled) {
			int goLayerInt = go.layer;

			if (goLayerInt == 15) {
				PlayerSignals.hitSignal.dispatch(ObstacleType.Indestructible);
			} else {
				if (goLayerInt == 12) {
					PlayerSignals.hitAmmo.dispatch(go);
				} else if (goLayerInt == 20) {
					BloodDropVC bloodDropVC = go.transform.parent.GetComponent<BloodDropVC> ();
					bloodDropVC.playerTarget = transform.FindChild ("BloodDropCenter").gameObject;
					bloodDropVC.attrIsEnabled = true;
				}
			}
		}

	}

	/// <summary>
	/// Jumpable is reported on every call. Destructible and Indestructible are latched by
	/// hasDispatched and go out only once, until something resets the flag to false.
	/// </summary>
	private void obstacleCollisionCheck(ObstacleType ot) {
		if(ot == ObstacleType.Jumpable) {
			PlayerSignals.hitSignal.dispatch(ObstacleType.Jumpable);
		}
		else if(ot == ObstacleType.Destructible) {
			if(!hasDispatched) {
				hasDispatched = true;
				PlayerSignals.hitSignal.dispatch(ObstacleType.Destructible);
			}		
		}
		else if(ot == ObstacleType.Indestructible) {
			if(!hasDispatched) {
				hasDispatched = true;
				PlayerSignals.hitSignal.dispatch(ObstacleType.Indestructible);
			}		
		}
	}

	/// <summary>
	/// Sets up the same blood-drop attraction as checkForCollision, but matches on layer 12 and
	/// skips the isEnabled check.
	/// </summary>
	private void checkForBloodCollision (GameObject go){

		int goLayerInt = go.layer;

		if (goLayerInt == 12){
					BloodDropVC bloodDropVC = go.transform.parent.GetComponent<BloodDropVC>();
					bloodDropVC.playerTarget = transform.FindChild("BloodDropCenter").gameObject;
					bloodDropVC.attrIsEnabled = true;
		}

	}



}
