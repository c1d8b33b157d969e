/*
 * Serves LaboratoryType rows from a ScriptableObject singleton loaded lazily from the
 * laboratorytype_cn asset and kept in _instance. Every static lookup reads instance.data, so the
 * first lookup performs the load. Each lookup scans the array in order and returns the first
 * match. SaveDataCache and LoadDataCache move _data to and from an ES2 entry as JSON under a fixed
 * key, and a load replaces the array that lookups use.
 */
using CsvHelper;
using UnityEngine;

public class LaboratoryTypeManager : ScriptableObject
{
	private static LaboratoryTypeManager _instance;

	[UnityEngine.SerializeField]
	private LaboratoryType[] _data = new LaboratoryType[0] ;
	public LaboratoryType[] data { get { return this._data; } }

	public static LaboratoryTypeManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static LaboratoryTypeManager LoadInstance()
	{
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "laboratorytype_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryTypeManager>(path, "laboratorytype_cn", false);
		}

		return _instance;
	}

	public static LaboratoryType GetData(int id )
	{
		foreach (LaboratoryType data in instance.data)
		{
			// Matches workIdx (column 3) rather than the first column, toolType. The first
			// matching row wins, so a later row with the same workIdx is never returned here.
			if (data.workIdx == id) return data;
		}

		return null;
	}

	public static LaboratoryType GetDataAtIndex(int index)
	{
		if (index < 0 || index >= instance.data.Length) return null;

		return instance.data[index];
	}

	public static LaboratoryType GetDataWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryType data in instance.data)
		{
			// Compares ToString text, so value must not be null and fieldNo must be 0 to 5.
			if (data.GetValueAtIndex(fieldNo).ToString() == value.ToString()) return data;
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; ++i)
		{
			// Null entries are skipped, and -1 means no row's text form matched.
			if (instance.data[i] == null) continue;
			if (instance.data[i].GetValueAtIndex(fieldNo).ToString() == value.ToString()) return i;
		}

		return -1;
	}

	/*텍스트 촤향 데이터 변환*/
	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();

		ES2.Save(dataString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		if (!ES2.Exists(filename)) return;

		string dataString = ES2.Load<string>(filename);

		_data = UtilFunc.JsonDeserialize<LaboratoryType[]>(dataString);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{
		string filename = "LaboratoryType_CN";
		return filename;
	}
}
