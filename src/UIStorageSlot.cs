/*
 * Item slot bound to one index of a storage component, which it reads from and swaps items
 * through.
 */
using UnityEngine;

/// <summary>
/// Script that attaches itself to the specified item slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Without storage the offered item is returned as is, so nothing is swapped.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
