// Replacement of NGUI (UI library): UISlider. Holds a value from 0 to 1 and tells onValueChange of each
// change.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public delegate void OnValueChange(float val);

	public OnValueChange onValueChange;

	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp(value, 0f, 1f);
			if (mValue == v) return;
			mValue = v;
			if (onValueChange != null) onValueChange(v);
		}
	}
}
