using System.Collections.Generic;
using UnityEngine;
using UnityXMLSerializer;

/*
	Template of gameplay data class.
	This class written should be a good description on how to write a data object class
	for specific game play purpose.

 */

public class TrophyDC : BasicSerializableDC, ITrophy {

	///<summary>
	/// Unique ID of instance of this class.
	///</summary>
	public string id = "id" ;

	//	Name of Trophy
	public string name = "Name";

	//	Description of Trophy
	public string description = "Description";

	//	Picture of trophy
	public string imageLink = string.Empty ;

	//	Determines if trophy is locked or not
	public bool isLocked = true ;

	/**
	*	Date since this trophy was acquired
	*/
	public string dateAcquired = string.Empty ;

	/**
	*	isPostedToGC is used to determine if GameCenter Achievement is already done for this trophy
	*/
	public bool isPostedToGC = false;

	//	Trophy episode
	public TrophyType trophyType = TrophyType.Body;

	public int bonus = 0;

	public TrophyDC(

	) {
		
	}

	public virtual void checkAndUnlock(PlayerInfoDO playerInfoDO){}

	public virtual bool checkRequirement(PlayerInfoDO playerInfoDO){ return false; }

	public override void FromDictionary(Dictionary<string,object> dict) {
		id = Get<string>(dict, "id", string.Empty) ;
		name = Get<string>(dict, "name", string.Empty);
		description = Get<string>(dict, "description", string.Empty);
		imageLink = Get<string>(dict, "imageLink", string.Empty);		
		isLocked = Get<bool>(dict, "isLocked", true);
		isPostedToGC = Get<bool>(dict, "isPostedToGC", false);
		dateAcquired = Get<string>(dict, "dateAcquired", string.Empty);

		trophyType = Get<TrophyType>(dict, "trophyType", TrophyType.Head);	

		bonus = Get<int>(dict, "bonus", 0) ;
	}

	public override Dictionary<string,object> ToDictionary() {
		Save<string>("id", id) ;
		Save<string>("name", name);
		Save<string>("description", description);		
		Save<string>("imageLink", imageLink);		
		Save<bool>("isLocked", isLocked);
		Save<string>("dateAcquired", dateAcquired);
		Save<bool>("isPostedToGC", isPostedToGC);

		Save<TrophyType>("trophyType", trophyType);

		Save<int>("bonus", bonus) ;
		return base.ToDictionary() ;
	}

}
