/*
 * Stops a projectile on trigger contact. When it stops, it disables this component, sets isDisable
 * and moves itself to (0, 0, -100).
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
	
	public PlayerWeaponDC	playerWeapon;
	public GameObject 		target;

	public float 	damage;

	public float	movementSpeed = 80.0f;
	
	private GameObject		hitImage;

	public bool				isHit;
	public float			bonusHit;

	public Vector3			targetPos;

	public bool				isDisable;

	void Start () {
	
	}
	
	void Update () { 
	
	}

	void OnTriggerEnter(Collider other){

		// A destructible obstacle is parked at (0, 0, -100) along with the projectile. A
		// non-destructible obstacle and the Player tag leave everything unchanged, while any other
		// tag stops the projectile.
		if(other.gameObject.tag == "Obstacle"){
			if(other.gameObject.GetComponent<Obstacle>().type == ObstacleType.Destructible){
				GetComponent<Projectile>().enabled = false;
				isDisable = true;
				transform.position = new Vector3(0, 0, -100);
				other.transform.position = new Vector3(0, 0, -100);
			}
		}else if(other.gameObject.tag == "Player"){
		}else{
			GetComponent<Projectile>().enabled = false;
			isDisable = true;
			transform.position = new Vector3(0, 0, -100);
		}
	}
}
