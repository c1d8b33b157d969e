/*
 * Holds one row of a soul gear probability and cost table with eight columns. ReadData fills the
 * row from CSV, and GetValueAtIndex reads it back by column number. The iXxx constants match both
 * the ReadData positions and the switch cases, and CopyTo copies a whole row into another
 * instance. Every column is read with CsvHelper's typed GetField, with no hex conversion.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class SoulGearSuccessProb
{
	public const byte iBaseEquipEnchant = 0;
	public const byte iSuccessProb = 1;
	public const byte iFailProb = 2;
	public const byte iGoldCost = 3;
	public const byte iSoulstoneCost = 4;
	public const byte iGoldCostSynthsis = 5;
	public const byte iSoulstoneCostSynthsis = 6;
	public const byte iSoulbookCostSynthsis = 7;

	/// <summary>
	/// Only this column is a byte holding 0–255; the other seven are ints.
	/// </summary>
	[SerializeField]
	private byte							_baseEquipEnchant;
	[SerializeField]
	private int							    _successProb;
	[SerializeField]
	private int							    _failProb;
	[SerializeField]
	private int							    _goldCost;
	[SerializeField]
	private int							    _soulstoneCost;
	[SerializeField]
	private int							    _goldCostSynthsis;
	[SerializeField]
	private int							    _soulstoneCostSynthsis;
	[SerializeField]
	private int							    _soulbookCostSynthsis;

	public byte baseEquipEnchant { get{ return _baseEquipEnchant; } set { _baseEquipEnchant = value; } }
	public int successProb { get{ return _successProb; } set { _successProb = value; } }
	public int failProb { get{ return _failProb; } set { _failProb = value; } }
	public int goldCost { get{ return _goldCost; } set { _goldCost = value; } }
	public int soulstoneCost { get{ return _soulstoneCost; } set { _soulstoneCost = value; } }
	public int goldCostSynthsis { get{ return _goldCostSynthsis; } set { _goldCostSynthsis = value; } }
	public int soulstoneCostSynthsis { get{ return _soulstoneCostSynthsis; } set { _soulstoneCostSynthsis = value; } }
	public int soulbookCostSynthsis { get{ return _soulbookCostSynthsis; } set { _soulbookCostSynthsis = value; } }

	#region Public Method
	/// <summary>
	/// Reads columns 0–7 in order, and a null reader or an empty record leaves every field
	/// unchanged. A field whose text does not convert makes GetField throw after earlier columns
	/// were written, leaving the row partly filled.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
	    if (reader == null || reader.IsRecordEmpty())
	        return;

		baseEquipEnchant = reader.GetField<byte>(0);
		successProb = reader.GetField<int>(1);
		failProb = reader.GetField<int>(2);
		goldCost = reader.GetField<int>(3);
		soulstoneCost = reader.GetField<int>(4);
		goldCostSynthsis = reader.GetField<int>(5);
		soulstoneCostSynthsis = reader.GetField<int>(6);
		soulbookCostSynthsis = reader.GetField<int>(7);
	}
	
	/// <summary>
	/// Returns the column as a boxed byte or int for index 0–7, and null otherwise.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return baseEquipEnchant;
			case 1: return successProb;
			case 2: return failProb;
			case 3: return goldCost;
			case 4: return soulstoneCost;
			case 5: return goldCostSynthsis;
			case 6: return soulstoneCostSynthsis;
			case 7: return soulbookCostSynthsis;
		}
		
		return null;
	}
	
	/// <summary>
	/// Overwrites all eight columns of other, which must not be null.
	/// </summary>
	public void CopyTo(SoulGearSuccessProb other)
	{
		other.baseEquipEnchant = baseEquipEnchant;
		other.successProb = successProb;
		other.failProb = failProb;
		other.goldCost = goldCost;
		other.soulstoneCost = soulstoneCost;
		other.goldCostSynthsis = goldCostSynthsis;
		other.soulstoneCostSynthsis = soulstoneCostSynthsis;
		other.soulbookCostSynthsis = soulbookCostSynthsis;
	}
	#endregion
}
