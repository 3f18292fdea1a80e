/*
 * Unity component holding an integer index and a PlayerWeaponDC reference, both as public fields.
 */
using UnityEngine;

public class StoreWeaponVC : MonoBehaviour 
{
    public int index;
    public PlayerWeaponDC weaponDC;
}
