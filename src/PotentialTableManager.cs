/*
 * Serves PotentialTable rows from a shared asset that loads lazily, with lookups by potentialId,
 * by array position and by any column value, and caches the rows through ES2. Every static lookup
 * reads instance.data, so it sees the shared instance's rows, including any loaded from the cache
 * into that instance.
 */
using UnityEngine;
using LitJson;

public class PotentialTableManager : ScriptableObject
{
	static PotentialTableManager _instance = null;
	
	[SerializeField]
	PotentialTable[] _data = new PotentialTable[0];

	public PotentialTable[] data
	{
		get { return _data; }
	}

	public static PotentialTableManager instance
	{
		get
		{ 
			return LoadInstance();
		}
	}

	private static PotentialTableManager LoadInstance()
	{
		// While _instance stays null, for instance after a failed load, each access reaches the
		// asset bundle again.
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "potentialtable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<PotentialTableManager>(path, "potentialtable_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Scans in order and returns the first row whose potentialId equals id, so with duplicate ids
	/// the later rows are never returned; returns null if no row matches.
	/// </summary>
	public static PotentialTable GetData(int id)
	{
		foreach(PotentialTable data in instance.data)
		{
			if(data.potentialId == id)
			{
				return data;
			}
		}
		
		return null;
	}

	public static PotentialTable GetDataAtIndex(int index)
	{
		if(index >=0 && index < instance.data.Length)
		{
			return instance.data[index];	
		}
		
		return null;
	}

	public static PotentialTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(PotentialTable data in instance.data)
		{
			object field = data.GetValueAtIndex(fieldNo);
			if(field.ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Skips null rows and compares text forms, so an int 2 finds a byte grade of 2. Returns the
	/// first matching position, or -1 if none matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++)
		{
			if (instance.data[i] == null) { continue;}
			object field = instance.data[i].GetValueAtIndex(fieldNo);
			if (field.ToString() == value.ToString()) 
			{
				return i;
			}
		}
		
		return -1;
	}

	public void SaveDataCache()
	{
		string cacheData = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(cacheData, fileName);
	}

	/// <summary>
	/// Replaces _data only when the cache entry exists; otherwise the asset's rows stay as they
	/// were.
	/// </summary>
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false) 
		{ 
			return; 
		}
		
		string cacheData = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<PotentialTable[]>(cacheData);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName()
	{
		string cacheFileName = "PotentialTable_CN";
		return cacheFileName;
	}
}
