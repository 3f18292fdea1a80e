/*
 * On click, picks a random entry from the first item database and equips a new item built from it
 * with random quality and level.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Alternative example that grabs a random item from the database.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database in the list is used.
		List<InvBaseItem> items = InvDatabase.list[0].items;

		if (items.Count == 0) return;

		int maxQuality = 12;
		// The index runs from 0 to Count-1 and also becomes the new item's ID.
		int index = Random.Range(0, items.Count);
		InvBaseItem bi = items[index];
		InvGameItem item = new InvGameItem(index, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
