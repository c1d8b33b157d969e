/*
 * Describes one row of a rune enchant table: a byte key, then six success/fail value pairs, then
 * six gold costs, each read from a CSV record by a fixed column number. GetValueAtIndex maps the
 * same column numbers back to boxed values, which generic lookups that search by field number rely
 * on. CopyTo overwrites another row with every field. RuneEnchantManager_CN adds no members to the
 * manager it extends.
 */
using System;
using UnityEngine;
using ProtoBuf;
using CsvHelper;

[System.Serializable]
public class RuneEnchant {

	/// <summary>
	/// The constants, the ReadData columns and the GetValueAtIndex cases share one numbering.
	/// Changing one without the others makes reads and lookups disagree about which value a column
	/// holds.
	/// </summary>
	public const byte iBaseRuneEnchant = 0;
	/// <summary>
	/// The pairs interleave: for stage N, successProbN sits at column 2N-1 and failProbN at column
	/// 2N. Stage 3 therefore uses columns 5 and 6, and stage 6 ends at column 12.
	/// </summary>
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
	/// Gold costs follow at column 12+N for stage N. The unsuffixed goldCost is stage 1 at column
	/// 13, and goldCost6 is at column 18.
	/// </summary>
	public const byte iGoldCost = 13;
	public const byte iGoldCost2 = 14;
	public const byte iGoldCost3 = 15;
	public const byte iGoldCost4 = 16;
	public const byte iGoldCost5 = 17;
	public const byte iGoldCost6 = 18;

	[SerializeField]
	private byte _baseRuneEnchant;
	public byte baseRuneEnchant {
		get {
			return _baseRuneEnchant;
		}
		set {
			_baseRuneEnchant = value;
		}
	}

	[SerializeField]
	private int _successProb1;
	public int successProb1 {
		get {
			return _successProb1;
		}
		set {
			_successProb1 = value;
		}
	}

	[SerializeField]
	private int _failProb1;
	public int failProb1 {
		get {
			return _failProb1;
		}
		set {
			_failProb1 = value;
		}
	}

	[SerializeField]
	private int _successProb2;
	public int successProb2 {
		get {
			return _successProb2;
		}
		set {
			_successProb2 = value;
		}
	}

	[SerializeField]
	private int _failProb2;
	public int failProb2 {
		get {
			return _failProb2;
		}
		set {
			_failProb2 = value;
		}
	}

	[SerializeField]
	private int _successProb3;
	public int successProb3 {
		get {
			return _successProb3;
		}
		set {
			_successProb3 = value;
		}
	}

	[SerializeField]
	private int _failProb3;
	public int failProb3 {
		get {
			return _failProb3;
		}
		set {
			_failProb3 = value;
		}
	}

	[SerializeField]
	private int _successProb4;
	public int successProb4 {
		get {
			return _successProb4;
		}
		set {
			_successProb4 = value;
		}
	}

	[SerializeField]
	private int _failProb4;
	public int failProb4 {
		get {
			return _failProb4;
		}
		set {
			_failProb4 = value;
		}
	}

	[SerializeField]
	private int _successProb5;
	public int successProb5 {
		get {
			return _successProb5;
		}
		set {
			_successProb5 = value;
		}
	}

	[SerializeField]
	private int _failProb5;
	public int failProb5 {
		get {
			return _failProb5;
		}
		set {
			_failProb5 = value;
		}
	}

	[SerializeField]
	private int _successProb6;
	public int successProb6 {
		get {
			return _successProb6;
		}
		set {
			_successProb6 = value;
		}
	}

	[SerializeField]
	private int _failProb6;
	public int failProb6 {
		get {
			return _failProb6;
		}
		set {
			_failProb6 = value;
		}
	}

	[SerializeField]
	private int _goldCost;
	public int goldCost {
		get {
			return _goldCost;
		}
		set {
			_goldCost = value;
		}
	}

	[SerializeField]
	private int _goldCost2;
	public int goldCost2 {
		get {
			return _goldCost2;
		}
		set {
			_goldCost2 = value;
		}
	}

	[SerializeField]
	private int _goldCost3;
	public int goldCost3 {
		get {
			return _goldCost3;
		}
		set {
			_goldCost3 = value;
		}
	}

	[SerializeField]
	private int _goldCost4;
	public int goldCost4 {
		get {
			return _goldCost4;
		}
		set {
			_goldCost4 = value;
		}
	}

	[SerializeField]
	private int _goldCost5;
	public int goldCost5 {
		get {
			return _goldCost5;
		}
		set {
			_goldCost5 = value;
		}
	}

	[SerializeField]
	private int _goldCost6;
	public int goldCost6 {
		get {
			return _goldCost6;
		}
		set {
			_goldCost6 = value;
		}
	}

	public void ReadData(CsvReader reader) {
		// A null reader or an empty record leaves every field at its previous value instead of
		// zeroing it.
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		// baseRuneEnchant is read as a byte, so its cell must hold a whole number from 0 to 255.
		// If any GetField call throws, the fields assigned before it keep their new values.
		baseRuneEnchant  = reader.GetField<byte>(0);
		successProb1  = reader.GetField<int>(1);
		failProb1  = reader.GetField<int>(2);
		successProb2  = reader.GetField<int>(3);
		failProb2  = reader.GetField<int>(4);
		successProb3  = reader.GetField<int>(5);
		failProb3  = reader.GetField<int>(6);
		successProb4  = reader.GetField<int>(7);
		failProb4  = reader.GetField<int>(8);
		successProb5  = reader.GetField<int>(9);
		failProb5  = reader.GetField<int>(10);
		successProb6  = reader.GetField<int>(11);
		failProb6  = reader.GetField<int>(12);
		goldCost  = reader.GetField<int>(13);
		goldCost2  = reader.GetField<int>(14);
		goldCost3  = reader.GetField<int>(15);
		goldCost4  = reader.GetField<int>(16);
		goldCost5  = reader.GetField<int>(17);
		goldCost6  = reader.GetField<int>(18);
	}

	/// <summary>
	/// Returns the value boxed as object: a byte for column 0 and an int for the rest. Callers
	/// comparing values must not rely on reference equality. An index outside 0 to 18 gives null.
	/// </summary>
	public System.Object GetValueAtIndex(int index) {
		switch(index) {
		case 0:
			return baseRuneEnchant;
		case 1:
			return successProb1;
		case 2:
			return failProb1;
		case 3:
			return successProb2;
		case 4:
			return failProb2;
		case 5:
			return successProb3;
		case 6:
			return failProb3;
		case 7:
			return successProb4;
		case 8:
			return failProb4;
		case 9:
			return successProb5;
		case 10:
			return failProb5;
		case 11:
			return successProb6;
		case 12:
			return failProb6;
		case 13:
			return goldCost;
		case 14:
			return goldCost2;
		case 15:
			return goldCost3;
		case 16:
			return goldCost4;
		case 17:
			return goldCost5;
		case 18:
			return goldCost6;
		default:
			return null;
		}
	}

	/// <summary>
	/// other must be non-null. After the call it equals this row field for field, and this row is
	/// unchanged.
	/// </summary>
	public void CopyTo(RuneEnchant other) {
		other.baseRuneEnchant = baseRuneEnchant;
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

/// <summary>
/// Adds no members of its own.
/// </summary>
public class RuneEnchantManager_CN : RuneEnchantManager {}
