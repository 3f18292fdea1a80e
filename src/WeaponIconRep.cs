/*
 * Keeps, for each of three weapon slots, a two-entry list of sprite names, with the enabled name
 * at index 0 and the disabled name at index 1. It also keeps a fixed table of ammo icon names.
 * generateWeaponIcons builds a gun's list and stores it in a slot, and setTotalWeaponIconString
 * gathers the three slot lists in slot order. generateAmmoIcons must run before getAmmoIcon:
 * ammoList starts empty, so indexing it would throw ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using UnityEngine;
public class WeaponIconRep {
	public List<string> wi1;
	public List<string> wi2;
	public List<string> wi3;
	
	public List<string> ammoList;
	
	public List<List<string>> totalWeaponIconList;
	
	public  WeaponIconRep (){
		
		wi1 = new List<string>();
		wi2 = new List<string>();
		wi3 = new List<string>();
		
		
		ammoList = new List<string>();
		
		totalWeaponIconList = new List<List<string>>();
	}
	/// <summary>
	/// Builds a fresh list on each call; a gun value outside the listed cases leaves it empty, and
	/// the empty list is still assigned to the slot.
	/// </summary>
	public void generateWeaponIcons (GunType gunType, WeaponSlotType slotType){
		List<string> wiList = new List<string>();
			switch(gunType){
			case GunType.Knife:
				wiList.Add("Knife_Enabled");
				wiList.Add("Knife_Disabled");
				break;
			case GunType.Glock17:
				wiList.Add("Glock17_Enabled");
				wiList.Add("Glock17_Disabled");
				break;
			case GunType.Shotgun:
				wiList.Add("Shotgun_Enabled");
				wiList.Add("Shotgun_Disabled");
				break;
			case GunType.StonerLMG:
				wiList.Add("StonerLMG_Enabled");
				wiList.Add("StonerLMG_Disabled");
				break;
			case GunType.M4A1:
				wiList.Add("M4A1_Enabled");
				wiList.Add("M4A1_Disabled");
				break;
			case GunType.M9:
				wiList.Add("M9_Enabled");
				wiList.Add("M9_Disabled");
				break;
			case GunType.TAR21:
				wiList.Add("TAR21_Enabled");
				wiList.Add("TAR21_Disabled");
				break;
			}

		// Replaces the slot's list reference rather than refilling it, so lists already handed out
		// by setTotalWeaponIconString keep their old contents.
		this.assignToSlot(wiList, slotType);
	}
	/// <summary>
	/// Clearing first keeps exactly four entries at fixed indices: 0 knife, 1 9mm, 2 shotshell, 3
	/// 5.56mm.
	/// </summary>
	public void generateAmmoIcons(){
		ammoList.Clear();
		ammoList.Add("ammo_knife");
		ammoList.Add("bullets_9mm");
		ammoList.Add("bullets_shotshell");
		ammoList.Add("bullets_5.56mm");
	}
	/// <summary>
	/// Maps guns to ammoList indices: M9 gives index 1, "bullets_9mm", and any unlisted gun falls
	/// back to index 0.
	/// </summary>
	public string getAmmoIcon(PlayerWeaponDC weapon){
		switch(weapon.gunType){
		case GunType.Knife:
			return this.ammoList[0];
		case GunType.Shotgun:
			return this.ammoList[2];
		case GunType.Glock17:
			return this.ammoList[1];
		case GunType.M9:
			return this.ammoList[1];
		case GunType.M4A1:
			return this.ammoList[3];
		case GunType.StonerLMG:
			return this.ammoList[3];
		case GunType.TAR21:
			return this.ammoList[3];
		}
		return this.ammoList[0];
	}
	/// <summary>
	/// A slot value outside the three cases leaves every list unchanged.
	/// </summary>
	private void assignToSlot(List<string> wiList, WeaponSlotType slotType){
		switch(slotType){
		case WeaponSlotType.Slot1:
				this.wi1 = wiList;
				break;
		case WeaponSlotType.Slot2:
				this.wi2 = wiList;
				break;
		case WeaponSlotType.Slot3:
				this.wi3 = wiList;
				break;
		}
	}
	/// <summary>
	/// Creates a new outer list each call, but the inner lists are the same objects as wi1, wi2 and
	/// wi3.
	/// </summary>
	public List<List<string>> setTotalWeaponIconString(){
		this.totalWeaponIconList = new List<List<string>>();
		totalWeaponIconList.Add(wi1);
		totalWeaponIconList.Add(wi2);
		totalWeaponIconList.Add(wi3);
		return this.totalWeaponIconList;
	}
}
