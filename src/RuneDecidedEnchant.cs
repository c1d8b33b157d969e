using System;
using UnityEngine;

/// <summary>
/// One row of the rune decided-enchant table (RuneDecidedEnchantManager): the gold expected for a
/// rune of a grade at an enchant level, laid out as the equipment's DecidedEnchant row.
/// </summary>
[Serializable]
public class RuneDecidedEnchant
{
	public const byte iRuneGrade = 0;
	public const byte iRuneEnchant = 1;
	public const byte iExpectedGold = 2;

	[SerializeField]
	private byte _runeGrade;
	public byte runeGrade { get { return _runeGrade; } set { _runeGrade = value; } }

	[SerializeField]
	private byte _runeEnchant;
	public byte runeEnchant { get { return _runeEnchant; } set { _runeEnchant = value; } }

	[SerializeField]
	private int _expectedGold;
	public int expectedGold { get { return _expectedGold; } set { _expectedGold = value; } }

	/// <summary>
	/// The table's lookups compare a column by index; null for any index other than 0..2.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iRuneGrade: return runeGrade;
			case iRuneEnchant: return runeEnchant;
			case iExpectedGold: return expectedGold;
			default: return null;
		}
	}
}
