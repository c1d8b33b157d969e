using UnityEngine;

/// <summary>
/// Holds the rows of creature level table 6, one per level from level 2, as one shared asset
/// loaded on first use.
/// </summary>
public class LevelTable6Manager : ScriptableObject
{
	private static LevelTable6Manager _instance;

	[SerializeField]
	private LevelTable6[] _data = new LevelTable6[0];

	public LevelTable6[] data
	{
		get { return _data; }
	}

	public static LevelTable6Manager instance
	{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// Loads the table from the datatable bundle on first use; a failed load stays null and is
	/// tried again on the next access.
	/// </summary>
	private static LevelTable6Manager LoadInstance()
	{
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "leveltable6_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LevelTable6Manager>(assetPath, "leveltable6_cn", false);
		}

		return _instance;
	}

	/// <summary>
	/// Out-of-range indexes, negatives included, give null.
	/// </summary>
	public static LevelTable6 GetDataAtIndex(int index)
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
	public static LevelTable6 GetDataWithValue(int fieldNo, object value)
	{
		foreach (LevelTable6 record in instance.data)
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
		LevelTable6[] records = instance.data;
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

		_data = UtilFunc.JsonDeserialize<LevelTable6[]>(ES2.Load<string>(fileName));
	}

	public bool IsHaveDataCache()
	{
		return ES2.Exists(GetCacheFileName());
	}

	private string GetCacheFileName()
	{
		return "LevelTable6_CN";
	}
}
