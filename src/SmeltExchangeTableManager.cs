/*
 * Holds the smelting exchange table, loaded once from the smeltexchangetable_cn asset bundle on
 * first access of instance. Each row pairs a base metal ID with an exchange type code. GetItem
 * finds the row for a given base metal and SmeltMaterialComposeType. The generic lookups match by
 * index or by field text, and the rows can be saved to or restored from an ES2 key as JSON.
 */
using UnityEngine;

public class SmeltExchangeTableManager : ScriptableObject
{
	static SmeltExchangeTableManager _instance = null;

    [SerializeField] SmeltExchangeTable[] _data = new SmeltExchangeTable[0];
	public SmeltExchangeTable[] data { get { return _data; } }

	public static SmeltExchangeTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	
	static SmeltExchangeTableManager LoadInstance()
	{
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "smeltexchangetable_cn");
    		_instance = ResourceManager.LoadResourceFromAssetBundle<SmeltExchangeTableManager>(assetBundlePath, "smeltexchangetable_cn");
		}

		return _instance;
	}


	/// <summary>
	/// Returns null for negative or too-large indexes.
	/// </summary>
	public static SmeltExchangeTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
				
		return null;
	}


	/// <summary>
	/// Compares the ToString text of the field and the value, so numbers match their strings. The
	/// first row wins, and no match gives null.
	/// </summary>
	public static SmeltExchangeTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (SmeltExchangeTable data in instance.data)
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
		SmeltExchangeTable[] dataTable = instance.data;
		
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

	//
	// 配合表
	//

	/// <summary>
	/// 取得配合表
	/// </summary>
	/// <param name="baseMetalID">ベースメタルID</param>
	/// <param name="type">制作形態</param>
	/// <returns>配合表</returns>
	public static SmeltExchangeTable GetItem(int baseMetalID, SmeltMaterialComposeType type)
	{
		// Filters on the exchange column first, comparing it with the enum's integer value. The
		// first row in table order that matches both columns is returned, or null.
		foreach (SmeltExchangeTable data in instance.data)
		{
			if (data.exchange != (int)type)
			{
				continue;
			}
			if (data.baseMetal == baseMetalID)
			{
				return data;
			}
		}
		
		return null;
	}

	
	public void SaveDataCache()
	{
        string jsonData = UtilFunc.JsonSerialize(_data);
        string keyName = GetCacheFileName();
        
		ES2.Save(jsonData, keyName);
	}
	
	/// <summary>
	/// Leaves the asset's rows in place when the key is missing; otherwise it replaces the whole
	/// array.
	/// </summary>
	public void LoadDataCache()
	{
        string keyName = GetCacheFileName();
		if (!ES2.Exists(keyName))
			return;
		
		string jsonData = ES2.Load<string>(keyName);
		_data = UtilFunc.JsonDeserialize<SmeltExchangeTable[]>(jsonData);
	}
	
	public bool IsHaveDataCache()
	{
        string keyName = GetCacheFileName();
		return ES2.Exists(keyName);
	}
  
    string GetCacheFileName()
    {
		string keyName = "SmeltExchangeTable_CN";
    
        return keyName;
    }
}
