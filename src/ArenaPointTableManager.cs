/*
 * Serves the ArenaPointTable rows from a single asset that is loaded when instance is first read
 * and cached after that. Callers can get a row by position, or find the first row or index whose
 * column prints the same text as a given value. A JSON cache under a fixed name can store the
 * rows, and loading it replaces them for every later lookup.
 */
using UnityEngine;

public class ArenaPointTableManager : ScriptableObject
{
	private static ArenaPointTableManager _instance;

	[SerializeField]
	private ArenaPointTable[] _data = new ArenaPointTable[0];
	
	public ArenaPointTable[] data
	{
		get
		{
			return this._data;
		}
	}

	public static ArenaPointTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static ArenaPointTableManager LoadInstance()
	{
		// Unity reports a destroyed asset as null here too, so the asset is loaded again.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "arenapointtable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ArenaPointTableManager>(assetPath, "arenapointtable_cn", false);
		}

		return _instance;
	}

	public static ArenaPointTable GetDataAtIndex(int index)
	{
		// A negative index or one past the end returns null rather than throwing.
		if (0 <= index && instance.data.Length > index)
		{
			return instance.data[index];
		}

		return null;
	}

	public static ArenaPointTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (ArenaPointTable record in instance.data)
		{
			object fieldValue = record.GetValueAtIndex(fieldNo);

			// Matching is by text: pointType 2 matches an int 2 or the string "2". The first match
			// in array order wins.
			if (fieldValue.ToString() == value.ToString())
			{
				return record;
			}
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		int i = 0;
		ArenaPointTable[] records = instance.data;
		for (i = 0; i < records.Length; ++i)
		{
			if (records[i] == null)
			{
				// Null entries are stepped over, so the index returned is a true array position.
				continue;
			}

			object fieldValue = records[i].GetValueAtIndex(fieldNo);

			if (fieldValue.ToString() == value.ToString())
			{
				return i;
			}
		}

		// Returns -1 when no row matches or the array is empty.
		return -1;
	}

	public void SaveDataCache()
	{
		string text = UtilFunc.JsonSerialize(_data);
		var cacheFileName = GetCacheFileName();
  		ES2.Save(text, cacheFileName);
	}

	public void LoadDataCache()
	{
		var cacheFileName = GetCacheFileName();

		// Without a cache, the array from the asset is kept.
		if (ES2.Exists(cacheFileName) == false)
		{
			return;
		}

		string jsonStr = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<ArenaPointTable[]>(jsonStr);
	}

	public bool IsHaveDataCache()
	{
		var cacheFileName = GetCacheFileName();
		bool result = ES2.Exists(cacheFileName);
		return result;
	}

	private string GetCacheFileName()
	{
		// Fixed and private, so a subclass uses this same name.
		string result = "ArenaPointTable_CN";
		return result;
	}
}
