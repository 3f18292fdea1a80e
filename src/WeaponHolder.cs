/*
 * Decides which scene object each gun type's bullets are parented to: either every gun shares
 * centerBulletHolder, or each gets its own object looked up by name. init must run before
 * getHolderBasedOnGun, or the fields keep whatever was assigned to them directly.
 */
using UnityEngine;

public class WeaponHolder {

	public GameObject knifeBulletHolder;
	public GameObject glock17BulletHolder;
	public GameObject tar21BulletHolder;
	public GameObject m9BulletHolder;
	public GameObject m4a1BulletHolder;
	public GameObject stonerLMGBulletHolder;
	public GameObject shotgunBulletHolder;

	public GameObject centerBulletHolder;
	public bool isCenterHolder = true;

	public WeaponHolder (){}
	public void init(){
		if (!isCenterHolder){
			findAllBulletHolder();
		}
		else{
			// With isCenterHolder true but no centerBulletHolder, nothing is assigned and the
			// fields keep their current values.
			if (centerBulletHolder != null){
				setAllToCenter();
			}
		}
	}

	private void setAllToCenter(){
		knifeBulletHolder = centerBulletHolder;
		glock17BulletHolder = centerBulletHolder;
		tar21BulletHolder = centerBulletHolder;
		m9BulletHolder = centerBulletHolder;
		m4a1BulletHolder = centerBulletHolder;
		stonerLMGBulletHolder = centerBulletHolder;
		shotgunBulletHolder = centerBulletHolder;

	}

	private void findAllBulletHolder(){
		// GameObject.Find matches only active objects, so a holder that is inactive or missing
		// becomes null.
		knifeBulletHolder = GameObject.Find("KnifeB");
		glock17BulletHolder = GameObject.Find("Glock17B");
		tar21BulletHolder = GameObject.Find("TAR21B");
		m9BulletHolder = GameObject.Find("M9B");
		m4a1BulletHolder = GameObject.Find("M4A1B");
		stonerLMGBulletHolder = GameObject.Find("StonerLMGB");
		shotgunBulletHolder = GameObject.Find("ShotgunB");
	}


	public GameObject getHolderBasedOnGun(GunType gunType){
		GameObject holder=null;
		switch (gunType)
		{ 
		case GunType.Knife:
				holder = knifeBulletHolder;
				break;
		case GunType.Glock17:
				holder = glock17BulletHolder;
				break;
		case GunType.M4A1:
				holder = m4a1BulletHolder;
				break;
		case GunType.M9:
				holder = m9BulletHolder;
				break;
		case GunType.Shotgun:
				holder = shotgunBulletHolder;
				break;
		case GunType.StonerLMG:
				holder = stonerLMGBulletHolder;
				break;
		case GunType.TAR21:
				holder = tar21BulletHolder;
				break;
		}
		// null for a GunType with no case.
		return holder;
	}
}
