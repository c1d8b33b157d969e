/*
 * Describes a level step from levelBefore to levelAfter with a reward type, two reward values and
 * a cost, together with a ScriptableObject singleton that loads lazily and owns the rows. Rows are
 * filled from six CSV columns, and GetValueAtIndex exposes them by the same numbers. The manager
 * loads its asset from an asset bundle on first use of instance, and the static lookups scan the
 * data array. The array can be saved as JSON through ES2 and later replaced from that cache.
 */
using UnityEngine;

[System.Serializable]
public class TranscendOverTable
{
	[SerializeField]
	private int					_levelBefore;
	[SerializeField]
	private int					_levelAfter;
	[SerializeField]
	private byte					_rewardType;
	[SerializeField]
	private int					_rewardValue01;
	[SerializeField]
	private int					_rewardValue02;
	[SerializeField]
	private int					_cost;
	public int levelBefore
	{
		get { return _levelBefore; }
		set { _levelBefore = value; }
	}
	
	public int levelAfter
	{
		get { return _levelAfter; }
		set { _levelAfter = value; }
	}
	
	public byte rewardType
	{
		get { return _rewardType; }
		set { _rewardType = value; }
	}
	
	public int rewardValue01
	{
		get { return _rewardValue01; }
		set { _rewardValue01 = value; }
	}
	
	public int rewardValue02
	{
		get { return _rewardValue02; }
		set { _rewardValue02 = value; }
	}
	
	public int cost
	{
		get { return _cost; }
		set { _cost = value; }
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves the row unchanged.
		if(reader == null || reader.IsRecordEmpty())
			return;
		levelBefore					= reader.GetField<int>(0);
		levelAfter					= reader.GetField<int>(1);
		rewardType					= reader.GetField<byte>(2);
		// Only column 3 goes through DataFunc.ConvertHexU32. The other numeric columns use
		// CsvHelper's int conversion, and column 2 must fit a byte.
		rewardValue01					= DataFunc.ConvertHexU32(reader.GetField(3));
		rewardValue02					= reader.GetField<int>(4);
		cost					= reader.GetField<int>(5);
	}

	/// <summary>
	/// These numbers equal the ReadData columns and the GetValueAtIndex cases, and they are the
	/// fieldNo values for GetDataWithValue and GetIndexWithValue.
	/// </summary>
	public const byte iLevelBefore	= 0;
	public const byte iLevelAfter	= 1;
	public const byte iRewardType	= 2;
	public const byte iRewardValue01	= 3;
	public const byte iRewardValue02	= 4;
	public const byte iCost	= 5;
	
	public object GetValueAtIndex (int index)
	{
		switch(index)
		{
		case 0:	return levelBefore;
		case 1:	return levelAfter;
		case 2:	return rewardType;
		case 3:	return rewardValue01;
		case 4:	return rewardValue02;
		case 5:	return cost;
		}
		// Indexes outside 0–5 return null.
		return null;
	}
	
	public void CopyTo(TranscendOverTable other)
	{
		other.levelBefore = levelBefore ;
		other.levelAfter = levelAfter ;
		other.rewardType = rewardType ;
		other.rewardValue01 = rewardValue01 ;
		other.rewardValue02 = rewardValue02 ;
		other.cost = cost ;
	}

}

public class TranscendOverTableManager : ScriptableObject {

	//-------------------------------------------------
	//These functions should be declared in each manager
	//-------------------------------------------------
	#region Instance
	static TranscendOverTableManager _instance = null;
	[SerializeField] private	TranscendOverTable[]	_data = new TranscendOverTable[0];
	public TranscendOverTable[] data
	{
		get { return _data; }
	}
	public static TranscendOverTableManager instance
	{
		get { return LoadInstance(); }
	} 
	
	private static TranscendOverTableManager LoadInstance()
	{
		// The load happens once, and the result is cached statically for every later access.
		// Unity's null check also counts a destroyed asset as null, so that case would reload.
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "transcendovertable_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<TranscendOverTableManager>(path, "transcendovertable_cn");
		}
		return _instance;
	}
	//-------------------------------------------------
	//GetData Methods
	//-------------------------------------------------
	public static TranscendOverTable GetData(int id)
	{
		foreach(TranscendOverTable data in instance.data)
		{	
			// The key is levelBefore. For example, GetData(10) returns the first row that starts
			// at level 10, whatever its levelAfter is. With duplicate starting levels the earlier
			// row is returned, and null is returned when none matches.
			if (data.levelBefore == id)
				return data;
		}
		return null;
	}
	
	public static TranscendOverTable GetDataAtIndex(int index)
	{
		// A negative index, or one at or past Length, returns null.
		if(index < 0 || index >= instance.data.Length)
			return null;
		return instance.data[index];
	}
	
	public static TranscendOverTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(TranscendOverTable data in instance.data)
		{
			object compareToValue = data.GetValueAtIndex(fieldNo);
			// Values are compared as strings, so GetDataWithValue(iCost, "500") and
			// GetDataWithValue(iCost, 500) find the same row.
			if (compareToValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		TranscendOverTable[] list = instance.data;
		for(int i=0; i<list.Length; ++i)
		{
			// Empty slots are passed over, and -1 means no match.
			if(list[i] == null) continue;
			object compareToValue = list[i].GetValueAtIndex(fieldNo);
			if (compareToValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	
	//--------------------------------------------------
	// HOT DATA_Caching (Deferred Version) Start
	//--------------------------------------------------
	
	public void SaveDataCache()
	{			
		// The current _data array is serialized as a whole under the fixed key, overwriting any
		// earlier cache.
		string jsonText = UtilFunc.JsonSerialize(_data);
		string cacheFileName=GetCacheFileName();
		ES2.Save<string> (jsonText, cacheFileName);
	}
	
	public void LoadDataCache()
	{		
		string cacheFileName=GetCacheFileName();
		
        // When no cache exists, the rows loaded from the asset stay in place.
        if (!ES2.Exists(cacheFileName))
            return;
		
		string  jsonText = ES2.Load<string >(cacheFileName);
		// The array read from the cache replaces _data. Callers that captured the old array
		// through data keep seeing the old rows.
		_data = UtilFunc.JsonDeserialize<TranscendOverTable[]>(jsonText);
	}
	
	public bool IsHaveDataCache()
	{
		string cacheFileName=GetCacheFileName();
        // Check for file existence			
        return ES2.Exists(cacheFileName);
	}	
	
	private  string  GetCacheFileName()
	{
		// Because the key is constant, the base manager and its subclass share one cache entry.
		string assetPath="TranscendOverTable_CN";
		
		return assetPath;
	}		
	
	//--------------------------------------------------
	// HOT DATA_Caching (Deferred Version) end
	//--------------------------------------------------
	#endregion
}
