/*
 * Sets weapon-button and ammo-slider sprites from icon names that WeaponIconRep builds, after a
 * caller supplies the UI objects and weapon lists through the setters. Initialize must run before
 * any icon method because it creates the WeaponIconRep. setWeaponString builds each slot's icon
 * names, and setWeapon then uses them to mark one slot's button as enabled.
 */
using UnityEngine;
using System.Collections.Generic;


public class GUIView
{
	//////////////////////////////////////////////////////
	#region(Private Fields)
	
	//Values
	const int ENABLE = 0;
	const int DISABLE = 1;
	
    private List<GameObject> _weaponButtonlist;
	private List<PlayerWeaponDC> _weaponEquippedlist;
	private GameObject _uiSliderBullet;
	private UILabel _numBullets;
	private UILabel _numBulletsMax;
	private float maxUISliderValue;

	private WeaponIconRep _weaponIconRep;
	
	#endregion
	
	//////////////////////////////////////////////////////
	#region(Public Methods)
	
	//Constructor
    public GUIView ()
    {

    }

    public void Initialize ()
    {
		_weaponIconRep = new WeaponIconRep ();
		maxUISliderValue = 0;
    }
	
	public void setWeaponButtons (List<GameObject>buttonList)
	{
		_weaponButtonlist = buttonList;
	}
	
	public void serWeaponEquippedList (List <PlayerWeaponDC> weaponList)
	{
		_weaponEquippedlist = weaponList;
	}
	
	public void setWeaponString (List<GunType>gunList)
	{
		// The list position is cast to WeaponSlotType, so the gun order must follow the slot
		// order.
		for (int i = 0, max = gunList.Count; i < max; i++) {
			_weaponIconRep.generateWeaponIcons (gunList [i], (WeaponSlotType)i);
		}
		_weaponIconRep.setTotalWeaponIconString ();
	}
    
	public void setWeapon (WeaponSlotType slotType)
	{
		enableWeapon ((int)slotType);
	}
	
	void enableWeapon (int slot)
	{
		// Counts equipped weapons, but indexes the button and icon lists, which need as many
		// entries. Example: slot 1 of three gives button 1 the enabled icon and buttons 0 and 2
		// the disabled one.
		for (int i = 0, max = _weaponEquippedlist.Count; i < max; i++) {
			if (i == slot) {
				_weaponButtonlist [i].transform.FindChild ("Background").GetComponent<UISlicedSprite>().spriteName = _weaponIconRep.totalWeaponIconList[i][ENABLE];
			} else {
				
				_weaponButtonlist [i].transform.FindChild ("Background").GetComponent<UISlicedSprite>().spriteName = _weaponIconRep.totalWeaponIconList[i][DISABLE];
			}
		}
	}
	
	public void setAmmoString ()
	{
		_weaponIconRep.generateAmmoIcons ();
	}
	
	public void setAmmo (PlayerWeaponDC weapon)
	{
		string spriteName = _weaponIconRep.getAmmoIcon (weapon);
		// Needs setUISlider to have been called first.
		_uiSliderBullet.transform.FindChild ("Foreground").GetComponent<UIFilledSprite>().spriteName = spriteName;
	}
	
	public void setUISlider (GameObject uiSlider)
	{
		_uiSliderBullet = uiSlider;
	}
	
	public void setLabelNumBullets(UILabel numBullets)
	{
		_numBullets = numBullets;
	}
	
	public void setLabelNumBulletsMax(UILabel numBulletsMax)
	{
		_numBulletsMax = numBulletsMax;
	}
	
	public void setBulletOnFire (PlayerWeaponDC weapon, int bulletCount)
	{
		
	}
	
		
	#endregion
	
}
