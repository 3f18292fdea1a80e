/*
 * Keeps one scene object per gun type in weaponAssetsDict and switches which one is shown. init
 * looks each weapon up in the scene by the name Cast.enumToStr gives for its GunType, switches off
 * a muzzle child under each firearm's gun child, and hides everything. enableWeapon then hides
 * currentWeapon if it is active and shows the requested one. generateWeapons builds the same
 * dictionary from prefabs instead, parenting them under weaponHolder.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponRepository {

	public GameObject weaponHolder;
	public GunType currentWeapon;

	public Dictionary<GunType,GameObject> weaponAssetsDict = new Dictionary<GunType,GameObject>();

	public WeaponRepository (){}
	public void init(){
		// Call once: getWeapons uses Dictionary.Add, which throws on a second call because the
		// keys already exist.
		getWeapons();
	}

	private void getWeapons(){
		// Each weapon object must be active in the scene under its enum name, since
		// GameObject.Find skips inactive objects and a null entry makes later calls on it throw.
		weaponAssetsDict.Add(GunType.Knife,GameObject.Find( Cast.enumToStr(typeof(GunType),GunType.Knife) ));
		weaponAssetsDict.Add(GunType.Glock17,GameObject.Find( Cast.enumToStr(typeof(GunType),GunType.Glock17) ));
		// Each firearm needs a child named gun holding the named muzzle child; the Knife has no
		// such step.
		weaponAssetsDict[GunType.Glock17].transform.FindChild("gun").FindChild( "muzzle_grp_handguns_glock" ).gameObject.SetActive(false);

		weaponAssetsDict.Add(GunType.M4A1,GameObject.Find( Cast.enumToStr(typeof(GunType),GunType.M4A1) ));
		weaponAssetsDict[GunType.M4A1].transform.FindChild("gun").FindChild( "muzzle_grp_M4A1" ).gameObject.SetActive(false);

		weaponAssetsDict.Add(GunType.M9,GameObject.Find( Cast.enumToStr(typeof(GunType),GunType.M9) ));
		weaponAssetsDict[GunType.M9].transform.FindChild("gun").FindChild( "muzzle_grp_handguns_M9" ).gameObject.SetActive(false);

		weaponAssetsDict.Add(GunType.Shotgun,GameObject.Find( Cast.enumToStr(typeof(GunType),GunType.Shotgun) ));
		weaponAssetsDict[GunType.Shotgun].transform.FindChild("gun").FindChild( "muzzle_flare_shotgun" ).gameObject.SetActive(false);

		weaponAssetsDict.Add(GunType.StonerLMG,GameObject.Find( Cast.enumToStr(typeof(GunType),GunType.StonerLMG) ));
		weaponAssetsDict[GunType.StonerLMG].transform.FindChild("gun").FindChild( "muzzle_grp_LMG1" ).gameObject.SetActive(false);

		weaponAssetsDict.Add(GunType.TAR21,GameObject.Find( Cast.enumToStr(typeof(GunType),GunType.TAR21) ));
		weaponAssetsDict[GunType.TAR21].transform.FindChild("gun").FindChild( "m4a1" ).gameObject.SetActive(false);
		
		// Leaves every weapon inactive, so one must be shown through enableWeapon.
		hideAllWeapons();
	}

	private void generateWeapons(){
		// Needs weaponHolder set; since it adds the same keys as getWeapons, both cannot run on
		// one instance.
		string ASSET_CLIPPATH = "Prefabs/Weapon/";
		Vector3 newPos = Vector3.zero;

		weaponAssetsDict.Add(GunType.Knife, (GameObject)GameObject.Instantiate( 
			Resources.Load( ASSET_CLIPPATH + Cast.enumToStr(typeof(GunType), GunType.Knife ) ) ) 
		);
		weaponAssetsDict[GunType.Knife].transform.parent = weaponHolder.transform;
		// position and eulerAngles are world values, so after parenting each weapon sits at the
		// world origin with zero rotation, not at the holder.
		weaponAssetsDict[GunType.Knife].transform.position = newPos;
		weaponAssetsDict[GunType.Knife].transform.eulerAngles = newPos;

		weaponAssetsDict.Add(GunType.Shotgun, (GameObject)GameObject.Instantiate( 
			Resources.Load( ASSET_CLIPPATH + Cast.enumToStr(typeof(GunType), GunType.Shotgun ) ) ) 
		);
		weaponAssetsDict[GunType.Shotgun].transform.parent = weaponHolder.transform;
		weaponAssetsDict[GunType.Shotgun].transform.position = newPos;
		weaponAssetsDict[GunType.Shotgun].transform.eulerAngles = newPos;

		weaponAssetsDict[GunType.Shotgun].transform.FindChild("gun").FindChild( "muzzle_flare_shotgun" ).renderer.enabled = false;
		// Unlike getWeapons, these firearms stay active here and only their muzzle and gun
		// renderers are turned off.
		weaponAssetsDict[GunType.Shotgun].transform.FindChild("gun").gameObject.renderer.enabled = false;

		weaponAssetsDict.Add(GunType.Glock17, (GameObject)GameObject.Instantiate( 
			Resources.Load( ASSET_CLIPPATH + Cast.enumToStr(typeof(GunType), GunType.Glock17 ) ) ) 
		);
		weaponAssetsDict[GunType.Glock17].transform.parent = weaponHolder.transform;
		weaponAssetsDict[GunType.Glock17].transform.position = newPos;
		weaponAssetsDict[GunType.Glock17].transform.eulerAngles = newPos;
		Debug.Log( weaponAssetsDict[GunType.Glock17].transform.FindChild("gun").FindChild( "muzzle_grp_handguns_glock" ).gameObject.name );
		weaponAssetsDict[GunType.Glock17].transform.FindChild("gun").FindChild( "muzzle_grp_handguns_glock" ).gameObject.renderer.enabled = false;
		weaponAssetsDict[GunType.Glock17].transform.FindChild("gun").gameObject.renderer.enabled = false;

		weaponAssetsDict.Add(GunType.M4A1, (GameObject)GameObject.Instantiate( 
			Resources.Load( ASSET_CLIPPATH + Cast.enumToStr(typeof(GunType), GunType.M4A1 ) ) ) 
		);
		weaponAssetsDict[GunType.M4A1].transform.parent = weaponHolder.transform;
		weaponAssetsDict[GunType.M4A1].transform.position = newPos;
		weaponAssetsDict[GunType.M4A1].transform.eulerAngles = newPos;
		
		weaponAssetsDict[GunType.M4A1].transform.FindChild("gun").FindChild( "muzzle_grp_M4A1" ).renderer.enabled = false;
		weaponAssetsDict[GunType.M4A1].transform.FindChild("gun").gameObject.renderer.enabled = false;

		weaponAssetsDict.Add(GunType.M9, (GameObject)GameObject.Instantiate( 
			Resources.Load( ASSET_CLIPPATH + Cast.enumToStr(typeof(GunType), GunType.M9 ) ) ) 
		);
		weaponAssetsDict[GunType.M9].transform.parent = weaponHolder.transform;
		weaponAssetsDict[GunType.M9].transform.position = newPos;
		weaponAssetsDict[GunType.M9].transform.eulerAngles = newPos;
		
		weaponAssetsDict[GunType.M9].transform.FindChild("gun").FindChild( "muzzle_grp_handguns_M9" ).renderer.enabled = false;
		weaponAssetsDict[GunType.M9].transform.FindChild("gun").gameObject.renderer.enabled = false;


		weaponAssetsDict.Add(GunType.StonerLMG, (GameObject)GameObject.Instantiate( 
			Resources.Load( ASSET_CLIPPATH + Cast.enumToStr(typeof(GunType), GunType.StonerLMG ) ) ) 
		);
		weaponAssetsDict[GunType.StonerLMG].transform.parent = weaponHolder.transform;
		weaponAssetsDict[GunType.StonerLMG].transform.position = newPos;
		weaponAssetsDict[GunType.StonerLMG].transform.eulerAngles = newPos;
		
		weaponAssetsDict[GunType.StonerLMG].transform.FindChild("gun").FindChild( "muzzle_grp_LMG1" ).renderer.enabled = false;
		weaponAssetsDict[GunType.StonerLMG].transform.FindChild("gun").gameObject.renderer.enabled = false;

		weaponAssetsDict.Add(GunType.TAR21, (GameObject)GameObject.Instantiate( 
			Resources.Load( ASSET_CLIPPATH + Cast.enumToStr(typeof(GunType), GunType.TAR21 ) ) ) 
		);
		weaponAssetsDict[GunType.TAR21].transform.parent = weaponHolder.transform;
		weaponAssetsDict[GunType.TAR21].transform.position = newPos;
		weaponAssetsDict[GunType.TAR21].transform.eulerAngles = newPos;
		
		weaponAssetsDict[GunType.TAR21].transform.FindChild("gun").FindChild( "m4a1" ).renderer.enabled = false;
		weaponAssetsDict[GunType.TAR21].transform.FindChild("gun").gameObject.renderer.enabled = false;
		
		hideAllWeapons();

	}

	public void hideAllWeapons(){
		foreach(KeyValuePair<GunType,GameObject> p in weaponAssetsDict){
			p.Value.SetActive(false);
			hideWeapon(p.Value);
		}
	}
	
	public void enableWeapon(GunType gunType){
		// currentWeapon must be a key in weaponAssetsDict, including its default value before the
		// first call, or the lookup throws. Example: with M9 current and active,
		// enableWeapon(Shotgun) hides M9, shows Shotgun and records Shotgun.
		if (weaponAssetsDict[currentWeapon].activeSelf){
			hideWeapon(weaponAssetsDict[currentWeapon]);
		} 
		showWeapon(weaponAssetsDict[gunType]);
		currentWeapon = gunType;
	}

	private void hideWeapon(GameObject go){
		go.SetActive(false);
		// Acts only on the first MeshRenderer found, and only when there is one.
		MeshRenderer[] meshes = go.GetComponentsInChildren<MeshRenderer>();
		int meshesLen = meshes.Length;
		if (meshesLen > 0){
			meshes[0].renderer.enabled = false;
			if (meshes[0].transform.FindChild("gun") != null){ 
				meshes[0].transform.FindChild("gun").renderer.enabled = true;
			}
			go.SetActive(false);
		}
	}

	private void showWeapon(GameObject go){
		go.SetActive(true);
		// After activation the object must have at least one MeshRenderer in its children, or
		// meshes[0] throws; only that first renderer is switched on.
		MeshRenderer[] meshes = go.GetComponentsInChildren<MeshRenderer>();
		meshes[0].renderer.enabled = true;	
		if (meshes[0].transform.FindChild("gun") != null){ 
			meshes[0].transform.FindChild("gun").renderer.enabled = true;
		}	
	}
}
