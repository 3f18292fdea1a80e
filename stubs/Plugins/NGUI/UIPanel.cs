// Replacement of NGUI (UI library): UIPanel (its clip range and the view moves of the draggable panel),
// UIPanelAlpha and UIAnchor. Nothing is drawn or clipped.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	Vector4 mClipRange;

	public Transform cachedTransform { get { return transform; } }

	// Centre (x, y) and size (z, w) of the visible area, in the panel's own space.
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }

	// Where t lies in the panel's own space.
	internal Vector3 LocalOf(Transform t) { return cachedTransform.InverseTransformPoint(t.position); }

	// Moves the view by delta over the content: the panel moves back and its clip range forward,
	// so the view stays where it is and the children slide under it.
	internal void MoveView(Vector3 delta)
	{
		delta.z = 0f;
		mClipRange.x += delta.x;
		mClipRange.y += delta.y;
		cachedTransform.position = cachedTransform.TransformPoint(-delta);
	}
}

// Fades a whole panel: the factor is kept here and goes over the widgets below it when they are drawn,
// so each widget keeps the color and alpha that the code gave it.
public class UIPanelAlpha : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

// Pins an object to a side of the screen; the code only turns it on and off.
public class UIAnchor : MonoBehaviour
{
}
