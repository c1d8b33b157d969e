/*
 * A singleton ScriptableObject that holds an array of ExpeditionHeroScore rows, loaded from the
 * "expeditionheroscore_cn" asset bundle the first time instance is read. Rows are found by
 * position, or by comparing a chosen column's ToString text with a given value. The array can be
 * saved to ES2 as JSON and restored from it.
 */
using UnityEngine;

public class ExpeditionHeroScoreManager : ScriptableObject
{
	private static ExpeditionHeroScoreManager _instance = null;

	[SerializeField]
	private ExpeditionHeroScore[] _data = new ExpeditionHeroScore[0];

	public ExpeditionHeroScore[] data { get { return _data; } }
	public static ExpeditionHeroScoreManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static ExpeditionHeroScoreManager LoadInstance()
	{
		// Loads only while _instance is null, so a failed load is retried on the next access.
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "expeditionheroscore_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ExpeditionHeroScoreManager>(assetPath, "expeditionheroscore_cn", false);
		}
		return _instance;
	}

	public static ExpeditionHeroScore GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Returns the first row whose field at fieldNo has the same ToString text as value.
	/// </summary>
	public static ExpeditionHeroScore GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data)
		{
			var targetValue = data.GetValueAtIndex(fieldNo);
			if (targetValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	/// <summary>
	/// Skips null entries and returns -1 when nothing matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var data = instance.data;
		for (int i = 0; i < data.Length; ++i)
		{
			if (data[i] == null)
				continue;
			var targetValue = data[i].GetValueAtIndex(fieldNo);
			if (targetValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(_data);
		string cachePath = GetCacheFileName();
		ES2.Save<string>(dataString, cachePath);
	}

	/// <summary>
	/// When no cache is saved, _data stays as it was.
	/// </summary>
	public void LoadDataCache()
	{
		string cachePath = GetCacheFileName();
		if (!ES2.Exists(cachePath))
			return;

		string dataString = ES2.Load<string>(cachePath);
		_data = UtilFunc.JsonDeserialize<ExpeditionHeroScore[]>(dataString);
	}

	public bool IsHaveDataCache()
	{
		string cachePath = GetCacheFileName();
		return ES2.Exists(cachePath);
	}

	private string GetCacheFileName()
	{
		// Fixed key shared by save, load and the existence check.
		string cacheFileName = "ExpeditionHeroScore_CN";
		return cacheFileName;
	}
}

// Subclass for language CN
public class ExpeditionHeroScoreManager_CN : ExpeditionHeroScoreManager
{

}
