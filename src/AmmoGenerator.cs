/*
 * Builds a pool of ten shotgun ammo pickups from Resources prefabs, each with an Ammo component
 * carrying fixed settings and one burst particle object that they all share. Initialize must run
 * first, because it loads the prefabs and creates the list that GenerateAmmo fills. Calling
 * GenerateAmmo again appends another ten pickups and another burst. getAmmoList hands out the pool
 * list itself, and SetAmmoEnable sets the active state of every pooled object.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmmoGenerator : MonoBehaviour {

		private const string SHOTGUN_AMMO_PREFAB = "Prefabs/Ammo/ShotgunAmmoPack";
		private const string AMMO_PARTICLE = "Prefabs/Ammo/Burst";
		private const int MAX_NUMBER_OF_AMMO = 10;

		private GameObject _ammoPrefab;
		private GameObject _burstPrefab;
		private GameObject _burst;
		private GameObject _ammo;

		private List<GameObject> _ammoPool;

		private AmmoPosition _ammoPos;
		private Ammo _ammoVC;

		private Vector3 _initPos;
		
		public void Initialize()
		{
				LoadResources();
				InitializeValues();
		}	

		private void LoadResources()
		{
				_ammoPrefab = Resources.Load(SHOTGUN_AMMO_PREFAB) as GameObject;
				_burstPrefab = Resources.Load(AMMO_PARTICLE) as GameObject;
		}
		
		private void InitializeValues()
		{
				_ammoPool = new List<GameObject>();
				// Every new burst and pickup is placed at this point until other code moves it.
				_initPos = new Vector3(500,500,500);
		}

		public void GenerateAmmo()
		{
				_burst = Instantiate(_burstPrefab) as GameObject;
				_burst.transform.position = _initPos;

				for(int i=0; i <MAX_NUMBER_OF_AMMO; i++)
				{
						_ammo = Instantiate(_ammoPrefab) as GameObject;
						_ammoVC = (_ammo.AddComponent<Ammo>()).GetComponent<Ammo>();
						_ammoVC.ammoDropType = WeaponType.Shotgun;
						_ammoVC.dropPercentage = 70;
						_ammoVC.particle = _burst;
						_ammoVC.numberOfAmmo = 8;
						_ammo.transform.position = _initPos;
						_ammoPool.Add(_ammo);
				}
		}

		public List<GameObject> getAmmoList()
		{
				return _ammoPool;
		}

		public void SetAmmoEnable(bool enable)
		{
				for(int i=0; i< _ammoPool.Count; i++)
				{
						_ammoPool[i].SetActive(enable);
				}
		}
}
