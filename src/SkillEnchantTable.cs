/*
 * Holds one skill enchant row (level, factor, chance), filled from a CSV record and readable by
 * field number through GetValueAtIndex, whose numbers match the constants below and the CSV column
 * order.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class SkillEnchantTable
{
	public const byte iSkillEnchantLevel = 0;
	public const byte iSkillEnchantFactor = 1;
	public const byte iEnchantChance = 2;

	[SerializeField]
	private byte _skillEnchantLevel;

	[SerializeField]
	private float _skillEnchantFactor;

	[SerializeField]
	private float _enchantChance;

	public byte skillEnchantLevel{
		get { return _skillEnchantLevel;}
		set	{ _skillEnchantLevel = value;}
	}

	public float skillEnchantFactor{
		get { return _skillEnchantFactor;}
		set	{ _skillEnchantFactor = value;}
	}

	public float enchantChance{
		get { return _enchantChance;}
		set	{ _enchantChance = value;}
	}

	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves the current field values unchanged.
		if(reader == null || reader.IsRecordEmpty ())
			return;

		skillEnchantLevel = reader.GetField<byte>(0);
		skillEnchantFactor = reader.GetField<float>(1);
		enchantChance = reader.GetField<float>(2);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index) {
			case 0:
				return skillEnchantLevel;
			case 1:
				return skillEnchantFactor;
			case 2:
				return enchantChance;
			default:
				// Field numbers outside 0 to 2 yield null.
				return null;
		}
	}

	public void CopyTo(SkillEnchantTable other)
	{
		// Copies into an existing object, so other must be non-null.
		other.skillEnchantLevel = this.skillEnchantLevel;
		other.skillEnchantFactor = this.skillEnchantFactor;
		other.enchantChance = this.enchantChance;
	}
}
