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

public class WorldbossPracticeTable {
	public const byte iIdx	= 0;
	public const byte iWorldType	= 1;
	public const byte iBossType	= 2;
	public const byte iWorldListName	= 3;
	public const byte iWorldListDesc	= 4;
	public const byte iHp	= 5;
	public const byte iHpListName	= 6;
	public const byte iHpListDesc	= 7;
	public const byte iVoyageNo	= 8;
	public const byte iDungeonId	= 9;
	public const byte iVoyageName	= 10;
	public const byte iVoyageDesc	= 11;

#if !SERVER
	[SerializeField]
#endif
	private int _idx;
#if !SERVER
	[SerializeField]
#endif
	private int _worldType;
#if !SERVER
	[SerializeField]
#endif
	private byte _bossType;
#if !SERVER
	[SerializeField]
#endif
	private int _worldListName;
#if !SERVER
	[SerializeField]
#endif
	private int _worldListDesc;
#if !SERVER
	[SerializeField]
#endif
	private byte _hp;
#if !SERVER
	[SerializeField]
#endif
	private int _hpListName;
#if !SERVER
	[SerializeField]
#endif
	private int _hpListDesc;
#if !SERVER
	[SerializeField]
#endif
	private byte _voyageNo;
#if !SERVER
	[SerializeField]
#endif
	private int _dungeonId;
#if !SERVER
	[SerializeField]
#endif
	private int _voyageName;
#if !SERVER
	[SerializeField]
#endif
	private int _voyageDesc;

	public int idx {
		get { return _idx; }
		set { _idx = value; }
	}

	public int worldType {
		get { return _worldType; }
		set { _worldType = value; }
	}

	public byte bossType {
		get { return _bossType; }
		set { _bossType = value; }
	}

	public int worldListName {
		get { return _worldListName; }
		set { _worldListName = value; }
	}

	public int worldListDesc {
		get { return _worldListDesc; }
		set { _worldListDesc = value; }
	}

	public byte hp {
		get { return _hp; }
		set { _hp = value; }
	}

	public int hpListName {
		get { return _hpListName; }
		set { _hpListName = value; }
	}

	public int hpListDesc {
		get { return _hpListDesc; }
		set { _hpListDesc = value; }
	}

	public byte voyageNo {
		get { return _voyageNo; }
		set { _voyageNo = value; }
	}

	public int dungeonId {
		get { return _dungeonId; }
		set { _dungeonId = value; }
	}

	public int voyageName {
		get { return _voyageName; }
		set { _voyageName = value; }
	}

	public int voyageDesc {
		get { return _voyageDesc; }
		set { _voyageDesc = value; }
	}


	public void ReadData(CsvHelper.CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}

		idx = reader.GetField<int>(0);
		worldType = reader.GetField<int>(1);
		bossType = reader.GetField<byte>(2);
		worldListName = DataFunc.ConvertHexU32(reader.GetField(3));
		worldListDesc = DataFunc.ConvertHexU32(reader.GetField(4));
		hp = reader.GetField<byte>(5);
		hpListName = DataFunc.ConvertHexU32(reader.GetField(6));
		hpListDesc = DataFunc.ConvertHexU32(reader.GetField(7));
		voyageNo = reader.GetField<byte>(8);
		dungeonId = DataFunc.ConvertHexU32(reader.GetField(9));
		voyageName = DataFunc.ConvertHexU32(reader.GetField(10));
		voyageDesc = DataFunc.ConvertHexU32(reader.GetField(11));
	}

	public object GetValueAtIndex(int index) {
		switch (index) {
			case 0: return idx;
			case 1: return worldType;
			case 2: return bossType;
			case 3: return worldListName;
			case 4: return worldListDesc;
			case 5: return hp;
			case 6: return hpListName;
			case 7: return hpListDesc;
			case 8: return voyageNo;
			case 9: return dungeonId;
			case 10: return voyageName;
			case 11: return voyageDesc;
		}

		return null;
	}

	public void CopyTo(WorldbossPracticeTable other) {
		other.idx = idx;
		other.worldType = worldType;
		other.bossType = bossType;
		other.worldListName = worldListName;
		other.worldListDesc = worldListDesc;
		other.hp = hp;
		other.hpListName = hpListName;
		other.hpListDesc = hpListDesc;
		other.voyageNo = voyageNo;
		other.dungeonId = dungeonId;
		other.voyageName = voyageName;
		other.voyageDesc = voyageDesc;
	}
}
