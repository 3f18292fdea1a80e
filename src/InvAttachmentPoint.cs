/*
 * Holds the visual for one equipment slot: each new prefab replaces the previous instance with a
 * fresh copy parented here, and the current instance is returned.
 */
using UnityEngine;

/// <summary>
/// Attached to a game object that's going to serve as an attachment point for items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// Slot associated with this point.
	/// </summary>

	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this point.
	/// The prefab is ignored if it's the same one as previously attached.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again returns the existing child without rebuilding it; passing
		// null destroys the current child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Destroy the previous child
			if (mChild != null) Destroy(mChild);

			// Instantiate a new copy of the prefab
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				Transform ct = mChild.transform;
				// After parenting, the local values are reset so the copy sits exactly on this
				// point with unit scale, whatever the parent's own scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
