/*
 * Forwards analytics calls from Unity scripts to native functions linked into the iOS build, and
 * does nothing on any other platform because every public method checks for the iPhone player
 * first. Event parameters arrive as one flat list of alternating keys and values. The three
 * parameter methods split that list into two comma-joined strings before making the native call.
 */
using UnityEngine;
using System.Runtime.InteropServices;


/// <summary>
/// Flurry gender.
/// </summary>
public enum FlurryGender{
	MALE,
	FEMALE
}

/// <summary>
/// Flurry manager for connect Unity scripts with Objective-C methods.    
/// </summary>
public class FlurryManager : MonoBehaviour {
	
	
	/// <summary>
	/// "__Internal" makes Unity resolve these functions from the app binary itself, so each one
	/// must exist in the native code linked into the iOS build.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _connect (string appId);

	
	[DllImport("__Internal")]
	private static extern void _setUserId (string uid);
	
	
	[DllImport("__Internal")]
	private static extern void _setAge (int age);
	
	
	[DllImport("__Internal")]
	private static extern void _setGender (string gender);
	
	
	[DllImport("__Internal")]
	private static extern void _logEvent (string eventName, bool isTimed);

	
	[DllImport("__Internal")]
	private static extern void _logEventWihParams (string eventName, string keys, string values , bool isTimed);
	
	
	[DllImport("__Internal")]
	private static extern void _endTimedEvent (string eventName, string keys, string values);
	
	
	public static void FlurryConnect(string appId){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Debug.Log("FLURRY INITIALIZING");
			_connect(appId);
		}
	}

	public static void setUserId(string uid){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_setUserId(uid);
		}
	}

	public static void setAge(int age){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_setAge(age);		
		}
	}

	/// <summary>
	/// FEMALE maps to "f"; any other value, including MALE, sends "m".
	/// </summary>
	public static void setGender(FlurryGender gender){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (gender == FlurryGender.FEMALE) {
				_setGender("f");
			} else {
				_setGender("m");
			}
		}
	}

	public static void logEvent(string eventName){
		// Shorthand for an untimed event.
		logEvent (eventName, false);
	}

	public static void logEvent(string eventName, bool isTimed){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_logEvent(eventName, isTimed);	
		}
	}

	/// <summary>
	/// Even positions are keys and odd positions are values: ("who","me","why","test") gives keys
	/// "who,why" and values "me,test", and the event is sent as timed.
	/// </summary>
	public static void logTimedEventWihParams(string eventName, params string[] values){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			string valString = string.Empty;
			string keysString = string.Empty;
			bool iskey = false;
			for (int i=0; i<values.Length; i++) {
				if (!iskey) {
					
					// The first key sits at index 0, so every key except that one is preceded by a
					// comma.
					if (i!=0) keysString+=",";
					keysString+=values[i];
					iskey = true;
				}else{
					
					// Values start at index 1, so the comma check uses 1 rather than 0.
					if (i!=1) valString+=",";
					valString+=values[i];
					iskey = false;
				}
			}
			_logEventWihParams(eventName, keysString, valString, true);
		}
	}
	/// <summary>
	/// Splits the list the same way as the timed variant, but logs the event untimed.
	/// </summary>
	public static void logEventWihParams(string eventName, params string[] values){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			string valString = string.Empty;
			string keysString = string.Empty;
			bool iskey = false;
			for (int i=0; i<values.Length; i++) {
				if (!iskey) {
					
					if (i!=0) keysString+=",";
					keysString+=values[i];
					iskey = true;
				}else{
					
					if (i!=1) valString+=",";
					valString+=values[i];
					iskey = false;
				}
			}
			_logEventWihParams(eventName, keysString, valString, false);	
		}
	}

	/// <summary>
	/// Uses the same split; with no parameters both strings stay empty, so the event ends with no
	/// key/value data.
	/// </summary>
	public static void endTimedEvent(string eventName, params string[] values){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			string valString = string.Empty;
			string keysString = string.Empty;
			bool iskey = false;
			for (int i=0; i<values.Length; i++) {
				if (!iskey) {
					
					if (i!=0) keysString+=",";
					keysString+=values[i];
					iskey = true;
				}else{
					
					if (i!=1) valString+=",";
					valString+=values[i];
					iskey = false;
				}
			}
			_endTimedEvent(eventName, keysString, valString);	
		}
	}
	
}
