/*
 * Holds one pooled bullet's gun type, scene object, holder, trail settings and renderers.
 */
using System;
using UnityEngine;

public class BulletVC {
	public GunType type;

	public Timer trailTimer;
	public float trailTimeValue;

	public LineRenderer trailRenderer;
	public GameObject go;
	public GameObject weaponHolder;
	public float trailLength = 0.8f;
	public bool enabled = true;

	[NonSerialized]
	public MeshRenderer[] meshes;
	
}
