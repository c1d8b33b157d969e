/*
 * Holds one row of a sub-scene table: identifiers and description text, a background byte, a music
 * string, four pairs of a condition type and a creature id, and four reward amounts. ReadData
 * fills the fields from CSV columns 0 to 16, and GetValueAtIndex returns them by the same numbers
 * through the i-constants. CopyTo duplicates a row into an existing instance, so all three methods
 * must change together.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class SubSceneData
{

	public const byte iSubsceneId = 0;
	public const byte iNum = 1;
	public const byte iSubsceneDesc = 2;
	public const byte iSsBackground = 3;
	public const byte iBgmPlayer = 4;
	/// <summary>
	/// The four condition and creature slots are separate numbered fields rather than an array.
	/// Adding a fifth slot means adding new constants, fields, read lines, switch cases and copy
	/// lines.
	/// </summary>
	public const byte iSsConditionType1 = 5;
	public const byte iSsCreatureId1 = 6;
	public const byte iSsConditionType2 = 7;
	public const byte iSsCreatureId2 = 8;
	public const byte iSsConditionType3 = 9;
	public const byte iSsCreatureId3 = 10;
	public const byte iSsConditionType4 = 11;
	public const byte iSsCreatureId4 = 12;
	/// <summary>
	/// Reward amounts. In ReadData, the equip reward column is converted differently from the other
	/// three.
	/// </summary>
	public const byte iSsRewardGold = 13;
	public const byte iSsRewardPlayerexp = 14;
	public const byte iSsRewardCash = 15;
	public const byte iSsRewardEquip = 16;
	/// <summary>
	/// Serialized so Unity keeps the row inside its manager asset; the properties below read and
	/// write these fields with no checks.
	/// </summary>
	[SerializeField]
	private int _subsceneId;

	[SerializeField]
	private int _num;

	[SerializeField]
	private string _subsceneDesc;

	[SerializeField]
	private byte _ssBackground;

	[SerializeField]
	private string _bgmPlayer;

	[SerializeField]
	private byte _ssConditionType1;

	[SerializeField]
	private int _ssCreatureId1;

	[SerializeField]
	private byte _ssConditionType2;

	[SerializeField]
	private int _ssCreatureId2;

	[SerializeField]
	private byte _ssConditionType3;

	[SerializeField]
	private int _ssCreatureId3;

	[SerializeField]
	private byte _ssConditionType4;

	[SerializeField]
	private int _ssCreatureId4;

	[SerializeField]
	private int _ssRewardGold;

	[SerializeField]
	private int _ssRewardPlayerexp;

	[SerializeField]
	private int _ssRewardCash;

	[SerializeField]
	private int _ssRewardEquip;

	public int subsceneId {
		get { return _subsceneId; }
		set { _subsceneId = value; }
	}

	public int num {
		get { return _num; }
		set { _num = value; }
	}

	public string subsceneDesc {
		get { return _subsceneDesc; }
		set { _subsceneDesc = value; }
	}

	public byte ssBackground {
		get { return _ssBackground; }
		set { _ssBackground = value; }
	}

	public string bgmPlayer {
		get { return _bgmPlayer; }
		set { _bgmPlayer = value; }
	}

	public byte ssConditionType1 {
		get { return _ssConditionType1; }
		set { _ssConditionType1 = value; }
	}

	public int ssCreatureId1 {
		get { return _ssCreatureId1; }
		set { _ssCreatureId1 = value; }
	}

	public byte ssConditionType2 {
		get { return _ssConditionType2; }
		set { _ssConditionType2 = value; }
	}

	public int ssCreatureId2 {
		get { return _ssCreatureId2; }
		set { _ssCreatureId2 = value; }
	}

	public byte ssConditionType3 {
		get { return _ssConditionType3; }
		set { _ssConditionType3 = value; }
	}

	public int ssCreatureId3 {
		get { return _ssCreatureId3; }
		set { _ssCreatureId3 = value; }
	}

	public byte ssConditionType4 {
		get { return _ssConditionType4; }
		set { _ssConditionType4 = value; }
	}

	public int ssCreatureId4 {
		get { return _ssCreatureId4; }
		set { _ssCreatureId4 = value; }
	}

	public int ssRewardGold {
		get { return _ssRewardGold; }
		set { _ssRewardGold = value; }
	}

	public int ssRewardPlayerexp {
		get { return _ssRewardPlayerexp; }
		set { _ssRewardPlayerexp = value; }
	}

	public int ssRewardCash {
		get { return _ssRewardCash; }
		set { _ssRewardCash = value; }
	}

	public int ssRewardEquip {
		get { return _ssRewardEquip; }
		set { _ssRewardEquip = value; }
	}

	/// <summary>
	/// Returns with all fields unchanged when the reader is missing or the record is empty.
	/// CsvHelper fails conversion on byte columns 3, 5, 7, 9 and 11 when a value is outside 0 to
	/// 255, and on int columns when the text is not numeric.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()) {
			return;
		}

		subsceneId = reader.GetField<int>(0);
		num = reader.GetField<int>(1);
		subsceneDesc = reader.GetField<string>(2);
		ssBackground = reader.GetField<byte>(3);
		bgmPlayer = reader.GetField<string>(4);
		ssConditionType1 = reader.GetField<byte>(5);
		// The creature ids, and the equip reward in column 16, go through DataFunc.ConvertHexU32
		// rather than GetField<int>. Those columns therefore use whatever format that helper
		// accepts, while the gold, exp and cash rewards are plain ints.
		ssCreatureId1 = DataFunc.ConvertHexU32(reader.GetField(6));
		ssConditionType2 = reader.GetField<byte>(7);
		ssCreatureId2 = DataFunc.ConvertHexU32(reader.GetField(8));
		ssConditionType3 = reader.GetField<byte>(9);
		ssCreatureId3 = DataFunc.ConvertHexU32(reader.GetField(10));
		ssConditionType4 = reader.GetField<byte>(11);
		ssCreatureId4 = DataFunc.ConvertHexU32(reader.GetField(12));
		ssRewardGold = reader.GetField<int>(13);
		ssRewardPlayerexp = reader.GetField<int>(14);
		ssRewardCash = reader.GetField<int>(15);
		ssRewardEquip = DataFunc.ConvertHexU32(reader.GetField(16));
	}

	/// <summary>
	/// Returns a boxed value for indexes 0 to 16 and null otherwise. For example,
	/// GetValueAtIndex(iSsCreatureId2) uses index 8 and returns the creature id that ReadData took
	/// from column 8.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index) {
		case iSubsceneId: return subsceneId;
		case iNum: return num;
		case iSubsceneDesc: return subsceneDesc;
		case iSsBackground: return ssBackground;
		case iBgmPlayer: return bgmPlayer;
		case iSsConditionType1: return ssConditionType1;
		case iSsCreatureId1: return ssCreatureId1;
		case iSsConditionType2: return ssConditionType2;
		case iSsCreatureId2: return ssCreatureId2;
		case iSsConditionType3: return ssConditionType3;
		case iSsCreatureId3: return ssCreatureId3;
		case iSsConditionType4: return ssConditionType4;
		case iSsCreatureId4: return ssCreatureId4;
		case iSsRewardGold: return ssRewardGold;
		case iSsRewardPlayerexp: return ssRewardPlayerexp;
		case iSsRewardCash: return ssRewardCash;
		case iSsRewardEquip: return ssRewardEquip;
		default: return null;
		}
	}

	/// <summary>
	/// Copies all seventeen fields into an existing instance; other must not be null, and nothing
	/// is allocated.
	/// </summary>
	public void CopyTo(SubSceneData other)
	{
		other.subsceneId = subsceneId;
		other.num = num;
		other.subsceneDesc = subsceneDesc;
		other.ssBackground = ssBackground;
		other.bgmPlayer = bgmPlayer;
		other.ssConditionType1 = ssConditionType1;
		other.ssCreatureId1 = ssCreatureId1;
		other.ssConditionType2 = ssConditionType2;
		other.ssCreatureId2 = ssCreatureId2;
		other.ssConditionType3 = ssConditionType3;
		other.ssCreatureId3 = ssCreatureId3;
		other.ssConditionType4 = ssConditionType4;
		other.ssCreatureId4 = ssCreatureId4;
		other.ssRewardGold = ssRewardGold;
		other.ssRewardPlayerexp = ssRewardPlayerexp;
		other.ssRewardCash = ssRewardCash;
		other.ssRewardEquip = ssRewardEquip;
	}
}
