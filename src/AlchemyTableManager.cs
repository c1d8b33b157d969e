/*
 * Keeps all AlchemyTable rows in a lazily loaded asset singleton and offers static lookups by
 * position or by column value. instance loads the asset from its bundle on first use.
 * SaveDataCache and LoadDataCache move the whole row array to and from a JSON cache. A loaded
 * cache replaces the rows that every later lookup sees.
 */
using UnityEngine;

public class AlchemyTableManager : ScriptableObject
{
	private static AlchemyTableManager _instance;

	[SerializeField]
	private AlchemyTable[] _data = new AlchemyTable[0];
	
	public AlchemyTable[] data
	{
		get
		{
			return this._data;
		}
	}

	public static AlchemyTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static AlchemyTableManager LoadInstance()
	{
		// Unity's overloaded null check treats a destroyed asset as null as well, which starts a
		// fresh load.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "alchemytable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<AlchemyTableManager>(assetPath, "alchemytable_cn", false);
		}

		return _instance;
	}

	public static AlchemyTable GetDataAtIndex(int index)
	{
		if (0 <= index && instance.data.Length > index)
		{
			return instance.data[index];
		}

		return null;
	}

	public static AlchemyTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (AlchemyTable record in instance.data)
		{
			object fieldValue = record.GetValueAtIndex(fieldNo);

			// Values are compared as text, so GetDataWithValue(AlchemyTable.iGrade, 3) matches a
			// row whose byte grade is 3. The first match wins.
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
		AlchemyTable[] records = instance.data;
		for (i = 0; i < records.Length; ++i)
		{
			// Null entries are passed over so they cannot be matched.
			if (records[i] == null)
			{
				continue;
			}

			object fieldValue = records[i].GetValueAtIndex(fieldNo);

			if (fieldValue.ToString() == value.ToString())
			{
				return i;
			}
		}

		// Returns -1 when no row matches, including when the array is empty.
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

		if (ES2.Exists(cacheFileName) == false)
		{
			return;
		}

		string jsonStr = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<AlchemyTable[]>(jsonStr);
	}

	public bool IsHaveDataCache()
	{
		var cacheFileName = GetCacheFileName();
		bool result = ES2.Exists(cacheFileName);
		return result;
	}

	private string GetCacheFileName()
	{
		// The same fixed name is used for both saving and loading.
		string result = "AlchemyTable_CN";
		return result;
	}
}
