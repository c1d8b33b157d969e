/*
 * Lazily loads the CashPriceTable records from an asset bundle into one static instance and
 * provides lookups by position or by column value. It also saves the records to, and restores them
 * from, a JSON string stored with ES2 under CashPriceTable_CN.
 */
using UnityEngine;

public class CashPriceTableManager : ScriptableObject
{
	private static CashPriceTableManager _instance;
	
	[SerializeField]
	private CashPriceTable[] _data = new CashPriceTable[0];
	public CashPriceTable[] data { get{ return _data; } }
	
	public static CashPriceTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	static CashPriceTableManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "cashpricetable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CashPriceTableManager>(bundlePath, "cashpricetable_cn", false);
		}
		
		return _instance;
	}
	
	public static CashPriceTable GetDataAtIndex(int index)
	{
		if (index < 0 || index >= instance.data.Length)
			return null;
			
		return instance.data[index];
	}
	
	public static CashPriceTable GetDataWithValue(int fieldNo, object value)
	{
		// Returns the first record in array order whose column text equals the text of the passed
		// value, for example a cashPrice of 100 matching 100; no match gives null.
		foreach (CashPriceTable i in instance.data)
		{
			object fieldValue = i.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		// Returns the array position of the first match, or -1 when nothing matches or the array
		// is empty.
		CashPriceTable[] filteredData = instance.data;
		for (int i = 0; i < filteredData.Length; ++i)
		{
			if (filteredData[i] == null)
				continue;
			
			object fieldValue = filteredData[i].GetValueAtIndex(fieldNo);
			
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		
		return -1;
	}
	
	public void SaveDataCache()
	{
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(jsonString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if (!ES2.Exists(filename))
			return;
			
		string jsonString = ES2.Load<string>(filename);
		
		_data = UtilFunc.JsonDeserialize<CashPriceTable[]>(jsonString);
	}
	
	/// <summary>
	/// Returns true only when an ES2 entry exists under the cache name; its contents are not
	/// checked.
	/// </summary>
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "CashPriceTable_CN";
		return filename;
	}
}

public class CashPriceTableManager_CN : CashPriceTableManager
{
	
}
