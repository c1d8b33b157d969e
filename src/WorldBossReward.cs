using UnityEngine;
using System;
using CsvHelper;
using UnityEngine.Serialization;
#if UNITY_EDITOR
using UnityEditor;
#endif

#if !SERVER
[Serializable]
#endif

public class WorldBossReward {
	public const byte iRewardId	= 0;
	public const byte iWorldType	= 1;
	public const byte iRewardType	= 2;
	public const byte iRewardTitle	= 3;
	public const byte iRewardDesc	= 4;
	public const byte iValueMin	= 5;
	public const byte iValueMax	= 6;
	public const byte iReward1Type	= 7;
	public const byte iReward1Value01	= 8;
	public const byte iReward1Value02	= 9;
	public const byte iReward2Type	= 10;
	public const byte iReward2Value01	= 11;
	public const byte iReward2Value02	= 12;
	public const byte iReward3Type	= 13;
	public const byte iReward3Value01	= 14;
	public const byte iReward3Value02	= 15;

#if !SERVER
	[SerializeField]
#endif
	private int _rewardId;
#if !SERVER
	[SerializeField]
#endif
	private int _worldType;
#if !SERVER
	[SerializeField]
#endif
	private byte _rewardType;
#if !SERVER
	[SerializeField]
#endif
	private string _rewardTitle;
#if !SERVER
	[SerializeField]
#endif
	private string _rewardDesc;
#if !SERVER
	[SerializeField]
#endif
	private double _valueMin;
#if !SERVER
	[SerializeField]
#endif
	private double _valueMax;
#if !SERVER
	[SerializeField]
#endif
	private byte _reward1Type;
#if !SERVER
	[SerializeField]
#endif
	private int _reward1Value01;
#if !SERVER
	[SerializeField]
#endif
	private int _reward1Value02;
#if !SERVER
	[SerializeField]
#endif
	private byte _reward2Type;
#if !SERVER
	[SerializeField]
#endif
	private int _reward2Value01;
#if !SERVER
	[SerializeField]
#endif
	private int _reward2Value02;
#if !SERVER
	[SerializeField]
#endif
	private byte _reward3Type;
#if !SERVER
	[SerializeField]
#endif
	private int _reward3Value01;
#if !SERVER
	[SerializeField]
#endif
	private int _reward3Value02;

	public int rewardId {
		get { return _rewardId; }
		set { _rewardId = value; }
	}

	public int worldType {
		get { return _worldType; }
		set { _worldType = value; }
	}

	public byte rewardType {
		get { return _rewardType; }
		set { _rewardType = value; }
	}

	public string rewardTitle {
		get { return _rewardTitle; }
		set { _rewardTitle = value; }
	}

	public string rewardDesc {
		get { return _rewardDesc; }
		set { _rewardDesc = value; }
	}

	public double valueMin {
		get { return _valueMin; }
		set { _valueMin = value; }
	}

	public double valueMax {
		get { return _valueMax; }
		set { _valueMax = value; }
	}

	public byte reward1Type {
		get { return _reward1Type; }
		set { _reward1Type = value; }
	}

	public int reward1Value01 {
		get { return _reward1Value01; }
		set { _reward1Value01 = value; }
	}

	public int reward1Value02 {
		get { return _reward1Value02; }
		set { _reward1Value02 = value; }
	}

	public byte reward2Type {
		get { return _reward2Type; }
		set { _reward2Type = value; }
	}

	public int reward2Value01 {
		get { return _reward2Value01; }
		set { _reward2Value01 = value; }
	}

	public int reward2Value02 {
		get { return _reward2Value02; }
		set { _reward2Value02 = value; }
	}

	public byte reward3Type {
		get { return _reward3Type; }
		set { _reward3Type = value; }
	}

	public int reward3Value01 {
		get { return _reward3Value01; }
		set { _reward3Value01 = value; }
	}

	public int reward3Value02 {
		get { return _reward3Value02; }
		set { _reward3Value02 = value; }
	}


	public void ReadData(CsvHelper.CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}

		rewardId = DataFunc.ConvertHexU32(reader.GetField(0));
		worldType = reader.GetField<int>(1);
		rewardType = reader.GetField<byte>(2);
		rewardTitle = reader.GetField<string>(3);
		rewardDesc = reader.GetField<string>(4);
		valueMin = DataFunc.ConvertDouble(reader.GetField(5));
		valueMax = DataFunc.ConvertDouble(reader.GetField(6));
		reward1Type = reader.GetField<byte>(7);
		reward1Value01 = reader.GetField<int>(8);
		reward1Value02 = reader.GetField<int>(9);
		reward2Type = reader.GetField<byte>(10);
		reward2Value01 = reader.GetField<int>(11);
		reward2Value02 = reader.GetField<int>(12);
		reward3Type = reader.GetField<byte>(13);
		reward3Value01 = reader.GetField<int>(14);
		reward3Value02 = reader.GetField<int>(15);
	}

	public object GetValueAtIndex(int index) {
		switch (index) {
			case 0: return rewardId;
			case 1: return worldType;
			case 2: return rewardType;
			case 3: return rewardTitle;
			case 4: return rewardDesc;
			case 5: return valueMin;
			case 6: return valueMax;
			case 7: return reward1Type;
			case 8: return reward1Value01;
			case 9: return reward1Value02;
			case 10: return reward2Type;
			case 11: return reward2Value01;
			case 12: return reward2Value02;
			case 13: return reward3Type;
			case 14: return reward3Value01;
			case 15: return reward3Value02;
		}

		return null;
	}

	public void CopyTo(WorldBossReward other) {
		other.rewardId = rewardId;
		other.worldType = worldType;
		other.rewardType = rewardType;
		other.rewardTitle = rewardTitle;
		other.rewardDesc = rewardDesc;
		other.valueMin = valueMin;
		other.valueMax = valueMax;
		other.reward1Type = reward1Type;
		other.reward1Value01 = reward1Value01;
		other.reward1Value02 = reward1Value02;
		other.reward2Type = reward2Type;
		other.reward2Value01 = reward2Value01;
		other.reward2Value02 = reward2Value02;
		other.reward3Type = reward3Type;
		other.reward3Value01 = reward3Value01;
		other.reward3Value02 = reward3Value02;
	}
}
