/*
 * Holds one weapon's stats and round-trips them through a dictionary for saving and loading.
 * FromDictionary reads each field by key with a fallback, and ToDictionary writes the same keys
 * with Save before returning base.ToDictionary. heatStatus and isOverHeat are neither read nor
 * written, so a loaded weapon keeps their initial values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityXMLSerializer;


public class PlayerWeaponDC : BasicSerializableDC {

	//weapon enums
	public GunType gunType;
	public DamageType damageType;
	public WeaponSizeType weaponSizeType;

	//numbers
	public string id = "7bq74iL0x8P22q0";	
	public WeaponType weaponType = WeaponType.Handgun;
	public bool isLocked = true;
	public int ammoMaxRound = 1;
	/// <summary>
	/// Has no initializer, so a new weapon starts with 0 ammo left until it is loaded or set.
	/// </summary>
	public int ammoLeft;
	public int ammoMax = 100;
	public int initialAmmo = 500;
	public float stunTime = 0.5f;
	public float accuracy = 0.9f;
	public float rateOfFire = 0.5f;
	public float effRate = 2.0f;
	public float speed = 60.0f;
	public float damage = 10.0f;
	public int bloodPointsPrice = 1000;
	public float moneyPrice;
	public int fullAmmoPrice = 1;

	public bool canOverHeat;
	public float heatStatus = 0;
	public bool isOverHeat = false;


	public PlayerWeaponDC(

	) {

	}

	/// <summary>
	/// The fallbacks for missing keys differ from the field initializers. A dictionary without
	/// ammoMax gives 0 rather than 100, and one without weaponType gives Assult rather than
	/// Handgun.
	/// </summary>
	public override void FromDictionary(Dictionary<string,object> dict) {
		id = Get<string>(dict, "id", string.Empty) ;		
		gunType = Get<GunType>(dict, "gunType", GunType.Knife) ;
		weaponType = Get<WeaponType>(dict, "weaponType", WeaponType.Assult) ;
		damageType = Get<DamageType>(dict, "damageType", DamageType.Single) ;
		weaponSizeType = Get<WeaponSizeType>(dict, "weaponSizeType", WeaponSizeType.BigGuns) ;
		ammoMaxRound = Get<int>(dict, "ammoMaxRound", 0) ;		
		isLocked = Get<bool>(dict, "isLocked", true) ;		
		ammoLeft = Get<int>(dict, "ammoLeft", 0);
		ammoMax = Get<int>(dict, "ammoMax", 0) ;
		initialAmmo = Get<int>(dict, "initialAmmo", 0) ;
		stunTime = Get<float>(dict, "stunTime", 0) ;
		accuracy = Get<float>(dict, "accuracy", 0) ;
		rateOfFire = Get<float>(dict, "rateOfFire", 0) ;
		effRate = Get<float>(dict, "effRate", 0) ;
		speed = Get<float>(dict, "speed", 0) ;
		damage = Get<float>(dict, "damage", 0) ;
		bloodPointsPrice = Get<int>(dict, "bloodPointsPrice", 0) ;
		moneyPrice = Get<float>(dict, "moneyPrice", 0) ;
		fullAmmoPrice = Get<int>(dict, "fullAmmoPrice", 0) ;		
		// A missing canOverHeat key yields true, whereas a new instance starts with false.
		canOverHeat = Get<bool>(dict, "canOverHeat", true);
	}

	/// <summary>
	/// Every key written here is one that FromDictionary reads, so saving and then loading restores
	/// these fields.
	/// </summary>
	public override Dictionary<string,object> ToDictionary() {
		Save<string>("id", id) ;		
		Save<GunType>("gunType", gunType);
		Save<WeaponType>("weaponType", weaponType);
		Save<DamageType>("damageType", damageType);
		Save<bool>("isLocked", isLocked);
		Save<int>("ammoLeft", ammoLeft);
		Save<int>("ammoMax", ammoMax);
		Save<int>("initialAmmo", initialAmmo);
		Save<float>("stunTime", stunTime);	
		Save<float>("accuracy", accuracy);
		Save<float>("rateOfFire", rateOfFire);
		Save<float>("effRate", effRate);
		Save<float>("speed", speed);
		Save<float>("damage", damage);
		Save<int>("bloodPointsPrice", bloodPointsPrice);
		Save<float>("moneyPrice", moneyPrice);
		Save<int>("fullAmmoPrice", fullAmmoPrice);
		Save<WeaponSizeType>("weaponSizeType", weaponSizeType);
		Save<int>("ammoMaxRound", ammoMaxRound);
		Save<bool>("canOverHeat", canOverHeat);
		return base.ToDictionary();
	}


}
