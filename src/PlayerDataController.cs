/*
 * Keeps the game-facing API over one PlayerDataProxy, which holds account data (persistent
 * progress, weapons, audio and trophies) and info data (the current round's enemy life, hits and
 * blood drop bonus). Most methods read or change a field of that data and pass the new value to a
 * proxy setter, so the proxy stays the single owner. Either initController or Initialize must run
 * before anything else, because the proxy is only created there. Some changes write to disk at
 * once through saveAccountData, while others wait for a later save.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class PlayerDataController : BasicController {

	/// <summary>
	/// Stays null until initProxy runs, so any call made before initialization throws a
	/// NullReferenceException.
	/// </summary>
	private PlayerDataProxy _playerDataProxy;

	public PlayerDataController() {
	}
	
	// GETTERS
	
	public string getLocale {
		get {
			return _playerDataProxy.PlayerInfoDO.locale;
		}
	}
	
	/// <summary>	
	/// Controller destruction 
	/// </summary>
	public void destroyController() {
		// Signals are removed before the proxy is destroyed, so no handler can reach a proxy that
		// is being torn down.
		removeSignals();
		_playerDataProxy.destroy();
	}
	
	/// <summary>
	/// Controller initialization 
	/// </summary>
	public void initController() {
		// A second call does nothing, so the proxy is not replaced and no data is lost;
		// base.Initialize runs last, after the proxy and signals exist.
		if(isInitialized) return;
		this.initProxy();
		this.addSignals();
		base.Initialize();
	}
	
	/// <summary>
	/// Initializes The Proxy
	/// </summary>
	private void initProxy() {
		_playerDataProxy = new PlayerDataProxy();
		_playerDataProxy.init();
	}
	
	private void initMission() {

	}
	
	/// <summary>
	/// Adds the signals.
	/// </summary>
	private void addSignals() {

	}
	
	
	/// <summary>
	/// Removes the signals.
	/// </summary>
	public void removeSignals() {
		
	}

	/// <summary>
	/// Only forwards the flag; onCheat reads it back from the proxy.
	/// </summary>
	public void setCheat(bool useCheat){
		this._playerDataProxy.setCheat(useCheat);
	}

	public void setLocale(string str) {
		this._playerDataProxy.PlayerInfoDO.locale = str;
	}
	
	public bool onCheat(){
		return this._playerDataProxy.getCheat();
	}

	public void addBloodPoints(long val)
	{
		// Reads the current total, adds the amount and hands the sum to the proxy, for example 100
		// + 25 gives 125; the value is not clamped.
		long curbp = this._playerDataProxy.PlayerAccountDO.bloodPoints + val;
		this._playerDataProxy.setBloodPoints(curbp);
	}
	
	public void removeBloodPoints(long val)
	{
		// The value is not clamped, so removing more than the balance gives a negative total, for
		// example 10 - 25 gives -15.
		long curbp = this._playerDataProxy.PlayerAccountDO.bloodPoints - val;
		this._playerDataProxy.setBloodPoints(curbp);
	}

    public void setAccountToOld(){
        _playerDataProxy.setAccountToOld();
    }

    public WeaponSizeType addRandomAmmo(int natoAmmo, int ammo9m, int shotgunShell) {
        // The int overload of Range leaves out the upper bound, so the result is 0, 1 or 2, one
        // value for each branch below.
        int ammoRandNum = UnityEngine.Random.Range(0, 3);
        // Each branch replaces this starting value, so it is never returned.
        WeaponSizeType randWeaponSize = WeaponSizeType.SmallWeapon; 
        
        // Branch 0 gives ammo9m to SmallGuns, 1 gives shotgunShell to MediumGuns, and 2 gives
        // natoAmmo to BigGuns; each call to addSharedAmmoCount also saves the account.
        if(ammoRandNum == 0) {
            randWeaponSize = WeaponSizeType.SmallGuns;
            addSharedAmmoCount(WeaponSizeType.SmallGuns, ammo9m);
        } else if (ammoRandNum == 1) {
            randWeaponSize = WeaponSizeType.MediumGuns;
            addSharedAmmoCount(WeaponSizeType.MediumGuns, shotgunShell);
        } else {
            randWeaponSize = WeaponSizeType.BigGuns;
            addSharedAmmoCount(WeaponSizeType.BigGuns, natoAmmo);
        }
        return randWeaponSize;
    }

	public void resetTrophyData()
	{
		_playerDataProxy.resetTrophyData();
	}
	
	public void saveAccountData()
	{
		_playerDataProxy.updateAccountLocalData(UpdateType.Save);
	}
	
	public void loadAccountData()
	{
		_playerDataProxy.updateAccountLocalData(UpdateType.Load);
	}

	public void resetInfoData()
	{
		_playerDataProxy.resetInfoData();
	}

	public void resetAccountData()
	{
		// Passes true to initDefaultData, which resets the account to default values rather than
		// loading saved data.
		_playerDataProxy.initDefaultData(true);
	}


	public bool toggleAudioBGM(){
		// The assignment's value is returned, so the caller and the account data both get the
		// audio manager's new BGM state, which is kept on the next save.
		return this._playerDataProxy.PlayerAccountDO.audioBGMEnabled = static_audiomanager.getInstance.toggleBGM();
	}
	
	public bool toggleAudioSFX(){
		return this._playerDataProxy.PlayerAccountDO.audioSFXEnabled = static_audiomanager.getInstance.toggleSFX();
	}
	
	public bool toggleVibe(){
		// Flips the stored flag and returns the new value; no audio manager call is made here.
		this._playerDataProxy.PlayerAccountDO.vibeEnabled = !this._playerDataProxy.PlayerAccountDO.vibeEnabled;
		return this._playerDataProxy.PlayerAccountDO.vibeEnabled;
	}
	
	public void setBGMOn(bool flag){
		// Only changes the audio manager; the account flag read by initAudio is not changed.
		static_audiomanager.getInstance.setBGMOn(flag);
	}
	
	public void setSFXOn(bool flag){
		static_audiomanager.getInstance.setSFXOn(flag);
	}

    public void addStage()
    {
        this._playerDataProxy.PlayerAccountDO.stageNumber += 1;
       
    }

    public int getStage()
    {
        return this._playerDataProxy.PlayerAccountDO.stageNumber;
    }
	public void initAudio(){
		// Pushes the saved flags to the audio manager; call this after account data is loaded so
		// the audio matches the saved settings.
		static_audiomanager.getInstance.setBGMOn(_playerDataProxy.PlayerAccountDO.audioBGMEnabled);
		static_audiomanager.getInstance.setSFXOn(_playerDataProxy.PlayerAccountDO.audioSFXEnabled);
	}
	
	public void addHit(string weaponid, HitType hitType)
	{
		// Throws KeyNotFoundException if weaponid is not a key in weaponsDict.
		float damage = this._playerDataProxy.PlayerAccountDO.weaponsDict[weaponid].damage;
		// If no hit entry matches hitType, getHitIdByType returns an empty string and that is
		// passed on.
		_playerDataProxy.setHit(damage, getHitIdByType(hitType));
		_playerDataProxy.addHits();
	}

    public void addBloodDropBonus()
    {
        this._playerDataProxy.setBloodDropBonus(_playerDataProxy.PlayerInfoDO.bloodDropBonus + 1);
    }

    public bool reduceLife(float damage) {
        bool isDone = false;
        // The new life is read back through getPlayerInfoData before the check. For example, life
        // 10 and damage 12 give -2, so the enemy is marked dead and true is returned.
        this._playerDataProxy.setEnemyLife(_playerDataProxy.PlayerInfoDO.enemyLife - damage);
        // Once life is at or below zero, every later call returns true again and calls
        // setEnemyDead again.
        if (this.getPlayerInfoData().enemyLife <= 0)
        {
            this._playerDataProxy.setEnemyDead(true);
            isDone = true;
        }
        return isDone;
    }

	public void setEnemyLife(float val)
	{
		this._playerDataProxy.setEnemyLife(val);
	}

    public void reduceTimeExtend(){
        // Stops the count from going below zero when it starts at zero.
        if(_playerDataProxy.PlayerAccountDO.timeExtendCount != 0){
            _playerDataProxy.setTimeExtendCount(_playerDataProxy.PlayerAccountDO.timeExtendCount - 1);
        }
    }

    public void addTimeExtend(){
        _playerDataProxy.setTimeExtendCount(_playerDataProxy.PlayerAccountDO.timeExtendCount + 1);
    }

    public void setStart()
    {
        this._playerDataProxy.setCanStart(true);
    }

    public void setGameOver()
    {
        this._playerDataProxy.setGameOver(true);
    }

    public void setRemainingTime(int val)
    {
        this._playerDataProxy.setRemainingTime(val);
    }

    public void setGameOverData() {
        // At game over the round's blood drop bonus is added to the account's blood points, and
        // the account is saved at once.
        this._playerDataProxy.setBloodPoints(this._playerDataProxy.PlayerAccountDO.bloodPoints + this._playerDataProxy.PlayerInfoDO.bloodDropBonus);
        saveAccountData();
    }

	public void disableSlotToken(){
		this._playerDataProxy.setSlotToken(false);
	}
	
	
	public void reduceCurrentAmmo(int ammoMax)
	{
		PlayerWeaponDC currentWeapon = getCurrentWeapon();
		// Weapons whose gunType is Knife are skipped, so their ammo value is never changed here.
		if(currentWeapon.gunType != GunType.Knife){
			this._playerDataProxy.changeWeaponAmmoMax(ammoMax, currentWeapon.id);
		}
	}
	
	public void setCurrentAmmoLeft(int ammo)
	{
		PlayerWeaponDC currentWeapon = getCurrentWeapon();
		this._playerDataProxy.changeWeaponAmmoLeft(ammo, currentWeapon.id);
	}

	public void unlockWeaponByType(WeaponType weaponType)
	{
		Dictionary<string, PlayerWeaponDC> _weaponTempDict = this._playerDataProxy.PlayerAccountDO.weaponsDict;
		// Only the first weapon of the matching type, in dictionary order, is unlocked because of
		// the break.
		foreach (KeyValuePair<string, PlayerWeaponDC> pair in _weaponTempDict) {
			if(pair.Value.weaponType == weaponType)
			{
				this.setLock(false, pair.Value.id);
				break;
			}
		}
	}
	
	public void unlockWeaponByID(string id)
	{

		this.setLock(false, id);
	}
	
	private void setLock(bool isLock, string id)
	{
		// False unlocks the weapon and true locks it.
		if(!isLock)
		_playerDataProxy.unlockWeapon(id);
		else
		_playerDataProxy.lockWeapon(id);
	}

	public void setCurrentWeapon(GunType type)
	{
		// Turns the gun type into a weapon id; if no weapon has that type, the current weapon id
		// is passed back unchanged.
		this._playerDataProxy.setCurrentWeapon(getStringFromGunType(type));
	}

	public void setTrophyDictionary(Dictionary<string, TrophyDC> trophyDict)
	{
		this._playerDataProxy.setTrophyDictionary(trophyDict);
	}

	public void setLockedTrophyList(List<string> lockedTrophyList)
	{
		_playerDataProxy.setTrophyList(lockedTrophyList);
	}

	public void setEpisode(TrophyType episode)
	{
		_playerDataProxy.setEpisode(episode);
	}

	public void setEpisodeTrophyCounter(int count)
	{
		_playerDataProxy.setEpisodeTrophyCounter(count);
	}

	public void setGameOverType(GameOverType type)
	{
		this._playerDataProxy.setGameOverType(type);
	}

	public void setTutorial(bool flag)
	{
		this._playerDataProxy.setTutorial(flag);
	}

	public void addBoosterCount(int val)
	{
		this._playerDataProxy.addBoosterCount(val);
		// Unlike addTimeExtendCount and addShotgunShells, this change is saved to disk at once.
		this.saveAccountData();
	}

	public void addTimeExtendCount(int val)
	{
		this._playerDataProxy.addTimeExtendCount(val);
	}

	public void addShotgunShells(int val)
	{
		this._playerDataProxy.addShotgunShells(val);
	}

	public void setTiltSensitivity(float val)
	{
		this._playerDataProxy.setTiltSensitivity(val);
	}

	public void setSharedAmmoCount(PlayerWeaponDC pdc, int val = 0, WeaponSizeType size = WeaponSizeType.SmallWeapon)
	{
		Dictionary<string, PlayerWeaponDC> _weaponTempDict = getPlayerAccountData().weaponsDict;
		List<string> weaponKeyTemp =  getPlayerAccountData().weaponKeyList;
		// Loops weaponsDict.Count times but indexes weaponKeyList, so the key list must be at
		// least as long and each key must exist in the dictionary, or an exception is thrown.
		for(int i = 0; i < _weaponTempDict.Count; i++)
		{
			if(pdc.weaponSizeType == _weaponTempDict[weaponKeyTemp[i]].weaponSizeType)
			{
				// A nonzero val becomes the shared ammo for every weapon of pdc's size, and zero
				// copies pdc's own ammoMax instead. For example, val 0 and pdc.ammoMax 40 set all
				// same-size weapons to 40.
				_weaponTempDict[weaponKeyTemp[i]].ammoMax = val != 0? val : pdc.ammoMax;
			}
		}
		getPlayerAccountData().weaponsDict = _weaponTempDict;
		this.saveAccountData();
	}
	
	public void addSharedAmmoCount(WeaponSizeType size, int val)
	{
		Dictionary<string, PlayerWeaponDC> _weaponTempDict = getPlayerAccountData().weaponsDict;
		List<string> weaponKeyTemp =  getPlayerAccountData().weaponKeyList;
		
		// The largest ammoMax among weapons of this size is the base, so after this call all
		// weapons of that size hold the same value. For example, weapons with 10 and 30 and val 5
		// both become 35.
		int ammoMax = getSharedAmmoByWeaponSizeType(size);
		for(int i = 0; i < _weaponTempDict.Count; i++)
		{

			
			if(size == _weaponTempDict[weaponKeyTemp[i]].weaponSizeType)
			{
				_weaponTempDict[weaponKeyTemp[i]].ammoMax = ammoMax + val;
			}
		}
		getPlayerAccountData().weaponsDict = _weaponTempDict;
		this.saveAccountData();
	}

	/// <summary>
	/// Gets the trophy count.
	/// </summary>
	/// <returns>The trophy count.</returns>
	public int getTrophyCount()
	{
		// Counts five trophies for each episode before the current one plus the counter within it;
		// an episode value of 2 and a counter of 3 give 13.
		int totalTrophy = (int)this._playerDataProxy.PlayerAccountDO.currentEpisode * 5 + this._playerDataProxy.PlayerAccountDO.episodeTrophyCounter;
		
		return totalTrophy;
	}

	public int getBoosterCount()
	{
		return this._playerDataProxy.PlayerAccountDO.boosterCount;
	}

	public TrophyType getEpisode()
	{
        return this._playerDataProxy.PlayerAccountDO.currentEpisode;
	}

	//Data Process

	public string getStringFromGunType(GunType type)
	{
		Dictionary<string, PlayerWeaponDC> _weaponTempDict = this._playerDataProxy.PlayerAccountDO.weaponsDict;
		string weaponType = this._playerDataProxy.PlayerAccountDO.currentWeapon;
		// Keeps looping after a match, so if several weapons share the type, the last one
		// enumerated wins.
		foreach (KeyValuePair<string, PlayerWeaponDC> pair in _weaponTempDict) {
			if(pair.Value.gunType == type)
			{
				weaponType = pair.Value.id;
				Debug.Log("Weapon Set: " + weaponType + " - weapon: " + pair.Value.gunType);
			}
		}
		
		return weaponType;
	}
	
	public string getHitIdByType(HitType hitType)
	{
		// Stays empty when no hit entry matches; if several match, the last one enumerated wins.
		string hid = string.Empty;
		Dictionary<string, HitDC> tempHitDict = this._playerDataProxy.PlayerInfoDO.hitDict;
		foreach (KeyValuePair<string, HitDC> pair in tempHitDict) {
			if(pair.Value.hitPart == hitType)
				hid = pair.Value.id;
		}
		return hid;
	}

    public PlayerAccountDO getPlayerAccountData()
    {
        return this._playerDataProxy.PlayerAccountDO;
    }

    public PlayerInfoDO getPlayerInfoData()
    {
        return this._playerDataProxy.PlayerInfoDO;
    }

    public GameConfigDO getGameConfigData()
    {
        return this._playerDataProxy.GameConfigDO;
    }

	//Utils

	public bool checkIfCurrentHasAmmo()
	{
		return getCurrentWeapon().ammoMax > 0;
	}
	
	public PlayerWeaponDC getCurrentWeapon()
	{
		PlayerAccountDO padc = getPlayerAccountData();
		// Throws KeyNotFoundException if currentWeapon is not a key in weaponsDict.
		return padc.weaponsDict[padc.currentWeapon];
	}
	
	public PlayerWeaponDC getWeaponByType(GunType gunType)
	{
		Dictionary<string, PlayerWeaponDC> _weaponTempDict = getPlayerAccountData().weaponsDict;
		foreach (KeyValuePair<string, PlayerWeaponDC> pair in _weaponTempDict) {
			// Returns the first match in dictionary order, or null when no weapon has this gun
			// type.
			if(pair.Value.gunType == gunType)
			{
				return pair.Value;
			}
		}
		return null;
	}
	
	public PlayerWeaponDC getWeaponByID(string id){
		return this._playerDataProxy.PlayerAccountDO.weaponsDict[id];
	}
	
	public int getSharedAmmoByWeaponSizeType(WeaponSizeType type)
	{
		Dictionary<string, PlayerWeaponDC> _weaponTempDict = getPlayerAccountData().weaponsDict;
		List<string> _weaponKeyTemp = getPlayerAccountData().weaponKeyList;
		
		int totalMax = 0;
		// Has the same key list precondition as the loops above; the result is 0 when no weapon
		// has this size.
		for(int i = 0; i < _weaponTempDict.Count; i++)
		{
			PlayerWeaponDC pdc = _weaponTempDict[_weaponKeyTemp[i]];
			if(type == pdc.weaponSizeType)
			{
				totalMax = totalMax > pdc.ammoMax ? totalMax : pdc.ammoMax;
			}
		}
		
		return totalMax;
	}

	public bool isFacebookShareAvailable()
	{
		DateTime currentDateTime = DateTime.Now;

		// The difference is in seconds between now and the last app request time.
		float timeDiff = TimeConversion.getTimeDifferenceinSecs(currentDateTime, getPlayerAccountData().lastTimeFBAppRequest);

		// Fewer than 14 requests need 24 hours to pass, so 90000 seconds gives 25 hours and
		// returns true. From 14 requests on, 14 days, or 1209600 seconds, must pass.
		if(getPlayerAccountData().fbAppRequestCounter < 14)
		{

			float timeDiffSecs = timeDiff / 3600;

			return (timeDiffSecs >= 24);
		}
		else
		{
			float timeDiffDays = timeDiff / 86400;
			return (timeDiffDays >= 14);
		}
	}

	
	#region implemented abstract members of BasicController
	
	public override void Initialize ()
	{
		Debug.Log("Player Controller Initialized");
		// The log line is written before the guard, so it also appears on repeated calls. Here
		// base.Initialize runs before the proxy is created.
		if(isInitialized) return;
		base.Initialize ();
		this.initProxy();
		this.addSignals();
	}

	public void setWeaponDirty(bool isDirty){
		_playerDataProxy.setWeaponDirty(isDirty);
	}
	#endregion
}
