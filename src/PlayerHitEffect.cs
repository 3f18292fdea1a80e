/*
 * Gives the player visual feedback on obstacle hits. A trigger tagged Obstacle dispatches a
 * Jumpable obstacle signal, blinks the player's renderers and fades in the red image. Once the
 * Enemy object is less than 15 units ahead on z, the image fades back out. Both objects are found
 * by name in Start, so they must exist in the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerHitEffect : MonoBehaviour
{
	private const string OBSTACLE = "Obstacle";
	private const string OBSTACLE_DESTRUCT = "Obstacle2";
	public float explosionRadius = 5F;
	
	private Renderer[] playerRenderers;
	private GameObject redImage;
	private GameObject clone;
	private GameObject target;
	private float distance;
	private bool isHit;

	void Start(){
		playerRenderers = gameObject.GetComponentsInChildren<Renderer>();
		redImage = GameObject.Find ("RedImage");
		target = GameObject.Find ("Enemy");
	}

	void Update(){
		distance = target.transform.position.z - transform.position.z;
		// isHit is cleared at the start of the fade-out coroutine, so only one fade-out starts per
		// hit.
		if (distance < 15 && isHit) {
			StartCoroutine(disableHitImageEffect());
		}
	}

	void OnTriggerEnter(Collider other){
		switch (other.gameObject.tag) {
		case OBSTACLE:
			PlayerSignals.obstacleSignal.dispatch(ObstacleType.Jumpable);
			StartCoroutine(blinkingEffect());
			enableHitImageEffect();
			break;
		case OBSTACLE_DESTRUCT:
			break;
		}
	}

	/// <summary>
	/// Ten cycles of 0.1 s hidden and 0.1 s shown, about 2 s in all, affecting only renderers
	/// tagged Player.
	/// </summary>
	private IEnumerator blinkingEffect(){
		for (int i=0;i<10;i++) {
			foreach (Renderer rend in playerRenderers) {
				if(rend.gameObject.tag == "Player"){
					rend.enabled = false;
				}
			}
			yield return new WaitForSeconds(.1f);
			foreach (Renderer rend in playerRenderers) {
				if(rend.gameObject.tag == "Player"){
					rend.enabled = true;
				}
			}
			yield return new WaitForSeconds(.1f);
		}
	}

	/// <summary>
	/// Any TweenColor already on the image is removed before a new one fades alpha from 0 to 1 over
	/// 1.5 s.
	/// </summary>
	void enableHitImageEffect(){
		redImage.active = true;
		if (redImage.GetComponent<TweenColor>() != null) {
			Destroy(redImage.GetComponent<TweenColor>());
		}
		TweenColor tc = redImage.AddComponent<TweenColor>();
		tc.from.a = 0f;
		tc.to.a = 1f;
		tc.duration = 1.5f;
		isHit = true;
	}
	
	IEnumerator disableHitImageEffect(){
		isHit = false;
		// Waits out the 1.5 s fade-in before swapping in a 1-to-0 tween of the same length, then
		// deactivates the image.
		yield return new WaitForSeconds(1.5f);
		Destroy (redImage.GetComponent<TweenColor>());
		
		TweenColor tc = redImage.AddComponent<TweenColor>();
		tc.from.a = 1f;
		tc.to.a = 0f;
		tc.duration = 1.5f;
		yield return new WaitForSeconds(1.5f);
		Destroy (redImage.GetComponent<TweenColor>());
		redImage.SetActive(false);
	}
	
	
	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere (transform.position, explosionRadius);
	}
}
