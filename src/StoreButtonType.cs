/*
 * Identifies each store button; the values run in declaration order from WeaponsTab at 0 to Close
 * at 18.
 */
using UnityEngine;

public enum StoreButtonType{
	WeaponsTab,
	MiscTab,
	BloodPointsTab,
	WeaponsBuyEquipEquipped,
	WeaponsNext,
	WeaponsPrevious,
	MiscTimeExtension,
	MiscSlotMachine,
	MiscAmmoA,
	MiscAmmoB,
	MiscAmmoC,
	MiscBooster,
	BloodPoints1000,
	BloodPoints5000,
	BloodPoints10000,
	BloodPoints25000,
	BloodPoints50000,
	BloodPoints100000,
	Close
}
