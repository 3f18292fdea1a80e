/*
 * Drives the visuals for the Shield and Speedup powerups. Init finds them in the scene by name,
 * hides the shield meshes, stops the speedup emitters and records them. animationStart shows a
 * powerup and starts emitting. animationFinished either plays the shield's End clip or stops
 * speedup emission and signals the end at once. Update watches the shield's End clip and hides the
 * meshes and signals when it nearly finishes.
 */
using UnityEngine;
using System.Collections.Generic;
#pragma warning disable
public class PowerUpAnimations
{

	private Dictionary<PowerupType, GameObject> PowerupDict = new Dictionary<PowerupType, GameObject>();

	private string MESH_NAME = "MESH_FX";
	private string FIRST_ANIMATION = "Start";
	private string SECOND_ANIMATION = "Middle";
	private string THIRD_ANIMATION = "End";
	
	private bool _emitterIsAnimating = false;
	private bool _emitterStart = false;
	private float _emitterEndTime = 0.0f;

	/// <summary>
	/// Set when the shield's End clip starts. checkHideAnimation clears it, so the end signal goes
	/// out only once.
	/// </summary>
	private bool _shieldMeshRenderer = false;

	public PowerUpAnimations()
	{
	}

	public void Init()
	{
	
		getPowerUpFromScene ();
	}

	public void Update()
	{
		checkHideAnimation ();
	}

	private void getPowerUpFromScene()
	{
		GameObject go = null;

		// Only powerups found in the scene are added. Other methods index PowerupDict directly and
		// throw for a type that was never added.
		go = GameObject.Find (Cast.enumToStr (typeof(PowerupType), PowerupType.Shield));
		if (go != null) {
			MeshRenderer[] meshes = go.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer mesh in meshes)
			{
				mesh.enabled = false;
			}
			PowerupDict.Add (PowerupType.Shield, go);
		}

		go = GameObject.Find (Cast.enumToStr (typeof(PowerupType), PowerupType.Speedup));
		if (go != null) {
			ParticleEmitter[] emitters = go.GetComponentsInChildren<ParticleEmitter>();
			foreach (ParticleEmitter emitter in emitters)
			{
				emitter.emit = false;
			}
			PowerupDict.Add (PowerupType.Speedup, go);
		}

	}

	private string getPowerupString(PowerupType type)
	{
		// For example MESH_NAME followed by "Shield" names the child holding the shield animation.
		return MESH_NAME + Cast.enumToStr (typeof(PowerupType), type);
	}

	private Animation getPowerUpAnimation(PowerupType type)
	{
		return PowerupDict [type].transform.FindChild (getPowerupString (type)).GetComponent<Animation> ();
	}

	private void animatePowerupParticleEmitter(PowerupType type)
	{
		_emitterEndTime += Time.deltaTime;
		float mult = 2.0f;
		ParticleRenderer[] particles = PowerupDict [type].GetComponentsInChildren<ParticleRenderer> ();
		foreach (ParticleRenderer particle in particles) 
		{
			// The accumulated time is applied every frame, so the change speeds up. velocityScale
			// falls while starting and rises while stopping, until 0.5 s pass.
			particle.velocityScale -= (_emitterStart) ? _emitterEndTime * mult : -(_emitterEndTime * mult);
			if (_emitterEndTime >= 0.5f && !_emitterStart)
			{
				particle.lengthScale = -8.77f;
			}
		}

		if (_emitterEndTime >= 0.5f) 
		{
			_emitterIsAnimating = false;
			_emitterEndTime = 0.0f;
			if (!_emitterStart) 
			{
				PlayerSignals.powerupAnimationEndSignal.dispatch(type);
			}
		}
	}

	public void switchMeshrenderer(PowerupType type, bool onOff)
	{
		MeshRenderer[] meshes = PowerupDict [type].GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer mesh in meshes) 
		{
			mesh.enabled = onOff;
		}
	}

	private void switchParticleEmitter(PowerupType type, bool onOff)
	{
		ParticleEmitter[] emitters = PowerupDict[type].GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter emitter in emitters) 
		{
			emitter.emit = onOff;
		}
	}

	public void animationStart(PowerupType type)
	{
		if (!PowerupDict [type].activeSelf) 
		{
			PowerupDict[type].SetActive(true);
		}
		switchParticleEmitter (type, true);
		_emitterIsAnimating = true;
		_emitterStart = true;
	}

	public void animationFinished(PowerupType type)
	{
		switch (type)
		{
			case PowerupType.Shield:
				Animation anim = getPowerUpAnimation(type);
				// The End clip plays only if a shield animation is already running; otherwise the
				// meshes are never hidden here.
				if(anim != null && anim.isPlaying)
				{
					anim.Play(THIRD_ANIMATION);
					_shieldMeshRenderer = true;
				}
				break;
			case PowerupType.Speedup:
				switchParticleEmitter(type, false);
				_emitterIsAnimating = true;
				_emitterStart = false;
				PlayerSignals.powerupAnimationEndSignal.dispatch(type);
				break;
		}
	}

	private void checkHideAnimation()
	{
		foreach (PowerupType type in PowerupDict.Keys) 
		{
			if(PowerupDict[type].activeSelf)
			{
				switch (type)
				{
					case PowerupType.Shield:
						Animation anim = getPowerUpAnimation(type);
						if (isElapsed(anim, THIRD_ANIMATION)&& _shieldMeshRenderer)
						{
							// The assignment clears the flag and passes false, hiding the meshes
							// in one step.
							switchMeshrenderer(type, _shieldMeshRenderer = false);
							PlayerSignals.powerupAnimationEndSignal.dispatch(type);
						}	
						break;
					case PowerupType.Speedup:
						break;
				}
			}
		}
	}

	private bool isElapsed(Animation anim, string animPref)
	{
		// Counts as finished 0.2 s before the clip's end.
		return anim[animPref].time >= (anim[animPref].length - 0.2f);
	}

	public void setInactive()
	{
		foreach (PowerupType type in PowerupDict.Keys)
		{
			if(PowerupDict[type].activeSelf)
			{
				PowerupDict[type].SetActive(false);
			}
		}
	}

	public void follow(GameObject player, GameObject enemy)
	{
		// Turns the player object to face the enemy.
		player.transform.LookAt (enemy.transform);
	}

}
