/*
 * Holds the popup table, loaded once from the openpopup_cn asset bundle, with lookups by index, by
 * field text, and by dungeon plus popup tag. GetDataDungeonIndex lets guild raid dungeons under
 * tag 0 also match rows written for one shared condition value. The ES2 methods save or restore
 * the rows as JSON under one key.
 */
using UnityEngine;

public class OpenPopupManager : ScriptableObject
{
	static OpenPopupManager _instance = null;

    [SerializeField] OpenPopup[] _data = new OpenPopup[0];
	public OpenPopup[] data { get { return _data; } }

	public OpenPopup GetDataDungeonIndex(int dungeonID, int type)
	{
		// Stays -1, matching no extra condition, unless the guild raid case sets it.
		int guildDungeonID = -1;

		// Only tag 0 consults GameRule. For example, guild raid dungeon 123 with type 0 matches a
		// tag-0 row whose popupCondition is 123 or 400010, whichever comes first in the table.
		if (type == 0 && GameRule.instance.IsGuildRaidDungeon(dungeonID)) {
			guildDungeonID = 400010;
		}

		foreach (OpenPopup data in data)
		{
			if (data.popupTag ==type)
			{
				if (data.popupCondition == dungeonID || data.popupCondition == guildDungeonID)
				{
					return data;
				}
			}
		}
		
		return null;
	}

	public static OpenPopupManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	
	static OpenPopupManager LoadInstance()
	{
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "openpopup_cn");
    		_instance = ResourceManager.LoadResourceFromAssetBundle<OpenPopupManager>(assetBundlePath, "openpopup_cn");
		}

		return _instance;
	}


	/// <summary>
	/// Returns null for any index outside the array.
	/// </summary>
	public static OpenPopup GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}


	/// <summary>
	/// Compares the ToString text of the field and the value, so numbers match their strings. The
	/// first match wins, and no match gives null.
	/// </summary>
	public static OpenPopup GetDataWithValue(int fieldNo, object value)
	{
		foreach (OpenPopup data in instance.data)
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
		OpenPopup[] dataTable = instance.data;
		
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
	/// Replaces the whole array only when the cache key exists.
	/// </summary>
	public void LoadDataCache()
	{
        string keyName = GetCacheFileName();
		if (!ES2.Exists(keyName))
			return;
		
		string jsonData = ES2.Load<string>(keyName);
		_data = UtilFunc.JsonDeserialize<OpenPopup[]>(jsonData);
	}
	
	public bool IsHaveDataCache()
	{
        string keyName = GetCacheFileName();
		return ES2.Exists(keyName);
	}
  
    string GetCacheFileName()
    {
		string keyName = "OpenPopup_CN";
    
        return keyName;
    }
}
