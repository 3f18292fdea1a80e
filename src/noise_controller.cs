/*
 * Finds the noise/fog_front and noise/shade children and switches the fog object or the shade's
 * renderer on or off.
 */
using UnityEngine;

public class noise_controller : MonoBehaviour {
	private GameObject noise_object;
	private GameObject shade;

	void Start() {
		noise_object = transform.Find("noise").transform.FindChild("fog_front").gameObject;
	}

	public void ToggleNoise(bool val)
	{
		// Repeats the Start lookup so the toggle works even if called before Start runs.
		if (noise_object == null) {
			noise_object = transform.Find("noise").transform.FindChild("fog_front").gameObject;
		}
		noise_object.SetActive(val);
	}

	public void ToggleShade(bool val)
	{
		if (shade == null) {
			shade = transform.Find("noise").transform.FindChild("shade").gameObject;
		}
		shade.renderer.enabled = val;
	}

}
