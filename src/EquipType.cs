/*
 * Serializable byte enum where Normal is 255, so Set is 1, Platinum 2, SoulGear 3.
 */
using System;

[Serializable]
public enum EquipType : byte
{
	Normal = 255,
	Set = 1,
	Platinum,
	SoulGear
}
