/*
 * Defines one reward row for a lobby quest and a manager that holds all reward rows. Each row
 * carries its own questSubId as key, the questId it belongs to, a flow value, a byte reward type
 * and three reward values. The manager follows the same pattern as the other table managers here:
 * a lazy bundle load through instance, linear lookups, and an ES2 JSON cache keyed by a fixed
 * name.
 */
using UnityEngine;
using CsvHelper;
using System;

[System.Serializable]
public class LobbyQuestReward
{
	public const byte iQuestSubId = 0;
	public const byte iQuestId = 1;
	public const byte iQuestFlow = 2;
	public const byte iRewardType = 3;
	public const byte iRewardValue = 4;
	public const byte iRewardValue2 = 5;
	public const byte iRewardValue3 = 6;

	[SerializeField]
	private int _questSubId;
	[SerializeField]
	private int _questId;
	[SerializeField]
	private int _questFlow;
	[SerializeField]
	private byte _rewardType;
	[SerializeField]
	private int _rewardValue;
	[SerializeField]
	private int _rewardValue2;
	[SerializeField]
	private int _rewardValue3;

	public int questSubId { get { return _questSubId; } set { _questSubId = value; } }
	public int questId { get { return _questId; } set { _questId = value; } }
	public int questFlow { get { return _questFlow; } set { _questFlow = value; } }
	public byte rewardType { get { return _rewardType; } set { _rewardType = value; } }
	public int rewardValue { get { return _rewardValue; } set { _rewardValue = value; } }
	public int rewardValue2 { get { return _rewardValue2; } set { _rewardValue2 = value; } }
	public int rewardValue3 { get { return _rewardValue3; } set { _rewardValue3 = value; } }

	public void ReadData( CsvReader reader )
	{
		if ( reader == null || reader.IsRecordEmpty() ) return;
		// GetData matches questSubId, not questId, so several rows can share one questId.
		questSubId = reader.GetField<int>( 0 );
		questId = reader.GetField<int>( 1 );
		questFlow = reader.GetField<int>( 2 );
		rewardType = reader.GetField<byte>( 3 );
		// Only the first reward value passes through DataFunc.ConvertHexU32; rewardValue2 and
		// rewardValue3 are parsed as plain ints, so the three columns are not read the same way.
		rewardValue = DataFunc.ConvertHexU32( reader.GetField( 4 ) );
		rewardValue2 = reader.GetField<int>( 5 );
		rewardValue3 = reader.GetField<int>( 6 );
	}

	/// <summary>
	/// The index matches the i-prefixed constants: GetValueAtIndex(iRewardType) returns the byte
	/// boxed, while 7 or above returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return questSubId;
			case 1: return questId;
			case 2: return questFlow;
			case 3: return rewardType;
			case 4: return rewardValue;
			case 5: return rewardValue2;
			case 6: return rewardValue3;
			default: return null;
		}
	}

	public void CopyTo( LobbyQuestReward other )
	{
		other.questSubId = questSubId;
		other.questId = questId;
		other.questFlow = questFlow;
		other.rewardType = rewardType;
		other.rewardValue = rewardValue;
		other.rewardValue2 = rewardValue2;
		other.rewardValue3 = rewardValue3;
	}
}


public class LobbyQuestRewardManager : ScriptableObject
{
	private static LobbyQuestRewardManager _instance = null;
	[SerializeField]
	private LobbyQuestReward[] _data = new LobbyQuestReward[0];
	public LobbyQuestReward[] data { get { return _data; } }
	public static LobbyQuestRewardManager instance { get { return LoadInstance(); } }

	private static LobbyQuestRewardManager LoadInstance()
	{
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "lobbyquestreward_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LobbyQuestRewardManager>(path, "lobbyquestreward_cn");
		}
		return _instance;
	}

	/// <summary>
	/// Returns the first row whose questSubId equals id. GetDataWithValue can't gather all rows of
	/// one quest either, because it also stops at the first match.
	/// </summary>
	public static LobbyQuestReward GetData(int id)
	{
		foreach(LobbyQuestReward temp in instance.data)
		{
			if(temp.questSubId == id)
			{
				return temp;
			}
		}
		return null;
	}

	public static LobbyQuestReward GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;   
	}

	public static LobbyQuestReward GetDataWithValue(int fieldNo, object value)
	{
		foreach(LobbyQuestReward temp in instance.data)
		{
			object compare = temp.GetValueAtIndex(fieldNo);
			if(compare.ToString() == value.ToString())
			{
				return temp;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for(int i = 0; i < instance.data.Length; ++i)
		{
			// Null array slots are passed over here before GetValueAtIndex is called on them.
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
		// Serializes the current _data, including any rows put there by an earlier LoadDataCache,
		// into one JSON string that ES2 stores under the fixed file name.
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(jsonString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(ES2.Exists(filename) == false) return;
		
		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<LobbyQuestReward[]>(jsonString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		// Shared by this class and LobbyQuestRewardManager_CN, so both write to and read from the
		// same cache entry.
		string filename = "LobbyQuestReward_CN";
		return filename;
	}

	#endregion
}

public class LobbyQuestRewardManager_CN : LobbyQuestRewardManager
{ 

}
