/*
 * Defines a lobby quest row and a manager that serves all quest rows from one asset-bundle
 * resource. LobbyQuest parses eleven columns: some ints directly, four through
 * DataFunc.ConvertHexU32, one byte, and two kept as strings. LobbyQuestManager loads itself on the
 * first use of instance, then answers lookups by questId, by array position, or by any field
 * compared as text. Its data array can be written to and restored from an ES2 cache entry, which
 * replaces the bundle contents once loaded.
 */
using UnityEngine;
using CsvHelper;
using System;

[System.Serializable]
public class LobbyQuest
{
	public const byte iQuestId = 0;
	public const byte iQuestName = 1;
	public const byte iPreconStage = 2;
	public const byte iQuestPrecon = 3;
	public const byte iPreconValue = 4;
	public const byte iStartDate = 5;
	public const byte iEndDate = 6;
	public const byte iQuestType = 7;
	public const byte iQuestCooltime = 8;
	public const byte iRewardGoal = 9;
	public const byte iQuestPopup = 10;

	[SerializeField]
	private int _questId;
	[SerializeField]
	private int _questName;
	[SerializeField]
	private int _preconStage;
	[SerializeField]
	private byte _questPrecon;
	[SerializeField]
	private int _preconValue;
	/// <summary>
	/// Kept as raw strings; nothing here parses them, so their format is whatever the CSV column
	/// holds.
	/// </summary>
	[SerializeField]
	private string _startDate;
	[SerializeField]
	private string _endDate;
	[SerializeField]
	private int _questType;
	[SerializeField]
	private int _questCooltime;
	[SerializeField]
	private int _rewardGoal;
	[SerializeField]
	private int _questPopup;

	public int questId { get { return _questId; } set { _questId = value; } }
	public int questName { get { return _questName; } set { _questName = value; } }
	public int preconStage { get { return _preconStage; } set { _preconStage = value; } }
	public byte questPrecon { get { return _questPrecon; } set { _questPrecon = value; } }
	public int preconValue { get { return _preconValue; } set { _preconValue = value; } }
	public string startDate { get { return _startDate; } set { _startDate = value; } }
	public string endDate { get { return _endDate; } set { _endDate = value; } }
	public int questType { get { return _questType; } set { _questType = value; } }
	public int questCooltime { get { return _questCooltime; } set { _questCooltime = value; } }
	public int rewardGoal { get { return _rewardGoal; } set { _rewardGoal = value; } }
	public int questPopup { get { return _questPopup; } set { _questPopup = value; } }

	public void ReadData( CsvReader reader )
	{
		// Skips the whole row on a null reader or empty record, leaving each field unchanged.
		if ( reader == null || reader.IsRecordEmpty() ) return;
		questId = reader.GetField<int>( 0 );
		questName = DataFunc.ConvertHexU32( reader.GetField( 1 ) );
		preconStage = DataFunc.ConvertHexU32( reader.GetField( 2 ) );
		questPrecon = reader.GetField<byte>( 3 );
		preconValue = DataFunc.ConvertHexU32( reader.GetField( 4 ) );
		startDate = reader.GetField<string>( 5 );
		endDate = reader.GetField<string>( 6 );
		questType = reader.GetField<int>( 7 );
		questCooltime = reader.GetField<int>( 8 );
		rewardGoal = reader.GetField<int>( 9 );
		questPopup = DataFunc.ConvertHexU32( reader.GetField( 10 ) );
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return questId;
			case 1: return questName;
			case 2: return preconStage;
			case 3: return questPrecon;
			case 4: return preconValue;
			case 5: return startDate;
			case 6: return endDate;
			case 7: return questType;
			case 8: return questCooltime;
			case 9: return rewardGoal;
			case 10: return questPopup;
			default: return null;
		}
	}

	public void CopyTo( LobbyQuest other )
	{
		other.questId = questId;
		other.questName = questName;
		other.preconStage = preconStage;
		other.questPrecon = questPrecon;
		other.preconValue = preconValue;
		other.startDate = startDate;
		other.endDate = endDate;
		other.questType = questType;
		other.questCooltime = questCooltime;
		other.rewardGoal = rewardGoal;
		other.questPopup = questPopup;
	}
}


public class LobbyQuestManager : ScriptableObject
{
	private static LobbyQuestManager _instance = null;
	[SerializeField]
	private LobbyQuest[] _data = new LobbyQuest[0];
	public LobbyQuest[] data { get { return _data; } }
	public static LobbyQuestManager instance { get { return LoadInstance(); } }

	/// <summary>
	/// The path comes from ResourceManager.GetAssetBundlePath for the lobbyquest_cn entry under
	/// datatable_cn. The loaded object is kept in a static field that is shared by every caller,
	/// LobbyQuestManager_CN included.
	/// </summary>
	private static LobbyQuestManager LoadInstance()
	{
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "lobbyquest_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LobbyQuestManager>(path, "lobbyquest_cn");
		}
		return _instance;
	}

	/// <summary>
	/// Linear scan that returns the first row whose questId equals id, or null when none does; with
	/// duplicate ids, later rows are unreachable here.
	/// </summary>
	public static LobbyQuest GetData(int id)
	{
		foreach(LobbyQuest temp in instance.data)
		{
			if(temp.questId == id)
			{
				return temp;
			}
		}
		return null;
	}

	/// <summary>
	/// Bounds-checked: for a 4-row table, indexes 0 to 3 return rows, while 4 or -1 return null
	/// instead of throwing.
	/// </summary>
	public static LobbyQuest GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;   
	}

	public static LobbyQuest GetDataWithValue(int fieldNo, object value)
	{
		foreach(LobbyQuest temp in instance.data)
		{
			object compare = temp.GetValueAtIndex(fieldNo);
			if(compare.ToString() == value.ToString())
			{
				return temp;
			}
		}
		return null;
	}

	/// <summary>
	/// Works like GetDataWithValue but returns the position and skips null entries. For a questType
	/// stored as 2, GetIndexWithValue(LobbyQuest.iQuestType, 2) compares "2" with "2" and returns
	/// the first matching index, or -1 if none matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for(int i = 0; i < instance.data.Length; ++i)
		{
			if(instance.data[i] == null) continue;
			object compare = instance.data[i].GetValueAtIndex(fieldNo);
			if(compare.ToString() == value.ToString())
			{
				return i;
			}
		}
		return -1;
	}

	#region DataCache

	public void SaveDataCache()
	{
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(jsonString, filename);
	}
	
	/// <summary>
	/// If no cache entry exists, _data keeps its bundle-loaded rows; otherwise the deserialized
	/// array replaces it wholesale.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(ES2.Exists(filename) == false) return;
		
		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<LobbyQuest[]>(jsonString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// The key is fixed, so every save overwrites the same cache entry.
	/// </summary>
	private string GetCacheFileName()
	{
		string filename = "LobbyQuest_CN";
		return filename;
	}

	#endregion
}

public class LobbyQuestManager_CN : LobbyQuestManager
{ 

}
