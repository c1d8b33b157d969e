/*
 * Lazily loads CreatureChangeData rows from an asset bundle into a static ScriptableObject and
 * offers static lookups by position or by column value. Loading happens only while _instance is
 * null, so a null load result is retried on the next instance access.
 */
using UnityEngine;

public partial class CreatureChangeDataManager : ScriptableObject {
	private static CreatureChangeDataManager _instance = null;

	[SerializeField]
	private CreatureChangeData[] _data = new CreatureChangeData[0];
	public CreatureChangeData[] data {
		get {
			return _data;
		}
	}

	public static CreatureChangeDataManager instance {
		get 
		{ 
			return LoadInstance();
		}
	}

	private static CreatureChangeDataManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creaturechangedata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CreatureChangeDataManager>(bundlePath, "creaturechangedata_cn", false);
		}
		return _instance;
	}

	public static CreatureChangeData GetDataAtIndex(int index)
	{
		// With 4 rows, indexes 0 to 3 return a row and -1 or 4 return null.
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static CreatureChangeData GetDataWithValue(int fieldNo, object value)
	{
		foreach(CreatureChangeData data in instance.data)
		{
			object o = data.GetValueAtIndex(fieldNo);
			
			// Comparison is by ToString text and the first match wins, so duplicates after it are
			// never returned.
			if(o.ToString() == value.ToString())
			{
				return data;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		CreatureChangeData[] datas = instance.data;
		for(int i = 0; i < datas.Length; i++)
		{
			// Null rows are skipped, but the returned index still counts them, so it can be passed
			// straight to GetDataAtIndex; -1 means no match.
			if(datas[i] == null)
			{
				continue;
			}
			
			object o = datas[i].GetValueAtIndex(fieldNo);
			if(o.ToString() == value.ToString())
			{
				return i;
			}
		}
		return -1;
	}
}
