using UnityEngine;

/// <summary>
/// Holds the banned string rows (words refused in names and chat) as one shared asset loaded on
/// first use.
/// </summary>
public class BannedStringTableManager : ScriptableObject
{
	private static BannedStringTableManager _instance;

	[SerializeField]
	private BannedStringTable[] _data = new BannedStringTable[0];

	public BannedStringTable[] data
	{
		get { return _data; }
	}

	public static BannedStringTableManager instance
	{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// Loads the table from the datatable bundle on first use; a failed load stays null and is
	/// tried again on the next access.
	/// </summary>
	private static BannedStringTableManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "bannedstringtable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BannedStringTableManager>(assetPath, "bannedstringtable_cn", false);
		}

		return _instance;
	}

	/// <summary>
	/// Out-of-range indexes, negatives included, give null.
	/// </summary>
	public static BannedStringTable GetDataAtIndex(int index)
	{
		if (0 <= index && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}

	/// <summary>
	/// The first row whose column fieldNo has the value; both sides compare as ToString text, so 5
	/// and "5" match.
	/// </summary>
	public static BannedStringTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (BannedStringTable record in instance.data)
		{
			if (record.GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return record;
			}
		}

		return null;
	}

	/// <summary>
	/// Like GetDataWithValue but gives the row's index, skipping null rows; -1 when none matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		BannedStringTable[] records = instance.data;
		for (int i = 0; i < records.Length; ++i)
		{
			if (records[i] == null)
			{
				continue;
			}

			if (records[i].GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return i;
			}
		}

		return -1;
	}

	public void SaveDataCache()
	{
		ES2.Save(UtilFunc.JsonSerialize(_data), GetCacheFileName());
	}

	/// <summary>
	/// Replaces the rows with the cached ones; without a cache file the loaded rows stay.
	/// </summary>
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false)
		{
			return;
		}

		_data = UtilFunc.JsonDeserialize<BannedStringTable[]>(ES2.Load<string>(fileName));
	}

	public bool IsHaveDataCache()
	{
		return ES2.Exists(GetCacheFileName());
	}

	private string GetCacheFileName()
	{
		return "BannedStringTable_CN";
	}
}
