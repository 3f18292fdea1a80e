/*
 * Places pooled ammo pickups on the track ahead of the player and recycles the ones the player has
 * passed. SetAmmoList and Initialize must run before CreateAmmo. CreateAmmo rolls a drop chance
 * and moves the pool entry at index cnt to a random x at height 15 and the given z. RepositionAmmo
 * moves the front entry to the back of the list, parks it and resets cnt.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmmoPosition : MonoBehaviour {
	
	private const float AMMO_INTERVAL_POSITION_Z = 500f;
	private const float AMMO_POSITION_Y = 15f;
	private const float AMMO_POSITION_X = 0f;

	private GameObject	_player;
	private GameObject 	_ammo;

	private List<GameObject> _ammoList;

	private Vector3	_ammoPos;
	private Vector3 _initialPos;
	private Vector3 _positionAmmo;

	private int 	cnt;

    public bool 	ammoCreate;

	public void SetPlayer(GameObject player){
		_player = player;
	}

	public void SetAmmoList(List<GameObject> ammoList){
		_ammoList = ammoList;
	}

	public void Initialize(){
		_positionAmmo 	= new Vector3(0f,0f,0f);
		// All three components use the same constant, so the parking spot is (500, 500, 500).
		_initialPos 	= new Vector3(AMMO_INTERVAL_POSITION_Z,AMMO_INTERVAL_POSITION_Z,AMMO_INTERVAL_POSITION_Z);

		ammoCreate 		= true;
		cnt 			= 0;
	}

	public void CreateAmmo(float z){
		// The int overload excludes the maximum, so the roll is 1 to 99.
		int _randomPercentage  = Random.Range (1,100);

		Ammo ammoScript;
                
		// Only indices 0 and 1 are placed. A third call just resets cnt to 0 without placing
		// anything.
		if (cnt <= 1) {
			GameObject _ammo = _ammoList [cnt];
			ammoScript = _ammo.GetComponent<Ammo> ();
            
            // For example, a dropPercentage of 30 places the pickup on rolls 1 to 29.
            if ( _randomPercentage < ammoScript.dropPercentage) {
                _ammo.transform.position = ammoPos (z);
				cnt++;
			}

		} else {
            cnt = 0;
		}
	}

	private Vector3 ammoPos(float z){
		float posX = Random.Range (-50,50);
		_positionAmmo.Set( posX, AMMO_POSITION_Y, z);

        _ammoPos = _positionAmmo;
		
		return _ammoPos;
	}

    /// <summary>
    /// Uses the passed player, not the _player field.
    /// </summary>
    public void RepositionAmmo(GameObject _player) {
        GameObject l_Ammo = _ammoList[0];
        if (l_Ammo != null)
        {
            if (_player.transform.position.z > l_Ammo.transform.position.z + 50)
            {
                _ammoList.Remove(l_Ammo);
                l_Ammo.transform.position = _initialPos;
                _ammoList.Add(l_Ammo);
                cnt = 0;
            }
        }
    }
}
