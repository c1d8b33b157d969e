using UnityEngine;

/// <summary>
/// The quest reward rows, one shared table loaded from its bundle.
/// </summary>
public class QuestRewardManager : ScriptableObject
{
	private static QuestRewardManager _instance;

	[SerializeField]
	private QuestReward[] _data = new QuestReward[0];

	public QuestReward[] data
	{
		get { return _data; }
	}

	public static QuestRewardManager instance
	{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// Loads the table from its asset bundle while none is held; later calls reuse it.
	/// </summary>
	private static QuestRewardManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "questreward_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<QuestRewardManager>(bundlePath, "questreward_cn", false);
		}

		return _instance;
	}

	public static QuestReward GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}

	/// <summary>
	/// The first row whose field fieldNo has the same text as value, or null.
	/// </summary>
	public static QuestReward GetDataWithValue(int fieldNo, object value)
	{
		foreach (QuestReward record in instance.data)
		{
			if (record.GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return record;
			}
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		QuestReward[] records = instance.data;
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
	/// Replaces the rows with the cached ones; without a cache file the rows stay as they are.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
		{
			return;
		}

		_data = UtilFunc.JsonDeserialize<QuestReward[]>(ES2.Load<string>(cacheFileName));
	}

	public bool IsHaveDataCache()
	{
		return ES2.Exists(GetCacheFileName());
	}

	private string GetCacheFileName()
	{
		return "QuestReward_CN";
	}
}
