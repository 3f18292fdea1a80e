using UnityEngine;

public class tweenfade : MonoBehaviour {
	// Use this for initialization
	void Start () {
		iTween.FadeFrom (gameObject, iTween.Hash ("alpha",1, "time", 1,"delay",0,"easeType", "linear","loopType", "none","oncomplete","Fade_Complete","oncompletetarget",gameObject));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
