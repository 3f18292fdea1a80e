/*
 * Holds the player's saved account data (weapons, trophies, settings, day streak) and the per-run
 * play info, and keeps the account on disk as an encrypted primary file plus a backup copy. init
 * must run first. It builds the directory prefixes in ApplicationDO and creates empty data
 * objects. initDefaultData then either seeds a new account or loads the saved one, refreshes the
 * day streak from server time, rebuilds the hit table and writes the files. The other public
 * methods change the in-memory objects only, and nothing reaches disk until saveLocalAccountData
 * runs through initDefaultData or updateAccountLocalData(Save).
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class PlayerDataProxy{
	private bool _debugMode;

	private PlayerAccountDO _playerAccountDO;
	private PlayerInfoDO _playerInfoDO;
	private GameConfigDO _gameConfigDO;
	private ApplicationDO _appDO;

	/// <summary>
	/// Starts true and is cleared only when a load attempt throws; initDefaultData uses it to
	/// decide whether the backup file is rewritten at the end of start-up.
	/// </summary>
	private bool _loadSuccess = true;

	public  PlayerAccountDO PlayerAccountDO { get{ return _playerAccountDO; }  }
	public  PlayerInfoDO PlayerInfoDO { get{ return _playerInfoDO; }  }
	public  GameConfigDO GameConfigDO { get{ return _gameConfigDO; }  }
	public  ApplicationDO AppDO  { get { return _appDO; } }

	#region MonoBehaviour Methods
	void Awake(){
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// The order matters: initDefaultData reads the paths set by initBaseFullPath and writes into
	/// the objects created by initDataObjects, so neither call can move after it.
	/// </summary>
	public  void init(){
		initBaseFullPath ();
		initDataObjects ();
		initDefaultData ();
		addSignals ();
	}

	/// <summary>
	/// With isReset true, the in-memory account is replaced and the primary account file is
	/// deleted, so the account is seeded again from the weapon and trophy listings; the backup file
	/// is left in place. Either way the result is saved at the end.
	/// </summary>
	public void initDefaultData(bool isReset = false){
		string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		LocalComms.cleanPath (folderPath);
		bool hasFile = false;
		string accFile = _appDO.dataDir + _appDO.accDir + _appDO.accfn;
		// Only the primary file decides between seeding and loading; if just the backup file
		// exists, a fresh account is still seeded.
		hasFile = System.IO.File.Exists (Application.persistentDataPath + "/" + accFile);
		if (isReset) {
			_playerAccountDO = null;
			_playerAccountDO = new PlayerAccountDO();
			if(hasFile){
				System.IO.File.Delete (Application.persistentDataPath + "/" + accFile);
			}
			hasFile = false;
		}
		_debugMode = false;
		if (!_debugMode) {
			if(!hasFile){
				setWeaponListing ();
				resetTrophyData ();
			} 
			else {
				loadLocalAccountData ();
			}
		}
		else {
			setMockData ();
		}
		// The refresh waits on the server clock and may finish after the synchronous steps below,
		// in which case updateSlotToken sees the day count stored before this refresh.
		CoroutineUtility.StartCoroutineStatic (updateTime ());
		updateSlotToken ();
		updateHitListing ();

		if(_playerAccountDO.isNew){
			setAccountToOld ();
		}
		if(!_debugMode){
			saveLocalAccountData();
			// isNew was cleared just above, so in practice the backup copy is rewritten only when
			// no load attempt failed during this start-up.
			if(_playerAccountDO.isNew || _loadSuccess){
				saveLocalAccountData(true);
			}
		}
	}

	void initDataObjects(){
		_playerAccountDO = new PlayerAccountDO ();
		_playerInfoDO  = new PlayerInfoDO ();
		_gameConfigDO = new GameConfigDO ();
	}

	/// <summary>
	/// Replaces the trophy dictionary with a fresh listing, restarts at the Head episode with a
	/// trophy count of zero, and appends each key of the new dictionary to trophyKeyList.
	/// </summary>
	public void resetTrophyData(){
		TrophyListingData trophyListingData = new TrophyListingData ();
		_playerAccountDO.trophyDict = trophyListingData.getTrophyDict ();
		_playerAccountDO.currentEpisode = TrophyType.Head;
		_playerAccountDO.episodeTrophyCounter = 0;

		Dictionary<string, TrophyDC> gDict = _playerAccountDO.trophyDict;
		foreach(string key in gDict.Keys){
			_playerAccountDO.trophyKeyList.Add(key);
		}
	}

	public void setCheat(bool useCheat){
		_playerInfoDO.useCheat = useCheat;
	}

	public bool getCheat(){
		return _playerInfoDO.useCheat;
	}

	public void setEpisode(TrophyType episode){
		_playerAccountDO.currentEpisode = episode;
	}

	public void setEpisodeTrophyCounter(int count){
		Debug.Log ("Episode Counter" + count);
		_playerAccountDO.episodeTrophyCounter = count;
	}

	/// <summary>
	/// A streak of at least one whole day enables the slot token and zeroes the streak; resetTimer
	/// also sets timerReset so the next time refresh restarts counting from the current server
	/// time.
	/// </summary>
	void updateSlotToken(){
		if (_playerAccountDO.consecutiveDays >= 1) {
			_playerAccountDO.slotTokenEnabled = true;
			resetTimer ();
		}
	}

	void updateHitListing(){
		HitListingData hitListingData = new HitListingData ();
		_playerInfoDO.hitDict = hitListingData.getHitDict ();
	}

	void setWeaponListing(){
		WeaponListingData weaponListingData = new WeaponListingData ();
		_playerAccountDO.weaponsDict = weaponListingData.getGameWeaponDict ();
		foreach (PlayerWeaponDC dc in _playerAccountDO.weaponsDict.Values) {
			_playerAccountDO.weaponKeyList.Add(dc.id);
		}
	}

	/// <summary>
	/// isNew is captured before yielding because initDefaultData marks the account old while this
	/// coroutine waits on the server clock; the streak start must follow the value at launch.
	/// </summary>
	IEnumerator updateTime(){
		bool wasNew = _playerAccountDO.isNew;
		if (Application.internetReachability == NetworkReachability.NotReachable ) {
			Debug.Log ("No internet connection");
		}
		else {
			yield return CoroutineUtility.StartCoroutineStatic (JsonWebClock.instance.GetServerTime ());
			_playerAccountDO.timerSuccess = JsonWebClock.instance.IsLastRequestSuccessful();
			System.DateTime ct = JsonWebClock.instance.GetCorrectedSystemLocalTime();
			// For a new account or after a reset, lastTime becomes the current time, so the
			// difference added below is zero and counting starts from now.
			if(wasNew || _playerAccountDO.timerReset){
				_playerAccountDO.lastTime  = ct;
			}
			
			//check if current time is successfully retrieved
			if(_playerAccountDO.timerSuccess){
				DateTime lt = _playerAccountDO.lastTime;
				if(_playerAccountDO.isNew){
					if(ct.Month != lt.Month){
						_playerAccountDO.timerReset = true;
					}
				}
				this._playerAccountDO.timerSuccess = false;
				// Elapsed milliseconds are added only when the two times have the same Month
				// field; a month change drops that interval but still moves lastTime forward. For
				// example, a running total of 2.5 × DAYS_TO_MS truncates to consecutiveDays 2.
				double timeDiff = TimeConversion.getTimeDifferenceinMS(ct, lt);
				if (ct.Month == lt.Month) {
					this._playerAccountDO.consecutiveTime += timeDiff;
					this._playerAccountDO.consecutiveDays = (int)(_playerAccountDO.consecutiveTime / TimeConversion.DAYS_TO_MS);
				}
				this._playerAccountDO.lastTime = ct;
			}
			else{
				this._playerAccountDO.timerReset = false;
			}
		}
	}

	void resetTimer(){
		this._playerAccountDO.timerReset = true;
		this._playerAccountDO.consecutiveTime = 0;
		this._playerAccountDO.consecutiveDays = 0;
	}

	/// <summary>
	/// accbfp and logbfp are the directory prefixes later passed to the LocalComms reads and
	/// writes.
	/// </summary>
	void initBaseFullPath(){
		_appDO = new ApplicationDO ();
		_appDO.accbfp = _appDO.dataDir + _appDO.accDir;
		_appDO.logbfp = _appDO.dataDir + _appDO.logDir;
	}

	public  void destroy(){
		removeSignals();
	}

	public  void addSignals(){
	}

	public  void removeSignals(){
	}

	public void setSlotToken(bool val){
		_playerAccountDO.slotTokenEnabled = val;
	}

	public void setAudio(bool val){
		this._playerAccountDO.audioBGMEnabled = val;
	}

	public void setAudioSFX(bool val){
		this._playerAccountDO.audioSFXEnabled = val;
	}

	public void setTrophyDictionary(Dictionary<string, TrophyDC> trophyDict){
		this._playerAccountDO.trophyDict = trophyDict;
	}

	public void setTrophyList (List<string> lockedTrophyList){
		this._playerAccountDO.trophyKeyList = lockedTrophyList;
	}

	public void setTimeExtendCount(int val){
		this._playerAccountDO.timeExtendCount = val;
	}

	public void setTutorial(bool flag){
		this._playerAccountDO.inTutorial = flag;
	}

	public void addBoosterCount(int val){
		this._playerAccountDO.boosterCount += val;
	}

	public void addTimeExtendCount(int val){
		this._playerAccountDO.timeExtendCount += val;
	}

	/// <summary>
	/// Adds shells to the weapon stored under a fixed id, so the account's weapon listing must
	/// contain that id.
	/// </summary>
	public void addShotgunShells(int val){
		string shotgunId = "8LD63vU7w8Q90t3";
		this._playerAccountDO.weaponsDict [shotgunId].ammoLeft += val;
	}

	public void setTiltSensitivity(float val){
		this._playerAccountDO.tiltSensitivity = val;
	}

	/// <summary>
	/// Writes the current play info to a daily log named logbasefn plus an eight-digit
	/// year-month-day stamp plus logfileext under logbfp. Online, the date comes from the corrected
	/// server time; offline, it comes from the device clock. Runs on the same day therefore target
	/// the same file name.
	/// </summary>
	public IEnumerator setUserLog(){
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			yield return CoroutineUtility.StartCoroutineStatic (JsonWebClock.instance.GetServerTime ());
			System.DateTime currTime = JsonWebClock.instance.GetCorrectedSystemLocalTime ();
			LocalComms.writeJSONFromFileEncrypted<PlayerInfoDO> (_playerInfoDO, Application.persistentDataPath, _appDO.logbasefn + currTime.Date.ToString ("yyyyMMdd") + _appDO.logfileext, _appDO.logbfp);
		}
		else {
			LocalComms.writeJSONFromFileEncrypted<PlayerInfoDO> (_playerInfoDO, Application.persistentDataPath, _appDO.logbasefn + DateTime.Now.Date.ToString ("yyyyMMdd") + _appDO.logfileext, _appDO.logbfp);
		}
	}

	public void updateAccountLocalData(UpdateType updateType){
		switch(updateType){
		case UpdateType.Load:
			Debug.Log("Data Loaded");
			loadLocalAccountData();
			break;
		case UpdateType.Save:
			saveLocalAccountData();
			break;
		// Sync is accepted but performs no action.
		case UpdateType.Sync:
			break;
		}
	}

	void setMockData(){

	}

	/// <summary>
	/// Reads the primary file, or the backup when isBackup is set, converts it into a new account
	/// object and dispatches the Load signal. On failure it clears _loadSuccess and, only if the
	/// current account still reports isNew, retries from the backup. If the backup also fails, the
	/// backupLoaded call returns at once, and the weapon and trophy listings are seeded into the
	/// current object instead.
	/// </summary>
	void loadLocalAccountData(bool isBackup = false, bool backupLoaded = false){
		if (!backupLoaded) {
			try {
				Dictionary<string, object> dict;
				if(!isBackup){
					dict = LocalComms.readJSONFromFileDecrypted (Application.persistentDataPath, _appDO.accfn, _appDO.accbfp) as Dictionary<string, object>;
				}
				else {
					dict = LocalComms.readJSONFromFileDecrypted (Application.persistentDataPath, _appDO.accBackupfn, _appDO.accbfp) as Dictionary<string, object>;
				}
				
				_playerAccountDO = PlayerDataConversion.convertDictionaryToPlayerAccount (dict);
				PlayerDataSignals.accountUpdateSignal.dispatch (UpdateType.Load);
			} catch (Exception e) {
				Debug.LogError (e.Message);
				_loadSuccess = false;	
				Debug.LogError ("Is Backup: " + isBackup +" backUpLoaded: " + backupLoaded);	
				if (_playerAccountDO.isNew) {
					if (!isBackup) {
						loadLocalAccountData (true, false);
					} else {
						loadLocalAccountData (false, true);
						setWeaponListing ();
						resetTrophyData ();
					}
				}
			}
			finally {
			}
		}

}

	/// <summary>
	/// Only EndOfStreamException is caught and logged; any other write error reaches the caller,
	/// and the Save signal is dispatched only after a write returns normally.
	/// </summary>
	void saveLocalAccountData(bool isBackup = false){
		Dictionary<string, object>  dictData = PlayerDataConversion.convertPlayerAccountToDictionary (_playerAccountDO);

		try {
			if (!isBackup) {
				LocalComms.writeJSONFromFileEncrypted<Dictionary<string, object>> (dictData, Application.persistentDataPath, _appDO.accfn, _appDO.accbfp);
			}
			else {
				LocalComms.writeJSONFromFileEncrypted<Dictionary<string, object>> (dictData, Application.persistentDataPath, _appDO.accBackupfn, _appDO.accbfp);
			}
			PlayerDataSignals.accountUpdateSignal.dispatch (UpdateType.Save);
		}
		catch(System.IO.EndOfStreamException e){
			Debug.Log(e.Message);
		}
		finally{
		}
	}

	public void setBloodPoints(long bloodPoints){
		this._playerAccountDO.bloodPoints = bloodPoints;
	}

	public void setCurrentWeapon(string val){
		this._playerAccountDO.currentWeapon = val;
	}

	public void setAccountToOld(){
		this._playerAccountDO.isNew = false;
	}

	public void setCanStart(bool val){
		this._playerInfoDO.canStart = val;
	}

	/// <summary>
	/// Prepares the per-run info for a new round: enemy life back to 100, counters and timers to
	/// zero, the start, death and game-over flags off, weaponIsDirty on, and every hit count
	/// cleared.
	/// </summary>
	public void resetInfoData(){
		this._playerInfoDO.enemyLife = 100f;
		this._playerInfoDO.hits = 0;
		this._playerInfoDO.levelScore = 0;
		this._playerInfoDO.weaponIsDirty = true;
		this._playerInfoDO.totalDistance = 0;
		this._playerInfoDO.totalDamage = 0;
		this._playerInfoDO.bloodDropBonus = 0;
		this._playerInfoDO.canStart = false;
		this._playerInfoDO.isEnemyDead = false;
		this._playerInfoDO.isGameOver = false;
		this._playerInfoDO.remainingTime = 0;
		resetHitDictCount ();
	}

	/// <summary>
	/// Assigning through Value compiles only because HitDC is a reference type, so each entry's
	/// count is zeroed in place.
	/// </summary>
	void resetHitDictCount(){
		Dictionary<string,HitDC> tDict = _playerInfoDO.hitDict;
		foreach (KeyValuePair<string, HitDC>gDict in tDict) {
			gDict.Value.hits = 0;
		}
	}

	public void setBloodDropBonus(int val){
		this._playerInfoDO.bloodDropBonus = val;
	}

	public void setEnemyLife(float val){
		this._playerInfoDO.enemyLife = val;
	}

	public void setEnemyDead(bool val){
		this._playerInfoDO.isEnemyDead = val;
	}

	public void setGameOver(bool val){
		this._playerInfoDO.isGameOver = val;
	}

	public void setGameOverType(GameOverType type){
		this._playerInfoDO.gameOverType = type;
	}

	public void setRemainingTime(int val){
		this._playerInfoDO.remainingTime = val;
	}

	public void clearLogs(){

	}

	public void resetAccountData(){

	}

	/// <summary>
	/// id must be a key of hitDict, which updateHitListing fills from HitListingData during
	/// initDefaultData.
	/// </summary>
	public void setHit(float damage, string id){
		this._playerInfoDO.hitDict [id].hits += 1;
		this._playerInfoDO.hitDict[id].totalDamage += damage;
	}

	public void addHits(){
		this._playerInfoDO.hits += 1;
	}

	/// <summary>
	/// Edits the PlayerWeaponDC held in weaponsDict directly; the change reaches disk only with the
	/// next account save.
	/// </summary>
	public void changeWeaponAmmoMax(int ammo, string id){
		PlayerWeaponDC wDC = _playerAccountDO.weaponsDict [id];
		wDC.ammoMax = ammo;

	}

	public void changeWeaponAmmoLeft(int ammo, string id){
		PlayerWeaponDC wDC = _playerAccountDO.weaponsDict [id];
		wDC.ammoLeft = ammo;
	}

	public void setWeaponDirty(bool isDirty){
		this._playerInfoDO.weaponIsDirty = isDirty;
	}

	public void unlockWeapon(string id){
		_playerAccountDO.weaponsDict [id].isLocked = false;
	}

	public void lockWeapon(string id){
		_playerAccountDO.weaponsDict [id].isLocked = true;
	}
	#endregion
}
