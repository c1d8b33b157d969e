/*
 * Holds the per-dungeon first-turn rule table, loaded once from the monsterfirstturn_cn asset
 * bundle on first access of instance. Rows pair a dgId with a type code, and one dungeon can have
 * several rows. GetFirstTurnCamp and IsNoLordSkillTypeDungion gather every row for a dungeon and
 * test their type codes. The ES2 methods save and restore the rows as JSON under one fixed key.
 */
using UnityEngine;
using System;

public class MonsterFirstTurnManager : ScriptableObject
{
	/// <summary>
	/// Values stored in a row's type column.
	/// </summary>
	private enum MonsterFirstTurnType
	{
		MonsterFirstTurn = 0x00,
		NoLordSkill      = 0x01 
	};

	static MonsterFirstTurnManager _instance = null;

    [SerializeField] MonsterFirstTurn[] _data = new MonsterFirstTurn[0];
	public MonsterFirstTurn[] data { get { return _data; } }

	/// <summary>
	/// Player0 moves first unless some row for the dungeon has type MonsterFirstTurn. For example,
	/// rows with types {1, 0} give Opponent0, rows {1} give Player0, and a dungeon with no rows
	/// gives Player0.
	/// </summary>
	public GameCampType GetFirstTurnCamp(int dungeonID)
	{
		MonsterFirstTurn[] finds = Array.FindAll(data, e => e.dgId == dungeonID);
		GameCampType	retCamp	= GameCampType.Player0;

		for (int pos = 0; pos < finds.Length; ++pos)
		{
			MonsterFirstTurn turn = finds[pos];
			if (turn != null && turn.type == ((int)MonsterFirstTurnType.MonsterFirstTurn))
			{
				retCamp	= GameCampType.Opponent0;
			}
		}
		return retCamp;
	}
	

	/// <summary>
	/// Returns true if any row for the dungeon has type NoLordSkill, whatever other rows it has.
	/// </summary>
	public bool IsNoLordSkillTypeDungion(int dungeonID)
	{
		MonsterFirstTurn[] finds = Array.FindAll(data, e => e.dgId == dungeonID);

		if (null != finds)
		{
			for (int pos = 0; pos < finds.Length; ++pos)
			{
				MonsterFirstTurn turn = finds[pos];
				if (turn.type == ((int)MonsterFirstTurnType.NoLordSkill))
				{
					return true;
				}
			}
		}
		return false;
	}

	public static MonsterFirstTurnManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	
	/// <summary>
	/// Always loads the single _cn asset and registers no language-change handler.
	/// </summary>
	static MonsterFirstTurnManager LoadInstance()
	{
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "monsterfirstturn_cn");
    		_instance = ResourceManager.LoadResourceFromAssetBundle<MonsterFirstTurnManager>(assetBundlePath, "monsterfirstturn_cn");
		}

		return _instance;
	}


	/// <summary>
	/// Returns only the first row for the dungeon, even when the dungeon has several rules.
	/// </summary>
	public static MonsterFirstTurn GetData(int id)
	{
		foreach (MonsterFirstTurn data in instance.data)
		{
			if (data.dgId == id)
			{
				return data;
			}
		}
		
		return null;
	}


	public static MonsterFirstTurn GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
				
		return null;
	}


	public static MonsterFirstTurn GetDataWithValue(int fieldNo, object value)
	{
		foreach (MonsterFirstTurn data in instance.data)
		{
			object checkValue = data.GetValueAtIndex(fieldNo);
			if (checkValue.ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}
		
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		MonsterFirstTurn[] dataTable = instance.data;
		
		for (int i = 0; i < dataTable.Length; ++i)
		{
			if (dataTable[i] == null) continue;
			
			object checkValue =  dataTable[i].GetValueAtIndex(fieldNo);		
			if (checkValue.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}
	
	public void SaveDataCache()
	{
        string jsonData = UtilFunc.JsonSerialize(_data);
        string keyName = GetCacheFileName();
        
		ES2.Save(jsonData, keyName);
	}
	
	/// <summary>
	/// When the key is missing, the rows already in the asset stay in use.
	/// </summary>
	public void LoadDataCache()
	{
        string keyName = GetCacheFileName();
		if (!ES2.Exists(keyName))
			return;
		
		string jsonData = ES2.Load<string>(keyName);
		_data = UtilFunc.JsonDeserialize<MonsterFirstTurn[]>(jsonData);
	}
	
	public bool IsHaveDataCache()
	{
        string keyName = GetCacheFileName();
		return ES2.Exists(keyName);
	}
  
    string GetCacheFileName()
    {
		string keyName = "MonsterFirstTurn_CN";
    
        return keyName;
    }
}
