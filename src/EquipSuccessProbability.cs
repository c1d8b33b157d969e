/*
 * Holds one row of an enchant success table keyed by baseEquipEnchant: six success/fail integer
 * pairs followed by six gold costs. The i-constants place every value in a fixed CSV column.
 * ReadData converts each column into the matching property, GetValueAtIndex hands values back by
 * the same column number for generic lookups, and CopyTo overwrites another instance. Keeping the
 * constants, the ReadData order and the switch cases aligned keeps each column's value under the
 * right name.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EquipSuccessProbability
{
	#region Field Index
	/// <summary>
	/// Column 0 is the row key. Pair n sits at columns 2n-1 (success) and 2n (fail), so pair 3 uses
	/// columns 5 and 6, and pair 6 uses 11 and 12.
	/// </summary>
	public const byte iBaseEquipEnchant = 0;
	public const byte iSuccessProb1 = 1;
	public const byte iFailProb1 = 2;
	public const byte iSuccessProb2 = 3;
	public const byte iFailProb2 = 4;
	public const byte iSuccessProb3 = 5;
	public const byte iFailProb3 = 6;
	public const byte iSuccessProb4 = 7;
	public const byte iFailProb4 = 8;
	public const byte iSuccessProb5 = 9;
	public const byte iFailProb5 = 10;
	public const byte iSuccessProb6 = 11;
	public const byte iFailProb6 = 12;
	/// <summary>
	/// The gold costs follow the pairs: cost n is at column 12 + n. So goldCost, which has no
	/// numeric suffix, is column 13, and goldCost4 is column 16.
	/// </summary>
	public const byte iGoldCost = 13;
	public const byte iGoldCost2 = 14;
	public const byte iGoldCost3 = 15;
	public const byte iGoldCost4 = 16;
	public const byte iGoldCost5 = 17;
	public const byte iGoldCost6 = 18;
	#endregion
	#region Serialized Fields
	/// <summary>
	/// Only the key is a byte, so its column must hold 0 to 255. Every other value is a 32-bit int.
	/// </summary>
	[SerializeField] private byte _baseEquipEnchant;
	[SerializeField] private int _successProb1;
	[SerializeField] private int _failProb1;
	[SerializeField] private int _successProb2;
	[SerializeField] private int _failProb2;
	[SerializeField] private int _successProb3;
	[SerializeField] private int _failProb3;
	[SerializeField] private int _successProb4;
	[SerializeField] private int _failProb4;
	[SerializeField] private int _successProb5;
	[SerializeField] private int _failProb5;
	[SerializeField] private int _successProb6;
	[SerializeField] private int _failProb6;
	[SerializeField] private int _goldCost;
	[SerializeField] private int _goldCost2;
	[SerializeField] private int _goldCost3;
	[SerializeField] private int _goldCost4;
	[SerializeField] private int _goldCost5;
	[SerializeField] private int _goldCost6;
	#endregion

	#region Unserialized Properties
	public byte baseEquipEnchant
	{
		get {
			return _baseEquipEnchant;
		}
		set {
			_baseEquipEnchant = value;
		}
	}

	/// <summary>
	/// The properties are plain pass-throughs with no range check, so any int, including a negative
	/// one, is stored as given.
	/// </summary>
	public int successProb1
	{
		get {
			return _successProb1;
		}
		set {
			_successProb1 = value;
		}
	}

	public int failProb1
	{
		get {
			return _failProb1;
		}
		set {
			_failProb1 = value;
		}
	}

	public int successProb2
	{
		get {
			return _successProb2;
		}
		set {
			_successProb2 = value;
		}
	}

	public int failProb2
	{
		get {
			return _failProb2;
		}
		set {
			_failProb2 = value;
		}
	}

	public int successProb3
	{
		get {
			return _successProb3;
		}
		set {
			_successProb3 = value;
		}
	}

	public int failProb3
	{
		get {
			return _failProb3;
		}
		set {
			_failProb3 = value;
		}
	}

	public int successProb4
	{
		get {
			return _successProb4;
		}
		set {
			_successProb4 = value;
		}
	}

	public int failProb4
	{
		get {
			return _failProb4;
		}
		set {
			_failProb4 = value;
		}
	}

	public int successProb5
	{
		get {
			return _successProb5;
		}
		set {
			_successProb5 = value;
		}
	}

	public int failProb5
	{
		get {
			return _failProb5;
		}
		set {
			_failProb5 = value;
		}
	}

	public int successProb6
	{
		get {
			return _successProb6;
		}
		set {
			_successProb6 = value;
		}
	}

	public int failProb6
	{
		get {
			return _failProb6;
		}
		set {
			_failProb6 = value;
		}
	}

	public int goldCost
	{
		get {
			return _goldCost;
		}
		set {
			_goldCost = value;
		}
	}

	public int goldCost2
	{
		get {
			return _goldCost2;
		}
		set {
			_goldCost2 = value;
		}
	}

	public int goldCost3
	{
		get {
			return _goldCost3;
		}
		set {
			_goldCost3 = value;
		}
	}

	public int goldCost4
	{
		get {
			return _goldCost4;
		}
		set {
			_goldCost4 = value;
		}
	}

	public int goldCost5
	{
		get {
			return _goldCost5;
		}
		set {
			_goldCost5 = value;
		}
	}

	public int goldCost6
	{
		get {
			return _goldCost6;
		}
		set {
			_goldCost6 = value;
		}
	}

	#endregion

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns early and leaves all nineteen values unchanged.
		if (reader == null || reader.IsRecordEmpty())
			return;

		// Values are read in column order. A cell that fails to convert stops the read, leaving
		// earlier properties already updated and later ones at their old values.
		baseEquipEnchant = reader.GetField<byte>(iBaseEquipEnchant);
		successProb1 = reader.GetField<int>(iSuccessProb1);
		failProb1 = reader.GetField<int>(iFailProb1);
		successProb2 = reader.GetField<int>(iSuccessProb2);
		failProb2 = reader.GetField<int>(iFailProb2);
		successProb3 = reader.GetField<int>(iSuccessProb3);
		failProb3 = reader.GetField<int>(iFailProb3);
		successProb4 = reader.GetField<int>(iSuccessProb4);
		failProb4 = reader.GetField<int>(iFailProb4);
		successProb5 = reader.GetField<int>(iSuccessProb5);
		failProb5 = reader.GetField<int>(iFailProb5);
		successProb6 = reader.GetField<int>(iSuccessProb6);
		failProb6 = reader.GetField<int>(iFailProb6);
		// These six reads take columns 13 to 18, after the last fail value at column 12.
		goldCost = reader.GetField<int>(iGoldCost);
		goldCost2 = reader.GetField<int>(iGoldCost2);
		goldCost3 = reader.GetField<int>(iGoldCost3);
		goldCost4 = reader.GetField<int>(iGoldCost4);
		goldCost5 = reader.GetField<int>(iGoldCost5);
		goldCost6 = reader.GetField<int>(iGoldCost6);
	}


	/// <summary>
	/// Each case returns its property boxed: a byte for index 0 and an int for 1 to 18. An index
	/// outside 0 to 18 returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iBaseEquipEnchant: return baseEquipEnchant;
			case iSuccessProb1: return successProb1;
			case iFailProb1: return failProb1;
			case iSuccessProb2: return successProb2;
			case iFailProb2: return failProb2;
			case iSuccessProb3: return successProb3;
			case iFailProb3: return failProb3;
			case iSuccessProb4: return successProb4;
			case iFailProb4: return failProb4;
			case iSuccessProb5: return successProb5;
			case iFailProb5: return failProb5;
			case iSuccessProb6: return successProb6;
			case iFailProb6: return failProb6;
			case iGoldCost: return goldCost;
			case iGoldCost2: return goldCost2;
			case iGoldCost3: return goldCost3;
			case iGoldCost4: return goldCost4;
			case iGoldCost5: return goldCost5;
			case iGoldCost6: return goldCost6;
			default: return null;
		}
	}

	/// <summary>
	/// other must be non-null. All nineteen values are copied over, and this instance is left
	/// unchanged.
	/// </summary>
	public void CopyTo(EquipSuccessProbability other)
	{
		other.baseEquipEnchant = baseEquipEnchant;
		other.successProb1 = successProb1;
		other.failProb1 = failProb1;
		other.successProb2 = successProb2;
		other.failProb2 = failProb2;
		other.successProb3 = successProb3;
		other.failProb3 = failProb3;
		other.successProb4 = successProb4;
		other.failProb4 = failProb4;
		other.successProb5 = successProb5;
		other.failProb5 = failProb5;
		other.successProb6 = successProb6;
		other.failProb6 = failProb6;
		other.goldCost = goldCost;
		other.goldCost2 = goldCost2;
		other.goldCost3 = goldCost3;
		other.goldCost4 = goldCost4;
		other.goldCost5 = goldCost5;
		other.goldCost6 = goldCost6;
	}

}
