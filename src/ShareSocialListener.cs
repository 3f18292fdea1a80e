/*
 * Relays a finished-share notice to every subscriber of the static finishedSharing event and
 * ignores the message text.
 */
using UnityEngine;
using System;  

public class ShareSocialListener : MonoBehaviour {
    public delegate void ShareSocialDidFinishSharing();
    public static event ShareSocialDidFinishSharing finishedSharing;

    public void OnSocialDidFinishSharing(string message) {
        if (finishedSharing != null) {
            finishedSharing();
        } else {
            // With no subscribers, the notice is only logged.
            Debug.LogWarning("Finished Browsing Delegate is null");
        }
    }
}
