// Replacement of NGUI (UI library): the inventory example pieces (item templates and their databases,
// game items, equipment, item storage and the item slot base).
using System.Collections.Generic;
using UnityEngine;

// An item template, kept in an InvDatabase.
public class InvBaseItem
{
	// The equipment slots; the game names none, it only stores them.
	public enum Slot
	{
	}

	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
}

// An item made from a template.
public class InvGameItem
{
	// The game only casts numbers to it.
	public enum Quality
	{
	}

	InvBaseItem mBaseItem;

	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		mBaseItem = bi;
	}

	internal InvBaseItem baseItem { get { return mBaseItem; } }
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// The databases in the scene.
	public static InvDatabase[] list
	{
		get { return (InvDatabase[])FindObjectsOfType(typeof(InvDatabase)); }
	}

	// An item's ID is its place in the first database, as EquipRandomItem numbers the items it makes.
	public static InvBaseItem FindByID(int id)
	{
		InvDatabase[] all = list;
		return (all.Length > 0 && id >= 0 && id < all[0].items.Count) ? all[0].items[id] : null;
	}
}

// The items that an object wears, one a slot.
public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	// Wears the item in its template's slot; gives back what was there.
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null) return item;
		return Replace(item.baseItem.slot, item);
	}

	// Puts item (or nothing) in the slot; gives back what was there.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem prev = GetItem(slot);
		if (item == null) mItems.Remove(slot);
		else mItems[slot] = item;
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return mItems.TryGetValue(slot, out item) ? item : null;
	}
}

// Items kept by place number.
public class UIItemStorage : MonoBehaviour
{
	readonly List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem(int slot)
	{
		return (slot >= 0 && slot < mItems.Count) ? mItems[slot] : null;
	}

	// Puts item (or nothing) at the place; gives back what was there.
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0) return item;
		while (mItems.Count <= slot) mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}

// A slot shows one item of an equipment or a storage; clicking it swaps that item with the one in hand.
public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem mHeld;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		if (mHeld != null || observedItem != null) mHeld = Replace(mHeld);
	}
}
