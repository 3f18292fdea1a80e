using System;
using System.Collections.Generic;
using UnityEngine;
using UnityXMLSerializer;

/*
	Player Account Data Object the persistent data of the player
	this is also the main DO for saving

 */

public class PlayerAccountDO {

	//	Player's last time played
	public DateTime lastTime ;

	public int fbAppRequestCounter = 0;
	public bool ins_didNotifyAppRequest = false;
	public DateTime lastTimeFBAppRequest = DateTime.MinValue;


	/*
		Determines if Player is new or not
	*/
	public bool isNew = true ;

	//	Player's BloodPoints
	public long bloodPoints = 2000 ;

	//	Determines if BGM Audio is enabled or not
	public bool audioBGMEnabled = true ;

	//	Determines if SFX Audio is enabled or not
	public bool audioSFXEnabled = true ;

	//	Determines if Token is enabled or not
	public bool slotTokenEnabled = true ;

	//	Determines if Vibration is enabled or not
	public bool vibeEnabled = true ;

	//	Current Weapon Id selected by Red
	public string currentWeapon = "8gU25IB6y0t52D1";

	//	Dictionary of all weapons unlockable by player
	public Dictionary<string, PlayerWeaponDC> weaponsDict = new Dictionary<string, PlayerWeaponDC>() ;

	//	KeyList of Weapons unlocked by Player
	public List<string> weaponKeyList = new List<string>() ;

	//	Dictionary of trophies
	public Dictionary<string, TrophyDC> trophyDict = new Dictionary<string, TrophyDC>() ;

	//	KeyList of trophies
	public List<string> trophyKeyList = new List<string>() ;


	//	Current stage number
	public int stageNumber = 1 ;

	//	LAst episode that initialized losing a trophy
	public TrophyType currentEpisode ;

	//Counter for how many trophies a player won since current episode started
	public int episodeTrophyCounter = 0;

	//	How much time has the player played the game
	public double consecutiveTime = 0 ;

	//	The number of days this player has played the game
	public int consecutiveDays = 0 ;

	//	Determines if Current Consecutive Day is successfull
	public bool timerSuccess = false ;

	//	Determines if current Consecutive Day will resetTimer
	public bool timerReset = false ;


	//	Determines if player is still in the tutorial
	public bool inTutorial = false ;

	//booster/shield count
	public int boosterCount = 10;
	public int timeExtendCount = 1;

	public int gameFinishedCount = 0;

	public bool ins_didCheckControls = false;
	public bool ins_didTapBoost = false;
	public bool ins_didTapChangeWeapon = false;

	public float tiltSensitivity = 1;

	public PlayerAccountDO () { }

}
