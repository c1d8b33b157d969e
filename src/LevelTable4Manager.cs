using UnityEngine;

/// <summary>
/// Holds the rows of creature level table 4, one per level from level 2, as one shared asset
/// loaded on first use.
/// </summary>
public class LevelTable4Manager : ScriptableObject
{
	private static LevelTable4Manager _instance;

	[SerializeField]
	private LevelTable4[] _data = new LevelTable4[0];

	public LevelTable4[] data
	{
		get { return _data; }
	}

	public static LevelTable4Manager instance
	{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// Loads the table from the datatable bundle on first use; a failed load stays null and is
	/// tried again on the next access.
	/// </summary>
	private static LevelTable4Manager LoadInstance()
	{
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "leveltable4_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LevelTable4Manager>(assetPath, "leveltable4_cn", false);
		}

		return _instance;
	}

	/// <summary>
	/// Out-of-range indexes, negatives included, give null.
	/// </summary>
	public static LevelTable4 GetDataAtIndex(int index)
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
	public static LevelTable4 GetDataWithValue(int fieldNo, object value)
	{
		foreach (LevelTable4 record in instance.data)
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
		LevelTable4[] records = instance.data;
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

		_data = UtilFunc.JsonDeserialize<LevelTable4[]>(ES2.Load<string>(fileName));
	}

	public bool IsHaveDataCache()
	{
		return ES2.Exists(GetCacheFileName());
	}

	private string GetCacheFileName()
	{
		return "LevelTable4_CN";
	}
}
