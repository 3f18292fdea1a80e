/*
 * Holds the player's current weapon values and its bullet pool. Initialize finds the bullet spawn
 * point, loads the bullet and target prefabs, spawns one target and creates the repository.
 * SelectWeapon copies speed, id, type and ammo from a weapon record so the getters can report
 * them, and updateBulletAssets rebuilds the pool with one set per weapon. FireWeapon only records
 * whether the fire input is held.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerItemView 
{
    private GameObject _instantiateBulletPos;    
    public GameObject _currentWeapon;
    private string _currentWeaponName;
    private WeaponType _currentWeaponType;
    private float _speed;
    private int _numberOfBullet;
    private PlayerWeaponDC _playerWeaponDC;
    private int _numberOfShoot;
    private Projectile projectile;
    private bool isButtonDown;
    private float _minRange;
    private GameObject _player;
    private GameObject _target;
    private float _xDist;
    private float _hitRate;
    private float timer;
    private GameObject _bulletLoadPrefab;
    private GameObject _boxTargetPrefab;
    private GameObject _boxTarget;
    private GameObject _bulletPrefab;
    private int _currentBulletNum = 1;
    private float weaponTimer;
    private bool canShoot = true;
    private float _maxRange = 20f;
    private bool isOnFiringState;

    private PlayerWeaponDC weapon1;
    private PlayerWeaponDC weapon2;
    private PlayerWeaponDC weapon3;
    private GameObject[] weaponObj1;
    private GameObject[] weaponObj2;
    private GameObject[] weaponObj3;
    private int count;
    private BulletRepository _bulletRep;


    public void Initialize(GameObject player, GameObject enemy)
    {
        _player = player;
        _target = enemy;
        // GameObject.Find looks up an active object by name and gives null when none is named
        // BulletPos.
        _instantiateBulletPos = GameObject.Find("BulletPos");

        _bulletLoadPrefab = (GameObject)Resources.Load("Prefabs/Bullets/BulletLoad"); 
		_boxTargetPrefab = (GameObject)Resources.Load("BoxTarget");
		_boxTarget = GameObject.Instantiate(_boxTargetPrefab) as GameObject;
        _bulletRep = new BulletRepository();
    }
    public void DoUpdate()
    {        
    }

    public void DrawGUI()
    {
    }

    public void FireWeapon(bool pressed)
    {
        isOnFiringState = pressed;
    }

    /// <summary>
    /// Values are copied at selection, so later changes to the record's ammo show in getBullet only
    /// after SelectWeapon is called again.
    /// </summary>
    public void SelectWeapon(PlayerWeaponDC w)
    {
        _playerWeaponDC = w;
        _speed = w.speed;
        _currentWeaponName = w.id;
        _currentWeaponType = w.weaponType;
        _numberOfBullet = w.ammoLeft;
    }

    public void resetWeaponTimer() {
        weaponTimer = 0;
    }

    void playAmmoShot() {
        PlayerSignals.onPlaySound.dispatch(_playerWeaponDC); // plays audio
    }

    /// <summary>
    /// Plays the shot sound and restarts the weapon timer only while canShoot is true.
    /// </summary>
    void DoFireWeapon() {
        if (canShoot) {
            playAmmoShot();
            resetWeaponTimer();
        }        
    }

    /// <summary>
    /// Destroys every existing bullet first, then generates bullets for each weapon with amount
    /// passed along, its list index becoming the slot: the second weapon goes to slot value 1. An
    /// empty list regenerates nothing.
    /// </summary>
    public void updateBulletAssets(List<PlayerWeaponDC> w, int amount) {
        _bulletRep.destroyAllBullets();
        int cnt = w.Count;
        if (cnt > 0) {
            Debug.LogError("ME3?");
            for (int i = 0; i < cnt; i++) {
                _bulletRep.generateBullets(w[i].gunType, (WeaponSlotType)i, amount);
            }
        }
    }

    public int getBullet()
    {
        return _numberOfBullet;
    }

    public bool canFireSimultanously() {
        return canShoot;
    }

    public WeaponType getWeaponType() {
        return _currentWeaponType;
    }
}
