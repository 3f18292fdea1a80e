/*
 * Spawner that, every instantiateDelay seconds, moves itself to one of three lanes on x and
 * instantiates knife there with the knife's own rotation.
 */
using UnityEngine;

public class KnifeThreeLanes : MonoBehaviour {

	public Transform knife;

	public float instantiateDelay = 3;
	public float instantiateTimer;

	public float leftPos = -2;
	public float midPos;
	public float rightPos = 2;


	void Start () {

	}

	void Update () {
		// Accumulates seconds and resets to 0 after each spawn, so the default delay of 3 spawns
		// roughly every 3 seconds.
		instantiateTimer = instantiateTimer + 1 * Time.deltaTime;

		if(instantiateTimer > instantiateDelay){

			// The int overload excludes 3, so 0, 1 and 2 select the left, middle and right lane.
			int rand = Random.Range(0,3);

			if(rand == 0){
				transform.position = new Vector3(leftPos, transform.position.y, transform.position.z);
			}else if(rand == 1){
				transform.position = new Vector3(midPos, transform.position.y, transform.position.z);
			}else if(rand == 2){
				transform.position = new Vector3(rightPos, transform.position.y, transform.position.z);
			}

			Instantiate(knife, transform.position, knife.transform.rotation);
			instantiateTimer = 0;
			rand = -1;
		}
	}
}
