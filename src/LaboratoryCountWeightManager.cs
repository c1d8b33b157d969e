/*
 * Serves LaboratoryCountWeight rows through a lazily loaded ScriptableObject singleton. The first
 * read of instance loads the laboratorycountweight_cn asset and caches it in _instance. Every
 * static lookup reads instance.data, so any lookup can trigger that load, and each lookup scans
 * the array in order and returns the first match. SaveDataCache and LoadDataCache move _data to
 * and from an ES2 entry as JSON, and a load replaces the array that all lookups read.
 */
using CsvHelper;
using UnityEngine;

public class LaboratoryCountWeightManager : ScriptableObject
{
	private static LaboratoryCountWeightManager _instance;

	[UnityEngine.SerializeField]
	private LaboratoryCountWeight[] _data = new LaboratoryCountWeight[0] ;
	public LaboratoryCountWeight[] data { get { return this._data; } }

	public static LaboratoryCountWeightManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static LaboratoryCountWeightManager LoadInstance()
	{
		// While the load yields null, every access tries again.
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "laboratorycountweight_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryCountWeightManager>(path, "laboratorycountweight_cn", false);
		}

		return _instance;
	}

	public static LaboratoryCountWeight GetData(int id )
	{
		foreach (LaboratoryCountWeight data in instance.data)
		{
			// id is compared with a byte, so an id below 0 or above 255 never matches.
			if (data.weightIdx == id) return data;
		}

		return null;
	}

	public static LaboratoryCountWeight GetDataAtIndex(int index)
	{
		if (index < 0 || index >= instance.data.Length) return null;

		return instance.data[index];
	}

	public static LaboratoryCountWeight GetDataWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryCountWeight data in instance.data)
		{
			// Compares ToString text, so an int 3 finds byte 3. A fieldNo outside 0 to 2 makes
			// GetValueAtIndex return null, and the ToString call then throws.
			if (data.GetValueAtIndex(fieldNo).ToString() == value.ToString()) return data;
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; ++i)
		{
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

		// With no saved entry, the current array is kept.
		if (!ES2.Exists(filename)) return;

		string dataString = ES2.Load<string>(filename);

		_data = UtilFunc.JsonDeserialize<LaboratoryCountWeight[]>(dataString);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{
		string filename = "LaboratoryCountWeight_CN";
		return filename;
	}
}
