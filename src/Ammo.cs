/*
 * Component data holding an ammo pickup's weapon type, drop percentage, round count and particle.
 */
using UnityEngine;

public class Ammo : MonoBehaviour {
	public WeaponType ammoDropType;
	public float dropPercentage;
	public int numberOfAmmo;
	public GameObject particle;
		
}
