/*
 * Serves PotentialOpenTable rows from a shared asset that loads lazily, with lookups by position
 * or by any column's value. It also saves and loads the rows through ES2 under one fixed file
 * name. Static lookups read through instance, which loads the asset bundle on first use. The cache
 * methods act on whichever object they are called on, so later lookups change only when the cache
 * is loaded into the shared instance.
 */
using UnityEngine;
using LitJson;

public class PotentialOpenTableManager : ScriptableObject
{
	static PotentialOpenTableManager _instance = null;
	
	[SerializeField]
	PotentialOpenTable[] _data = new PotentialOpenTable[0];

	public PotentialOpenTable[] data
	{
		get { return _data; }
	}

	public static PotentialOpenTableManager instance
	{
		get
		{ 
			return LoadInstance();
		}
	}

	private static PotentialOpenTableManager LoadInstance()
	{
		// A load that returns null leaves _instance null, so the next access tries the bundle
		// again.
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "potentialopentable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<PotentialOpenTableManager>(path, "potentialopentable_cn", false);
		}
		return _instance;
	}

	public static PotentialOpenTable GetDataAtIndex(int index)
	{
		if(index >=0 && index < instance.data.Length)
		{
			return instance.data[index];	
		}
		
		return null;
	}

	public static PotentialOpenTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(PotentialOpenTable data in instance.data)
		{
			object field = data.GetValueAtIndex(fieldNo);
			if(field.ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++)
		{
			if (instance.data[i] == null) { continue;}
			object field = instance.data[i].GetValueAtIndex(fieldNo);
			// Compares text forms, so an int 3 matches a byte field holding 3. The first matching
			// position is returned, or -1 if none matches.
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

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false) 
		{ 
			return; 
		}
		
		string cacheData = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<PotentialOpenTable[]>(cacheData);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName()
	{
		// A fixed name, so every instance saves to and loads from the same ES2 entry.
		string cacheFileName = "PotentialOpenTable_CN";
		return cacheFileName;
	}
}
