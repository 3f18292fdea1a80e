/*
 * Turns a PlayerAccountDO into a string-keyed object dictionary and rebuilds it from one.
 * Serialization writes fields under fixed keys, and deserialization walks the given dictionary and
 * uses a switch to set fields from the keys it knows. Nested weapon and trophy maps go through
 * ISerializableDC.ToDictionary and FromDictionary, and lists come back as string lists. The key
 * strings on both sides must match, or a saved value is silently dropped when loading.
 */
using System.Collections.Generic;
using System;

public class PlayerDataConversion
{
	private static Dictionary<string,int> dc; 
	public PlayerDataConversion()
	{
	}
	
	//PlayerAccountDO
	public static Dictionary<string, object> convertPlayerAccountToDictionary(PlayerAccountDO playerAcc)
	{
		
		Dictionary<string, object> playerAccountDictionary = new Dictionary<string, object>();
		
		playerAccountDictionary.Add("bloodPoints",playerAcc.bloodPoints);
        // isNew is stored as 1 or 0 instead of a bool; the reader treats any nonzero value as
        // true.
        int isNew = (playerAcc.isNew == true) ? 1 : 0;
        playerAccountDictionary.Add("isNew",isNew);
		// Stored as a bool, but the reader uses Convert.ToInt32, which turns true into 1, so it
		// reads back as true.
		playerAccountDictionary.Add("inTutorial",playerAcc.inTutorial);
		
		playerAccountDictionary.Add("ins_didCheckControls",playerAcc.ins_didCheckControls);
		playerAccountDictionary.Add("ins_didTapBoost",playerAcc.ins_didTapBoost);
		playerAccountDictionary.Add("ins_didTapChangeWeapon",playerAcc.ins_didTapChangeWeapon);
		playerAccountDictionary.Add("ins_didNotifyAppRequest",playerAcc.ins_didNotifyAppRequest);
		
		playerAccountDictionary.Add("boosterCount",playerAcc.boosterCount);
		
		
		// Each weapon is flattened to its own dictionary through ToDictionary, under the same key.
		playerAccountDictionary.Add("weaponsDict", convertObjectMapToSerializableMap(playerAcc.weaponsDict));
		playerAccountDictionary.Add("weaponKeyList", playerAcc.weaponKeyList);
		playerAccountDictionary.Add("trophyDict", convertObjectMapToSerializableMap(playerAcc.trophyDict));
		// The enum is stored as its integer value and cast back to TrophyType when loading.
		playerAccountDictionary.Add("currentEpisode", (int)playerAcc.currentEpisode);
		playerAccountDictionary.Add("episodeTrophyCounter", playerAcc.episodeTrophyCounter);
		playerAccountDictionary.Add("trophyList", playerAcc.trophyKeyList);

		
		playerAccountDictionary.Add("consecutiveDays",playerAcc.consecutiveDays);
		playerAccountDictionary.Add("consecutiveTime",playerAcc.consecutiveTime);
		playerAccountDictionary.Add("currentWeapon", playerAcc.currentWeapon);
		
		playerAccountDictionary.Add("stageNumber",playerAcc.stageNumber);
		playerAccountDictionary.Add("gameFinishedCount",playerAcc.gameFinishedCount);
		playerAccountDictionary.Add("lastTime",playerAcc.lastTime);
		playerAccountDictionary.Add("lastTimeFBAppRequest",playerAcc.lastTimeFBAppRequest);
		playerAccountDictionary.Add("fbAppRequestCounter",playerAcc.fbAppRequestCounter);
		playerAccountDictionary.Add("timerReset", playerAcc.timerReset);
		playerAccountDictionary.Add("timerSuccess", playerAcc.timerSuccess);
		
		playerAccountDictionary.Add("timeExtendCount",playerAcc.timeExtendCount);
		
		playerAccountDictionary.Add("slotTokenEnabled", playerAcc.slotTokenEnabled);
		// The BGM flag is stored under the key "audioEnabled", which the reader maps back to
		// audioBGMEnabled.
		playerAccountDictionary.Add("audioEnabled", playerAcc.audioBGMEnabled);
		playerAccountDictionary.Add("audioSFXEnabled", playerAcc.audioSFXEnabled);

		playerAccountDictionary.Add("tiltSensitivity", playerAcc.tiltSensitivity);

		playerAccountDictionary.Add("vibeEnabled", playerAcc.vibeEnabled);

		return playerAccountDictionary;
	}
	
	public static PlayerAccountDO convertDictionaryToPlayerAccount(Dictionary<string, object> playerAcctDict)
	{
		PlayerAccountDO padc = new PlayerAccountDO();
		// Keys that no case matches are ignored, and fields whose keys are missing keep the values
		// set by the PlayerAccountDO constructor.
		foreach (KeyValuePair<string, object> kvp in playerAcctDict) {
			
			switch(kvp.Key)
			{
				case "bloodPoints":
				padc.bloodPoints = Convert.ToInt64(kvp.Value);
				break;
				
				case "timeExtendCount":
				padc.timeExtendCount = Convert.ToInt32(kvp.Value);
				break;
				
				case "slotTokenEnabled":
				padc.slotTokenEnabled = Convert.ToBoolean(kvp.Value);
				break;
				
				case "boosterCount":
				padc.boosterCount = Convert.ToInt32(kvp.Value);
				break;
				
				case "isNew":
					bool isNew = (Convert.ToInt32(kvp.Value) == 0)? false : true;
				padc.isNew = isNew;
				break;
				
				case "inTutorial":
				padc.inTutorial = (Convert.ToInt32(kvp.Value) == 0)? false : true;
				break;
				
				case "ins_didCheckControls":
				padc.ins_didCheckControls = (Convert.ToInt32(kvp.Value) == 0)? false : true;
				break;
				
				case "ins_didTapBoost":
				padc.ins_didTapBoost = (Convert.ToInt32(kvp.Value) == 0)? false : true;
				break;
				
				case "ins_didTapChangeWeapon":
				padc.ins_didTapChangeWeapon = (Convert.ToInt32(kvp.Value) == 0)? false : true;
				break;
				
				case "ins_didNotifyAppRequest":
				padc.ins_didNotifyAppRequest = (Convert.ToInt32(kvp.Value) == 0)? false : true;
				break;

				
				case "weaponsDict":
				// The as cast gives null if the value is not a Dictionary<string, object>, and
				// getObjectMap then returns an empty map.
				Dictionary<string, object> ob = kvp.Value as Dictionary<string, object>;
				padc.weaponsDict = getObjectMap<PlayerWeaponDC>(ob);
				break;
				
				case "weaponKeyList":
				List<object> wk = kvp.Value as List<object>;
				padc.weaponKeyList = convertObjectListToStringList(wk);
				break;
				
				case "trophyDict":
				Dictionary<string, object> tc = kvp.Value as Dictionary<string, object>;
				padc.trophyDict = getObjectMap<TrophyDC>(tc);
				break;
				
				case "trophyList":
				List<object> tCount = kvp.Value as List<object>;
				padc.trophyKeyList = convertObjectListToStringList(tCount);
					UnityEngine.Debug.Log(padc.trophyKeyList.Count);
				break;
				
				case "currentEpisode":
				// Any integer is cast, even one that matches no named TrophyType value.
				padc.currentEpisode = (TrophyType)Convert.ToInt32(kvp.Value);
				break;

				case "episodeTrophyCounter":
				padc.episodeTrophyCounter = Convert.ToInt32(kvp.Value);
					UnityEngine.Debug.Log(padc.episodeTrophyCounter);
				break;
				
				case "consecutiveDays":
				padc.consecutiveDays = Convert.ToInt32(kvp.Value);
				break;

				case "tiltSensitivity":
				padc.tiltSensitivity = Convert.ToSingle(kvp.Value);
				break;

				case "consecutiveTime":
				padc.consecutiveTime = Convert.ToDouble(kvp.Value);
				break;
				
				case "lastTime":
				// A string value is parsed as a date by Convert, so its format must be one the
				// current culture can read.
				padc.lastTime = Convert.ToDateTime(kvp.Value);
				break;
				
				case "lastTimeFBAppRequest":
				padc.lastTimeFBAppRequest =  Convert.ToDateTime(kvp.Value);
				break;
				
				case "fbAppRequestCounter":
				padc.fbAppRequestCounter =  Convert.ToInt32(kvp.Value);
				break;
				
				case "currentWeapon":
				padc.currentWeapon = Convert.ToString(kvp.Value);
				break;
				
				case "stageNumber":
				padc.stageNumber = Convert.ToInt32(kvp.Value);
				break;
				
				case "gameFinishedCount":
				padc.gameFinishedCount = Convert.ToInt32(kvp.Value);
				break;
				
				case "audioEnabled":
				bool audioflag = Convert.ToBoolean(kvp.Value);
				padc.audioBGMEnabled = audioflag;
				break;

				case "vibeEnabled":
				bool vibeEnabled = Convert.ToBoolean(kvp.Value);
				padc.vibeEnabled = vibeEnabled;
				break;

				case "audioSFXEnabled":
				bool audioSFXflag = Convert.ToBoolean(kvp.Value);
				padc.audioSFXEnabled = audioSFXflag;
				break;


				case "timerSuccess":
					padc.timerSuccess = Convert.ToBoolean(kvp.Value);
					break;
				
				case "timerReset":
					padc.timerReset = Convert.ToBoolean(kvp.Value);
					break;
					
			}
		}
		return padc;
	}
	
	//Convert
	private static List<object> convertObjectListToSerializableList<T>(List<T> objects) where T : ISerializableDC
	{
		List<object> toReturn = new List<object>();
		// Each element becomes its own dictionary, and list order is kept.
		foreach (ISerializableDC serial in objects) {
			toReturn.Add(serial.ToDictionary());
		}
		return toReturn;
	}

	private static Dictionary<string, object> convertObjectMapToSerializableMap<T>(Dictionary<string, T> objects) where T : ISerializableDC
	{
		Dictionary<string, object> toReturn = new Dictionary<string, object>();
		foreach (KeyValuePair<string, T> pair in objects) {
			ISerializableDC serial = pair.Value;
			toReturn.Add(pair.Key, serial.ToDictionary());
		}
		
		return toReturn;
	}
	
	//PARSE
	public static List<T> getObjectList<T>(List<object> objects) where T : ISerializableDC, new()
	{
		List<T> toReturn = new List<T>();
		// A null list gives an empty list instead of an exception.
		if(objects != null)
		{
			int count = objects.Count;
			for(int i = 0; i < count; i++)
			{
				Dictionary<string, object> attr = objects[i] as Dictionary<string, object>;
				T cr = new T();
				// An element that is not a Dictionary<string, object> reaches FromDictionary as
				// null.
				cr.FromDictionary(attr);
				toReturn.Add(cr);
			}
		}
		
		return toReturn;
	}
	
	public static List<string> convertObjectListToStringList(List<object> objects)
	{
		List<string> toReturn = new List<string>();
		if(objects != null)
		{
			int count = objects.Count;
			for(int i = 0; i < count; i++)
			{
				// Each element is turned into a string with ToString, so a null element throws a
				// NullReferenceException.
				toReturn.Add(objects[i].ToString());
			}
		}
		
		return toReturn;
	}
	
	public static Dictionary<string, T> getObjectMap<T>(Dictionary<string, object> objects) where T : ISerializableDC, new()
	{
		Dictionary<string, T> toReturn = new Dictionary<string, T>();
		// A null map gives an empty dictionary; each value is read into a new T built with its
		// parameterless constructor.
		if(objects != null)
		{
			foreach (KeyValuePair<string, object> pair in objects) {
				
				T item = new T();
				item.FromDictionary(pair.Value as Dictionary<string, object>);
				toReturn.Add(pair.Key, item);
			}
		}
		return toReturn;
	}
	
	
	
}
