using UnityEngine;

/// <summary>
/// Where each creature can be recruited (dungeon, event, replay), one shared table loaded from its
/// bundle.
/// </summary>
public class CreatureRecruitManager : ScriptableObject
{
	private static CreatureRecruitManager _instance;

	[SerializeField]
	private CreatureRecruit[] _data = new CreatureRecruit[0];

	public CreatureRecruit[] data
	{
		get { return _data; }
	}

	public static CreatureRecruitManager instance
	{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// Loads the table from its asset bundle while none is held; later calls reuse it.
	/// </summary>
	private static CreatureRecruitManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creaturerecruit_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CreatureRecruitManager>(bundlePath, "creaturerecruit_cn", false);
		}

		return _instance;
	}

	/// <summary>
	/// The row of a creature id (its first grade's id), or null.
	/// </summary>
	public static CreatureRecruit GetData(int creatureId)
	{
		foreach (CreatureRecruit record in instance.data)
		{
			if (record.creatureId == creatureId)
			{
				return record;
			}
		}

		return null;
	}

	public static CreatureRecruit GetDataAtIndex(int index)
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
	public static CreatureRecruit GetDataWithValue(int fieldNo, object value)
	{
		foreach (CreatureRecruit record in instance.data)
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
		CreatureRecruit[] records = instance.data;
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

		_data = UtilFunc.JsonDeserialize<CreatureRecruit[]>(ES2.Load<string>(cacheFileName));
	}

	public bool IsHaveDataCache()
	{
		return ES2.Exists(GetCacheFileName());
	}

	private string GetCacheFileName()
	{
		return "CreatureRecruit_CN";
	}
}
