/*
 * Builds a pool of bullet objects for every gun type and lends them to three weapon slots. init
 * must run first: it fills _bank with twenty BulletVC entries per GunType, each spawned from a
 * prefab under Resources and handed to EnableAfter with false through static_coroutine.
 * generateBullets then points a slot list (bs1, bs2 or bs3) at a gun's bank list and parents its
 * objects under that gun's holder from weaponHolder. Slot lists and bank entries are the same List
 * objects, so the other methods all work on one shared set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class BulletRepository {

	public WeaponHolder weaponHolder;
	public List<BulletVC> bs1 = new List<BulletVC>();
	public List<BulletVC> bs2 = new List<BulletVC>();
	public List<BulletVC> bs3 = new List<BulletVC>();
	/// <summary>
	/// Dictionary.Add in init throws if init runs twice on one instance.
	/// </summary>
	public Dictionary<GunType,List<BulletVC>> _bank = new Dictionary<GunType, List<BulletVC>>();

	private GameObject _bulletHolder;
	/// <summary>
	/// Set only by createContainers, and only when no object named BulletHolder exists yet.
	/// </summary>
	private GameObject _s1,_s2,_s3;

	public BulletRepository (){}
	
	public void init(){
		// A GunType value with no case below still gets a bank entry: the empty list created for
		// it.
		foreach (GunType p in Enum.GetValues(typeof(GunType)))
		{ 
			List<BulletVC> bList = new List<BulletVC>();
			int NUMOFBULLETS = 20;
			switch(p)
			{
			case GunType.Knife:
					bList = createKnifeAsset(NUMOFBULLETS,p);
					break;
			case GunType.Glock17:
					bList = createHandgunBullets(NUMOFBULLETS,p);
					break;
			case GunType.Shotgun:
					bList = createShotgunBullets(NUMOFBULLETS,p);
					break;
			case GunType.TAR21:
					bList = createAssultBullets(NUMOFBULLETS,p);
					break; 
			case GunType.M4A1:
					bList = createAssultBullets(NUMOFBULLETS,p);
					break;
			case GunType.M9:
					bList = createHandgunBullets(NUMOFBULLETS,p);
					break;
			case GunType.StonerLMG:
					bList = createAssultBullets(NUMOFBULLETS,p);
					break;
			
			}
			_bank.Add(p,bList);
		}
	}

	public void generateBullets( GunType gunType, WeaponSlotType slotType, int amount){
		// Throws KeyNotFoundException unless init has run; weaponHolder must also be set before
		// this call.
		List<BulletVC> bList = _bank[gunType];
		switch (gunType)
		{
			case GunType.Knife:
				assignToSlot(bList,slotType,weaponHolder.knifeBulletHolder);
				break;
			case GunType.Glock17:
				assignToSlot(bList,slotType,weaponHolder.glock17BulletHolder);
				break;
			case GunType.Shotgun:
				assignToSlot(bList,slotType,weaponHolder.shotgunBulletHolder);
				break;
			case GunType.TAR21:
				assignToSlot(bList,slotType,weaponHolder.tar21BulletHolder);
				break; 
			case GunType.M4A1:
				assignToSlot(bList,slotType,weaponHolder.m4a1BulletHolder);
				break;
			case GunType.M9:
				assignToSlot(bList,slotType,weaponHolder.m9BulletHolder);
				break;
			case GunType.StonerLMG:
				assignToSlot(bList,slotType,weaponHolder.stonerLMGBulletHolder);
				break;
				
		}
	}


	private void createContainers(){
		if (GameObject.Find("BulletHolder") == null){
			_bulletHolder = new GameObject("BulletHolder");
			_s1 = new GameObject("bs1");
			_s2 = new GameObject("bs2");
			_s3 = new GameObject("bs3");
			_s1.transform.parent = _bulletHolder.transform;
			_s2.transform.parent = _bulletHolder.transform;
			_s3.transform.parent = _bulletHolder.transform;
		}
	}

	/// <summary>
	/// Stores the bank list itself, not a copy, so giving one gun type to two slots makes both
	/// slots share the same objects, parented under whichever holder came last. Slot values without
	/// a case change nothing.
	/// </summary>
	private void assignToSlot(List<BulletVC> bList, WeaponSlotType slotType, GameObject parent){
		switch (slotType)
		{
		case WeaponSlotType.Slot1:
				bs1 = bList;
				attachToParent(bs1,parent);
				break;
		case WeaponSlotType.Slot2:
				bs2 = bList;
				attachToParent(bs2,parent);
				break;
		case WeaponSlotType.Slot3:
				bs3 = bList;
				attachToParent(bs3,parent);
				break;
		}
	}

	private void assignGOToContainer(List<BulletVC> goList, GameObject parent){
		int goListLen = goList.Count;
		for(int i =0;i<goListLen;i++){
			goList[i].go.transform.parent = parent.transform;
		}
	}

	private List<BulletVC> createKnifeAsset(int amount, GunType gunType){
		List<BulletVC> shurikenList = new List<BulletVC>();
		for (int i = 0; i < amount; ++i){
			BulletVC vc = new BulletVC();

			vc.go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("Prefabs/Bullets/KnifeThrow"),
				new Vector3(0,0,0),
				Quaternion.identity);

			// EnableAfter is passed by name as a string, so the compiler will not catch a rename;
			// the arguments (go, false) match its parameters.
			static_coroutine.getInstance.DoReflection(this,"EnableAfter",new object[]{vc.go, false}, 0.1f);

			vc.enabled = false;
			vc.type = gunType;
			shurikenList.Add(vc);
		}
		return shurikenList;
	}

	private List<BulletVC> createShotgunBullets(int amount, GunType gunType){
		List<BulletVC> sList = new List<BulletVC>();
		for (int i = 0; i < amount; ++i){
			BulletVC vc = new BulletVC();

			vc.go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("Prefabs/Bullets/ShotgunBullet"),
				new Vector3(0,0,0),
				Quaternion.identity);

			static_coroutine.getInstance.DoReflection(this,"EnableAfter",new object[]{vc.go, false}, 0.1f);

			// The ShotgunBullet prefab must carry a LineRenderer, or GetComponent yields null and
			// the next line throws. Other bullet types leave trailRenderer null, which
			// disableBullets checks for.
			vc.trailRenderer = vc.go.GetComponent<LineRenderer>();
			vc.trailRenderer.enabled = false;

			vc.enabled = false;
			vc.type = gunType;

			sList.Add(vc);
		}
		return sList;
	}

	private List<BulletVC> createHandgunBullets(int amount, GunType gunType){
		List<BulletVC> hList = new List<BulletVC>();
		for (int i = 0; i < amount; ++i){
			BulletVC vc = new BulletVC();

			vc.go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("Prefabs/Bullets/HandgunBullet"),
				new Vector3(0,0,0),
				Quaternion.identity);

			static_coroutine.getInstance.DoReflection(this,"EnableAfter",new object[]{vc.go, false}, 0.1f);

			vc.enabled = false;
			vc.type = gunType;
			hList.Add(vc);
		}
		return hList;
	}

	private List<BulletVC> createAssultBullets(int amount, GunType gunType){
		List<BulletVC> aList = new List<BulletVC>();
		for (int i = 0; i < amount; ++i){
			BulletVC vc = new BulletVC();

			vc.go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("Prefabs/Bullets/AssaultBullet"),
				new Vector3(0,0,0),
				Quaternion.identity);

			static_coroutine.getInstance.DoReflection(this,"EnableAfter",new object[]{vc.go, false}, 0.1f);

			vc.enabled = false;
			vc.type = gunType;
			aList.Add(vc);
		}
		return aList;
	}

	/// <summary>
	/// Builds amount objects from the ShurikenThrow prefab, set up like the knife pool.
	/// </summary>
	private List<BulletVC> createShurikenAssets(int amount,GunType gunType){
		List<BulletVC> shurikenList = new List<BulletVC>();
		for (int i = 0; i < amount; ++i){
			BulletVC vc = new BulletVC();

			vc.go = (GameObject)UnityEngine.Object.Instantiate(
				Resources.Load("Prefabs/Bullets/ShurikenThrow"),
				new Vector3(0,0,0),
				Quaternion.identity);

			static_coroutine.getInstance.DoReflection(this,"EnableAfter",new object[]{vc.go, false}, 0.1f);

			vc.enabled = false;
			vc.type = gunType;
			shurikenList.Add(vc);
		}
		return shurikenList;
	}
	public void EnableAfter(GameObject g, bool val){
		g.SetActive(val);
	}

	public void destroyAllBullets(){
		// FindGameObjectsWithTag finds only active objects tagged Projectile, so inactive pooled
		// bullets are kept; the lists are not changed, so entries for destroyed objects stay in
		// them.
		GameObject[] mainGoList = GameObject.FindGameObjectsWithTag("Projectile");
		int n = mainGoList.Length;
		for (int i=0; i < n; i++){
			GameObject.Destroy(mainGoList[i]);
		}
	}

	public void disableBullets(List<BulletVC> bList){
		int n = bList.Count;
		for (int i=0; i < n; i++){
			bList[i].go.SetActive(false); 
			MeshRenderer[] meshes = bList[i].go.GetComponentsInChildren<MeshRenderer>();
			int gc1Len = meshes.Length;
			for (int j=0; j < gc1Len; j++){
				meshes[j].enabled = false;
			}
			if (bList[i].trailRenderer != null){
				bList[i].trailRenderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Turns meshes and the object back on but not the trail, so a trail disabled by disableBullets
	/// stays off.
	/// </summary>
	public void enableBullets(List<BulletVC> bList){
		int n = bList.Count;
		for (int i=0; i < n; i++){
			MeshRenderer[] meshes = bList[i].go.GetComponentsInChildren<MeshRenderer>();
			int len = meshes.Length;
			for (int j=0; j < len; j++){
				meshes[j].enabled = true;
			}
			bList[i].go.SetActive(true);
		}
	}

	/// <summary>
	/// Slot values other than Slot1 to Slot3 give null.
	/// </summary>
	public List<BulletVC> getListBasedOnSlot(WeaponSlotType slotType){
		switch (slotType)
		{
		case WeaponSlotType.Slot1:
				return bs1;
		case WeaponSlotType.Slot2:
				return bs2;
		case WeaponSlotType.Slot3:
				return bs3;
		}
		return null;
	}

	public void attachToParent(List<BulletVC> bList, GameObject parent){
		int bListLen = bList.Count;
		for(int i =0; i< bListLen;i++){
			bList[i].weaponHolder = parent;
			bList[i].go.transform.parent = parent.transform;
			// Places each bullet at local (0, 20, 500) relative to the holder, so it moves with
			// the holder.
			Vector3 newPos = new Vector3(0,20,500);
			bList[i].go.transform.localPosition = newPos;
		}
	}

	public List<BulletVC> getBulletListOnWeapon(GunType gunType){
		// Judges a slot's gun by its first bullet, since a slot list is taken whole from one bank
		// entry; slots are checked in order 1, 2, 3 and the first match wins. Example: with bs1
		// holding Glock17 bullets and bs2 M4A1 bullets, a request for M4A1 skips bs1 and returns
		// bs2; empty slots are skipped and no match gives null.
		if (bs1.Count > 0){
			if (bs1[0].type == gunType){
				return bs1;
			}
		}

		if (bs2.Count > 0){
			if (bs2[0].type == gunType){
				return bs2;
			}
		}

		if (bs3.Count > 0){
			if (bs3[0].type == gunType){
				return bs3;
			}
		}

		return null;
	}
}
