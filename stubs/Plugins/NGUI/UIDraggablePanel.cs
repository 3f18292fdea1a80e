// Replacement of NGUI (UI library): UIDraggablePanel and UICenterOnChild. The content is what lies below
// the panel (positions of its children, in the panel's space); there is no finger drag here, so the view
// moves only when the code asks.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	internal float mAmountX; // the last horizontal amount asked for (0 to 1)

	// Scrolls the view over the content: 0 shows its left (top) end, 1 its right (bottom) end.
	// A content no larger than the view does not scroll.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		mAmountX = Mathf.Clamp(x, 0f, 1f);
		UIPanel p = panel;
		Transform[] all = GetComponentsInChildren<Transform>();
		if (p == null || all.Length < 2) return;

		Vector3 min = Vector3.zero, max = Vector3.zero;
		bool first = true;
		foreach (Transform t in all)
		{
			if (t == transform) continue;
			Vector3 v = p.LocalOf(t);
			if (first) { min = max = v; first = false; continue; }
			if (v.x < min.x) min.x = v.x;
			if (v.y < min.y) min.y = v.y;
			if (v.x > max.x) max.x = v.x;
			if (v.y > max.y) max.y = v.y;
		}

		Vector4 clip = p.clipRange;
		Vector3 delta = Vector3.zero;
		if (max.x - min.x > clip.z)
			delta.x = min.x + clip.z * 0.5f + x * (max.x - min.x - clip.z) - clip.x;
		if (max.y - min.y > clip.w)
			delta.y = max.y - clip.w * 0.5f - y * (max.y - min.y - clip.w) - clip.y;
		p.MoveView(delta);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	UIDraggablePanel mDrag;

	// The child nearest the centre of the view.
	public GameObject centeredObject
	{
		get
		{
			UIPanel p = FindPanel();
			if (p == null) return null;
			Vector4 clip = p.clipRange;
			GameObject best = null;
			float bestDist = 0f;
			// Children that all sit at one point (placeholders: no prefab lays them out) are taken as the
			// evenly spaced row of a grid; the drag amount tells which one is in the middle.
			var row = new System.Collections.Generic.List<Transform>();
			foreach (Transform child in transform)
				if (child.gameObject.activeInHierarchy) row.Add(child);
			if (mDrag != null && row.Count > 1 && row.TrueForAll(c => p.LocalOf(c) == p.LocalOf(row[0])))
				return row[Mathf.RoundToInt(mDrag.mAmountX * (row.Count - 1))].gameObject;
			foreach (Transform child in row)
			{
				Vector3 v = p.LocalOf(child);
				float dx = v.x - clip.x, dy = v.y - clip.y;
				float d = dx * dx + dy * dy;
				if (best == null || d < bestDist) { best = child.gameObject; bestDist = d; }
			}
			return best;
		}
	}

	void OnEnable()
	{
		// The draggable panel above, as it is: looking it up does not add one.
		for (Transform t = transform.parent; t != null && mDrag == null; t = t.parent)
		{
			UIDraggablePanel[] found = t.GetComponents<UIDraggablePanel>();
			if (found.Length > 0) mDrag = found[0];
		}
		if (mDrag != null) mDrag.onDragFinished += Recenter;
	}

	void OnDisable()
	{
		if (mDrag != null) mDrag.onDragFinished -= Recenter;
	}

	UIPanel FindPanel()
	{
		if (mDrag != null) return mDrag.panel;
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIPanel[] found = t.GetComponents<UIPanel>();
			if (found.Length > 0) return found[0];
		}
		return null;
	}

	// When a drag ends, the nearest child is brought to the centre of the view.
	void Recenter()
	{
		GameObject go = centeredObject;
		if (go == null) return;
		UIPanel p = FindPanel();
		Vector3 delta = p.LocalOf(go.transform);
		Vector4 clip = p.clipRange;
		delta.x -= clip.x;
		delta.y -= clip.y;
		p.MoveView(delta);
	}
}
