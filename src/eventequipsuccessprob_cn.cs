/*
 * A singleton ScriptableObject that holds an array of EventEquipSuccessProb rows, loaded once from
 * the "eventequipsuccessprob_cn" asset bundle on first access. Rows are looked up by position or
 * by comparing a column's ToString text with a value. The array can be cached to ES2 as JSON and
 * restored from it.
 */
using UnityEngine;

public class EventEquipSuccessProbManager : ScriptableObject
{
	private static EventEquipSuccessProbManager _instance = null;

	[SerializeField]
	private EventEquipSuccessProb[] _data = new EventEquipSuccessProb[0];

	public EventEquipSuccessProb[] data { get { return _data; } }
	public static EventEquipSuccessProbManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static EventEquipSuccessProbManager LoadInstance()
	{
		// Loads only while _instance is null, so a null result from the bundle load is retried on
		// the next access.
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "eventequipsuccessprob_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<EventEquipSuccessProbManager>(assetPath, "eventequipsuccessprob_cn", false);
		}
		return _instance;
	}

	public static EventEquipSuccessProb GetDataAtIndex(int index)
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
	public static EventEquipSuccessProb GetDataWithValue(int fieldNo, object value)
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
	/// Skips null rows and returns -1 when no row matches.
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
	/// Replaces _data only when a cache exists under the key.
	/// </summary>
	public void LoadDataCache()
	{
		string cachePath = GetCacheFileName();
		if (!ES2.Exists(cachePath))
			return;

		string dataString = ES2.Load<string>(cachePath);
		_data = UtilFunc.JsonDeserialize<EventEquipSuccessProb[]>(dataString);
	}

	public bool IsHaveDataCache()
	{
		string cachePath = GetCacheFileName();
		return ES2.Exists(cachePath);
	}

	private string GetCacheFileName()
	{
		string cacheFileName = "EventEquipSuccessProb_CN";
		return cacheFileName;
	}
}

/// <summary>
/// Declares no members of its own; all behaviour comes from EventEquipSuccessProbManager.
/// </summary>
public class EventEquipSuccessProbManager_CN : EventEquipSuccessProbManager
{

}
