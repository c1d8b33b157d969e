/*
 * A two-column row pairing an enchant count with a quality byte. ReadData reads it from CSV,
 * GetValueAtIndex exposes it by column number for the manager's lookups, and CopyTo duplicates it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EquipEnchantQuality
{
	#region Field Index
	public const byte iEnchantCount = 0;
	public const byte iQuality = 1;
	#endregion
	#region Serialized Fields
	[SerializeField] private byte _enchantCount;
	[SerializeField] private byte _quality;
	#endregion

	#region Unserialized Properties
	public byte enchantCount
	{
		get {
			return _enchantCount;
		}
		set {
			_enchantCount = value;
		}
	}

	public byte quality
	{
		get {
			return _quality;
		}
		set {
			_quality = value;
		}
	}

	#endregion

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Both values stay unchanged for a null reader or an empty record.
		if (reader == null || reader.IsRecordEmpty())
			return;

		enchantCount = reader.GetField<byte>(iEnchantCount);
		quality = reader.GetField<byte>(iQuality);
	}


	/// <summary>
	/// Index 0 or 1 returns the boxed byte; any other index returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iEnchantCount: return enchantCount;
			case iQuality: return quality;
			default: return null;
		}
	}

	public void CopyTo(EquipEnchantQuality other)
	{
		other.enchantCount = enchantCount;
		other.quality = quality;
	}

}
