/*
 * Serializable category enum starting Weapon at 1, so Shield is 2, Accessory 3, Count 4 and None
 * 5.
 */
using System;

[Serializable]
public enum EquipCategory
{
	Weapon = 1,
	Shield,
	Accessory,
	Count,
	None
}
