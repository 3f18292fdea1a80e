/*
 * Keeps social state for two services in PlayerPrefs and posts achievements to them.
 * AchievementsManager is a lazily created singleton that turns a TrophyType into a full
 * achievement id and reports progress through GameCenterManager. SocialManager records each
 * service's signed-in name and three auto-share flags, treats the mere presence of a key as true,
 * and saves PlayerPrefs after each change. ShareAchievement reads those keys and starts one post
 * per enabled service.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsManager {

	/// <summary>
	/// Joined to a trophyMap value to form the full id.
	/// </summary>
	private const string ACHIEVEMENT_PREFIX = "com.gartatix.TheRedsRevenge.achievements.";

	private static AchievementsManager instance;
	private Dictionary<TrophyType, string> trophyMap;

	/// <summary>
	/// A TrophyType missing here makes the dictionary indexer in GetAchievementId throw
	/// KeyNotFoundException.
	/// </summary>
	private AchievementsManager() {
		trophyMap = new Dictionary<TrophyType, string>();
		trophyMap.Add(TrophyType.Head, "GrandmaHead");
		trophyMap.Add(TrophyType.Body, "GrandmasBody");
		trophyMap.Add(TrophyType.Arm, "GrandmaArms");
		trophyMap.Add(TrophyType.Leg, "GrandmaLegs");
		trophyMap.Add(TrophyType.Soul, "GrandmaSoul");
	}

	public static AchievementsManager Instance {
		get {
			// Built on first access and reused afterwards; the private constructor leaves this as
			// the only way in.
			if(instance == null) {
				instance = new AchievementsManager();
			}
			return instance;
		}
	}

	public string GetAchievementId(TrophyType trophy) {
		return ACHIEVEMENT_PREFIX + trophyMap[trophy];
	}

	public void AddAchievement(TrophyType trophy) {
		// Each call reports a progress amount of 0.2 for the trophy's id.
		GameCenterManager.Instance.AddAchievementProgress(GetAchievementId(trophy), 0.2f);
	}
}

public class SocialManager {

	public const string FACEBOOK_KEY = "YOUR_FACEBOOK_APP_ID";

	// PlayerPrefs keys
	private const string KEY_FACEBOOK_NAME = "SessionFacebookName";
	private const string KEY_TWITTER_NAME = "SessionTwitterName";
	private const string KEY_AUTOSHARE = "SessionAutoShare";
	private const string KEY_AUTOSHARE_FB = "SessionAutoShareFB";
	private const string KEY_AUTOSHARE_TW = "SessionAutoShareTW";

	public SocialManager() { }

	/// <summary>
	/// A stored name marks a session; HasFacebookSession checks only that the key exists.
	/// </summary>
	public static void SaveFacebookSession() {
		Debug.Log("-------------------------------Facebook name: " + Facebook.GetUserName());
		PlayerPrefs.SetString(KEY_FACEBOOK_NAME, Facebook.GetUserName());
		PlayerPrefs.Save();
    }

    public static void DeleteFacebookSession()
    {
        PlayerPrefs.DeleteKey(KEY_FACEBOOK_NAME);
        PlayerPrefs.Save();
    }

    public static bool HasFacebookSession()
    {
        return PlayerPrefs.HasKey(KEY_FACEBOOK_NAME);
    }

    public static void SaveTwitterSession()
    {
        PlayerPrefs.SetString(KEY_TWITTER_NAME, Twitter.GetAccountName());
        PlayerPrefs.Save();
    }

    public static void DeleteTwitterSession()
    {
        PlayerPrefs.DeleteKey(KEY_TWITTER_NAME);
        PlayerPrefs.Save();
    }

    public static bool HasTwitterSession()
    {
        return PlayerPrefs.HasKey(KEY_TWITTER_NAME);
    }

	/// <summary>
	/// True stores 1 and false deletes the key; the Is*Enabled checks test only key presence, so
	/// the stored value is never read.
	/// </summary>
	public static void EnableAutoShare(bool enabled) {
		if(enabled)
			PlayerPrefs.SetInt(KEY_AUTOSHARE, System.Convert.ToInt32(enabled));
		else
			PlayerPrefs.DeleteKey(KEY_AUTOSHARE);
		PlayerPrefs.Save();
	}

	public static void EnableAutoShareFB(bool flag) {
		if(flag)
			PlayerPrefs.SetInt(KEY_AUTOSHARE_FB, System.Convert.ToInt32(flag));
		else
			PlayerPrefs.DeleteKey(KEY_AUTOSHARE_FB);
		PlayerPrefs.Save();
	}

	public static void EnableAutoShareTW(bool flag) {
		if(flag)
			PlayerPrefs.SetInt(KEY_AUTOSHARE_TW, System.Convert.ToInt32(flag));
		else
			PlayerPrefs.DeleteKey(KEY_AUTOSHARE_TW);
		PlayerPrefs.Save();
	}

	public static bool IsAutoShareEnabled() {
		return PlayerPrefs.HasKey(KEY_AUTOSHARE);
	}

	public static bool IsAutoShareFBEnabled() {
		return PlayerPrefs.HasKey(KEY_AUTOSHARE_FB);
	}

	public static bool IsAutoShareTWEnabled() {
		return PlayerPrefs.HasKey(KEY_AUTOSHARE_TW);
	}

	public static void ShareAchievement(TrophyDC trophyDC) {

		Debug.Log("---------------------------------- share " + HasFacebookSession() + " " + Twitter.HasOpenSession);
		// Facebook needs the saved session key, while Twitter needs its live open session; only
		// the per-service flags gate posting, not the general auto-share flag.
		if(HasFacebookSession() && IsAutoShareFBEnabled()) {
			
			// Each post is handed to CoroutineUtility as an enumerator rather than run here.
			CoroutineUtility.StartCoroutineStatic(Facebook.PostUserFeed(
				"I'm on the " + trophyDC.trophyType.ToString() + " Episode of Red's Revenge and I've just found Grandma's " + trophyDC.name,
				"Grandma's " + trophyDC.name,
				"Red's Revenge",
				"Welcome to the story of the world behind the Little Red Riding Hood. Chase the wolf and shoot him!",
				"http://game.example/share",
				"https://images.example/share/trophy.jpg"
			));
		}

		if(Twitter.HasOpenSession && IsAutoShareTWEnabled()) {
			Dictionary<string, object> extraParams = new Dictionary<string, object>();
			extraParams.Add("status", "I just got grandma's " + trophyDC.name + "! Can't wait for the complete set of her " + trophyDC.trophyType.ToString() + " parts! " + trophyDC.imageLink + " #RedsRevenge");
			CoroutineUtility.StartCoroutineStatic(Twitter.PostRequest("http://api.twitter.com/1/statuses/update.json", extraParams));
		}

	}
}
