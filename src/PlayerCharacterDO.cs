using UnityEngine;


public class PlayerCharacterDO {

	public float runSpeed = 300;

	public float speedIncrement = 20;

	public float jumpSpeed = 70;

	public float lateralSpeed = 120;

	public float gravity = 20;

	public float gyroThreshold = 0.5f;

	// use to dictate max speed that the player can move
	//  e.g. when player picks up powerups
	// maxSpeed * multiply or equal (e.g. maxSpeed += 5)	
	public float maxSpeed = 700;

	//  the extra required speed for the player to go faster when it is near the wolf
	public float wolfExtraSpeed = 2.5f;

	public float boostSpeedIncrease = 100;

	public float distanceLimit = 200;

	public bool canBoost = true;

	public bool atDistLimit = false;

	public bool canShield = true;

	public int maxBullets = 20;

	public bool firingEnabled = true;

	public PlayerWeaponDC currentWeapon ;

	public PlayerCharacterDO () { }
	
}
