/*
 * Lazily loads the CreatureBuff rows from an asset bundle into a static ScriptableObject and
 * offers static lookups over its data array. LoadInstance loads only while _instance is null, so a
 * load yielding null is retried on the next instance access.
 */
using UnityEngine;

public partial class CreatureBuffManager : ScriptableObject {
	private static CreatureBuffManager _instance = null;

	[SerializeField]
	private CreatureBuff[] _data = new CreatureBuff[0];
	public CreatureBuff[] data {
		get {
			return _data;
		}
	}

	public static CreatureBuffManager instance {
		get 
		{ 
			return LoadInstance();
		}
	}

	private static CreatureBuffManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creaturebuff_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CreatureBuffManager>(bundlePath, "creaturebuff_cn", false);
		}
		return _instance;
	}

	public static CreatureBuff GetDataAtIndex(int index)
	{
		// Out-of-range indexes give null, e.g. with 5 rows both -1 and 5 return null.
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static CreatureBuff GetDataWithValue(int fieldNo, object value)
	{
		foreach(CreatureBuff data in instance.data)
		{
			object o = data.GetValueAtIndex(fieldNo);
			
			// Matches on ToString text and returns the first hit, so an eventNo of 3 matches a
			// search value of 3 or "3".
			if(o.ToString() == value.ToString())
			{
				return data;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		CreatureBuff[] datas = instance.data;
		for(int i = 0; i < datas.Length; i++)
		{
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
