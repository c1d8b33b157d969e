/*
 * Keeps the ActiveSkillValue rows in one asset singleton that is loaded lazily, and answers static
 * lookups over them. Every static method reads through instance, which loads the asset from its
 * bundle on first use and reuses it afterwards. A row can be found by lordskillId, by array
 * position, or by any column number compared as text. SaveDataCache and LoadDataCache write and
 * read the whole row array as JSON under one fixed name. After LoadDataCache runs, later lookups
 * see the rows it loaded.
 */
using UnityEngine;

public class ActiveSkillValueManager : ScriptableObject
{
	/// <summary>
	/// Shared by every static lookup, and set only by LoadInstance.
	/// </summary>
	private static ActiveSkillValueManager _instance;

	[SerializeField]
	private ActiveSkillValue[] _data = new ActiveSkillValue[0];
	
	public ActiveSkillValue[] data
	{
		get
		{
			return this._data;
		}
	}

	public static ActiveSkillValueManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static ActiveSkillValueManager LoadInstance()
	{
		// Unity's overloaded equality also treats a destroyed asset as null, so the asset is
		// loaded again in that case.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "activeskillvalue_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ActiveSkillValueManager>(assetPath, "activeskillvalue_cn", false);
		}

		return _instance;
	}

	public static ActiveSkillValue GetData(int id)
	{
		// Scans in order and returns the first row whose lordskillId equals id. Returns null when
		// no row matches or the array is empty.
		foreach (ActiveSkillValue record in instance.data)
		{
			if (record.lordskillId == id)
			{
				return record;
			}
		}

		return null;
	}

	public static ActiveSkillValue GetDataAtIndex(int index)
	{
		// Both bounds are checked, so with 5 rows an index of -1 or 5 returns null instead of
		// throwing.
		if (0 <= index && instance.data.Length > index)
		{
			return instance.data[index];
		}

		return null;
	}

	public static ActiveSkillValue GetDataWithValue(int fieldNo, object value)
	{
		foreach (ActiveSkillValue record in instance.data)
		{
			object fieldValue = record.GetValueAtIndex(fieldNo);

			// The values are compared as text, so an int 3 matches a stored byte 3 because both
			// print "3".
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
		ActiveSkillValue[] records = instance.data;
		for (i = 0; i < records.Length; ++i)
		{
			// Null slots are skipped, and the position returned still lines up with
			// GetDataAtIndex.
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

		// When no cache has been saved, the asset's own rows stay in place.
		if (ES2.Exists(cacheFileName) == false)
		{
			return;
		}

		string jsonStr = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<ActiveSkillValue[]>(jsonStr);
	}

	public bool IsHaveDataCache()
	{
		var cacheFileName = GetCacheFileName();
		bool result = ES2.Exists(cacheFileName);
		return result;
	}

	private string GetCacheFileName()
	{
		// The name is fixed, and this method is private, so a subclass saves and loads under the
		// same name.
		string result = "ActiveSkillValue_CN";
		return result;
	}
}
