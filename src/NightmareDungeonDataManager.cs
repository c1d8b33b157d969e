/*
 * Defines one nightmare-dungeon row and a manager that lazily loads the array of rows from a fixed
 * asset bundle. NightmareDungeonData is filled either from a CSV record by ReadData or by
 * deserialization of its private fields, and GetValueAtIndex exposes each of its eight fields by
 * position. The manager finds rows by dungeon ID, by the current dungeon, by position or by a
 * field value. It can also save the array to a fixed-name ES2 cache and restore it.
 */
using UnityEngine;

[System.SerializableAttribute]
public class NightmareDungeonData
{
	/// <summary>
	/// Field positions shared by the CSV columns in ReadData and the cases of GetValueAtIndex, e.g.
	/// iTurnType = 1 is both column 1 and index 1.
	/// </summary>
	public const byte iDgId = 0;
	public const byte iTurnType = 1;
	public const byte iCreatureId = 2;
	public const byte iNpc1Id = 3;
	public const byte iNpc2Id = 4;
	public const byte iNpc3Id = 5;
	public const byte iNpc4Id = 6;
	public const byte iNpc5Id = 7;

[SerializeField]
private int _dgId;
[SerializeField]
private byte _turnType;
[SerializeField]
private int _creatureId;
[SerializeField]
private int _npc1Id;
[SerializeField]
private int _npc2Id;
[SerializeField]
private int _npc3Id;
[SerializeField]
private int _npc4Id;
[SerializeField]
private int _npc5Id;

	/// <summary>
	/// Sequence is zero-based: 0 returns npc1Id and 4 returns npc5Id; anything else, negatives
	/// included, gives -1.
	/// </summary>
	public int GetNPCId( int sequence )
	{
		switch(sequence)
		{
		case 0:
			return npc1Id;
		case 1:
			return npc2Id;
		case 2:
			return npc3Id;
		case 3:
			return npc4Id;
		case 4:
			return npc5Id;
		default:
			return -1;
		}
	}

public int dgId { set { _dgId = value; } get { return _dgId; } }
public byte turnType { set { _turnType = value; } get { return _turnType; } }
public int creatureId { set { _creatureId = value; } get { return _creatureId; } }
public int npc1Id { set { _npc1Id = value; } get { return _npc1Id; } }
public int npc2Id { set { _npc2Id = value; } get { return _npc2Id; } }
public int npc3Id { set { _npc3Id = value; } get { return _npc3Id; } }
public int npc4Id { set { _npc4Id = value; } get { return _npc4Id; } }
public int npc5Id { set { _npc5Id = value; } get { return _npc5Id; } }

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves every field as it was.
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
// Every ID column goes through DataFunc.ConvertHexU32, while turnType is parsed directly as a
// byte.
dgId = DataFunc.ConvertHexU32(reader.GetField(0));
turnType = reader.GetField<byte>(1);
creatureId = DataFunc.ConvertHexU32(reader.GetField(2));
npc1Id = DataFunc.ConvertHexU32(reader.GetField(3));
npc2Id = DataFunc.ConvertHexU32(reader.GetField(4));
npc3Id = DataFunc.ConvertHexU32(reader.GetField(5));
npc4Id = DataFunc.ConvertHexU32(reader.GetField(6));
npc5Id = DataFunc.ConvertHexU32(reader.GetField(7));
	}
	/// <summary>
	/// Returns the value boxed as object, which is why the manager's lookups compare by ToString;
	/// indexes outside 0..7 give null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0: return dgId;
		case 1: return turnType;
		case 2: return creatureId;
		case 3: return npc1Id;
		case 4: return npc2Id;
		case 5: return npc3Id;
		case 6: return npc4Id;
		case 7: return npc5Id;
		default: return null;
		}
	}
	/// <summary>
	/// Overwrites all eight fields of other, which must be an existing instance.
	/// </summary>
	public void CopyTo(NightmareDungeonData other)
	{
other.dgId = dgId;
other.turnType = turnType;
other.creatureId = creatureId;
other.npc1Id = npc1Id;
other.npc2Id = npc2Id;
other.npc3Id = npc3Id;
other.npc4Id = npc4Id;
other.npc5Id = npc5Id;

	}
}

public class NightmareDungeonDataManager : ScriptableObject {

	private static NightmareDungeonDataManager _instance;

	[SerializeField]
	private NightmareDungeonData[] _data = new NightmareDungeonData[0];
	public NightmareDungeonData[] data{ get { return _data; } }

	public static NightmareDungeonData GetDataWithCurrentDungeon()
    {
        // With no current dungeon the lookup is skipped and null is returned; otherwise the first
        // row whose dgId matches is used.
        if (DungeonManager.instance.curDungeon == null)
        {
            return null;
        }

        return GetData(DungeonManager.instance.curDungeon.dgId);
    }

	public static NightmareDungeonDataManager instance{ get{ return LoadInstance(); } }
	
	private static NightmareDungeonDataManager LoadInstance()
	{
		if(_instance == null) {
			// 1. 에셋번들 정보
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "nightmaredungeondata_cn", false);
			
			// 2. 리소스 로딩
			_instance = ResourceManager.LoadResourceFromAssetBundle<NightmareDungeonDataManager>(bundlePath, "nightmaredungeondata_cn", false);
		}		
		return _instance;
	}
	
	public static NightmareDungeonData GetData(int id)
	{
		foreach (var data in instance.data) {
			if (data.dgId == id) {
				return data;
			}
		}
		return null;		
	}

	public static NightmareDungeonData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}
	
	public static NightmareDungeonData GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data) {
			var currentValue = data.GetValueAtIndex(fieldNo);
			// Matching is by text, so a value of 1 passed as an int matches a byte turnType of 1,
			// because both print "1".
			if (currentValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++) {
			var target = instance.data[i];
			if (target == null) {
				continue;
			}
			
			var currentValue = target.GetValueAtIndex(fieldNo);
			if (currentValue.ToString() == value.ToString()) {
				return i;
			}
		}
		
		return -1;
	}
	
	#region DataCache
	
	public void SaveDataCache()
	{
		// 1. Serialize Data
		var jsonString = UtilFunc.JsonSerialize(_data);
		
		// 2. Save
		var fileName = GetCacheFileName();
		ES2.Save(jsonString, fileName);	
	}
	
	public void LoadDataCache()
	{
		// 1. Has Cache File
		var fileName = GetCacheFileName();
		// A missing cache file leaves _data unchanged.
		if (ES2.Exists(fileName) == false) {
			return;
		}
		
		// 2. Deserialize Data
		string jsonString = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<NightmareDungeonData[]>(jsonString);		
		
	}
	
	public bool IsHaveDataCache()
	{
		var fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName()
	{
		var cacheName = "NightmareDungeonData_CN";
		return cacheName;
	}
	#endregion
}
