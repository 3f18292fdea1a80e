/*
 * Describes a powerup's type, effect value, amount and duration, and reads or writes these four
 * values by key through the serializable base class.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityXMLSerializer;


public class PowerupDC : BasicSerializableDC {

	public PowerupType powerupType;

	public float effectValue;

	public int amount;

	public int duration = 5;

	public PowerupDC(

	) {

	}

	public override void FromDictionary(Dictionary<string,object> dict) {
		powerupType = Get<PowerupType>(dict, "powerupType", PowerupType.Speedup) ;

		effectValue = Get<float>(dict, "effectValue", 0) ;

		amount = Get<int>(dict, "amount", 0) ;			

		// The fallback of 5 matches the field initializer, so a missing key and a new instance
		// agree.
		duration = Get<int>(dict, "duration", 5) ;
	}

	public override Dictionary<string,object> ToDictionary() {
		Save<PowerupType>("powerupType", powerupType) ;
		Save<float>("effectValue", effectValue) ;
		Save<int>("amount", amount) ;
		Save<int>("duration", duration);
		return base.ToDictionary() ;
	}

}
