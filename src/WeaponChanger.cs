/*
 * Spawns one weapon prefab per equipped entry and keeps the spawned objects in weaponGOList,
 * destroying the previous set first so only the latest call's weapons remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponChanger
{
	public GameObject weaponHolder;
	public List<GameObject> weaponGOList = new List<GameObject>();

	public WeaponChanger ()
	{
	}

	public void setEquippedWeapon(List<PlayerWeaponDC> goList){
		destroyWeapons();
		int goListLen = goList.Count;
		for(int i =0;i<goListLen;i++){
			// weaponGOList keeps goList's order; a gun type with no case in setWeapon adds a null
			// entry.
			weaponGOList.Add(setWeapon(goList[i].gunType));
		}
	}

	private void destroyWeapons(){
		int goListLen = weaponGOList.Count;
		if (goListLen>0){
			for(int i =0;i<goListLen;i++){
				GameObject.Destroy(weaponGOList[i]);
			}
		}
		// Clearing right after Destroy drops the references at once, since Destroy removes the
		// objects only at the end of the frame.
		weaponGOList.Clear();
	}

	/// <summary>
	/// Loads by Resources name at the world origin, unparented; each case returns right away, so
	/// the final return is reached only for a value with no case, giving null.
	/// </summary>
	public GameObject setWeapon(GunType gunType){
		GameObject go = null;
		switch (gunType) {
		case GunType.Knife:
				go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("knife"),
				new Vector3(0,0,0),
				Quaternion.identity);
				return go;
		case GunType.Glock17:
				go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("glock17"),
				new Vector3(0,0,0),
				Quaternion.identity);
				return go;
		case GunType.StonerLMG:
				go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("LMG"),
				new Vector3(0,0,0),
				Quaternion.identity);
				return go;
		case GunType.M4A1:
				go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("M4A1"),
				new Vector3(0,0,0),
				Quaternion.identity);
				return go;
		case GunType.M9:
				go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("m9"),
				new Vector3(0,0,0),
				Quaternion.identity);
				return go;
		case GunType.Shotgun:
				go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("shotgun"),
				new Vector3(0,0,0),
				Quaternion.identity);
				return go;
		case GunType.TAR21:
				go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("tar21"),
				new Vector3(0,0,0),
				Quaternion.identity);
				return go;
		}
		return go;
	}

	public void enableWeapon(){
	}


	public void disableWeapon(){
	}
}
