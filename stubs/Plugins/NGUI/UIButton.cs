// Replacement of NGUI (UI library): UIButtonColor, UIButton and the button effect components.
// A button's state is its collider: a disabled button takes no touch and shows its widget grey.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	// The widget's normal color. Public: the game writes it (StoreController).
	public Color mColor = Color.white;

	protected bool mInitDone;

	// The widget that shows the button's state: the first one on the button or below it.
	protected UIWidget target { get { return GetComponentInChildren<UIWidget>(); } }

	protected void Init()
	{
		mInitDone = true;
		UIWidget w = target;
		if (w != null) mColor = w.color;
	}
}

public class UIButton : UIButtonColor
{
	public bool isEnabled
	{
		get
		{
			Collider c = collider;
			return c != null && c.enabled;
		}
		set
		{
			Collider c = collider;
			if (c == null) return;
			if (!mInitDone) Init();
			c.enabled = value;
			UIWidget w = target;
			if (w != null) w.color = value ? mColor : Color.grey;
		}
	}

	protected virtual void OnEnable()
	{
		if (!mInitDone) Init();
	}

	// A touch screen sends no hover, and the button has no hover color.
	protected virtual void OnHover(bool isOver) { }
}

public class UIButtonOffset : MonoBehaviour
{
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIButtonSound : MonoBehaviour
{
}
