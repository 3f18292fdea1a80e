/*
 * Demo component that connects the analytics bridge at start and draws one centred button, which
 * logs several sample events when pressed.
 */
using UnityEngine;

/// <summary>
/// Flurry ios useexample. 
/// </summary>
public class FlurryIOSUseexample : MonoBehaviour {
	
	Rect btnRect;
	
	
	void Start () {
		
		
		// Centres the 100 by 50 button: on a 1024 by 768 screen it sits at x 462, y 359.
		btnRect.x = (Screen.width - 100f)/2f;
		btnRect.y = (Screen.height - 50f)/2f;
		
		btnRect.width = 100;
		btnRect.height = 50;
		
		FlurryManager.FlurryConnect("YOUR_FLURRY_API_KEY");
	}


	
	void OnGUI(){
		if (GUI.Button(btnRect, "Report Events")) {
			reportEvents();	
		}

	}
	
	private void reportEvents(){
		
		// Off device the calls still run but the manager ignores them, so only this warning
		// appears.
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			Debug.LogWarning("Note: events will be reported only from device");
		}

		FlurryManager.logEvent("helloWorldEvent");
		FlurryManager.logEvent("helloWorldEventTimed", true);

		FlurryManager.logEventWihParams("MyParamsEvent", "who", "me", "why", "test");
		FlurryManager.endTimedEvent ("MyParamsEvent");
		FlurryManager.endTimedEvent ("MyParamsEvent", "hello", "params");
		FlurryManager.endTimedEvent ("MyParamsEvent", "hello", "params", "sdds", "sdsds");

	}
}
