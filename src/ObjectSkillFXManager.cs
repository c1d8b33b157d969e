/*
 * Holds the ObjectSkillFX table as a Unity ScriptableObject that is loaded once from an asset
 * bundle, and answers static lookups over its array. Every static method goes through instance,
 * which loads the asset on first use, then scans data from the start. Results therefore follow
 * array order, and the first match wins. The cache methods write or replace that same _data array
 * as JSON through ES2, so calling LoadDataCache on the instance changes what later lookups return.
 */
using UnityEngine;

public class ObjectSkillFXManager : ScriptableObject 
{
	static ObjectSkillFXManager _instance = null;
	
	[SerializeField]
	private ObjectSkillFX[] _data = new ObjectSkillFX[0];
	
	#region Properties
	public ObjectSkillFX[] data { get{ return _data; } }
	#endregion
	
	#region public methods
	public static ObjectSkillFXManager instance
	{
		get 
		{
			return LoadInstance();
		}
	}

	static ObjectSkillFXManager LoadInstance()
	{
		// Only a null _instance triggers the bundle load, so if the load yields null it is simply
		// tried again on the next access.
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "objectskillfx_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<ObjectSkillFXManager>(path, "objectskillfx_cn");
		}

		return _instance;
	}

	public static ObjectSkillFX GetData(int id)
	{
		foreach(var item in instance.data)
		{
			// Matches on objectId; with duplicate values, the earliest row in the array is
			// returned.
			if(item.objectId == id)
			{
				return item;
			}
		}

		return null;
	}
	
	public static ObjectSkillFX GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		
		return null;
	}
	
	public static ObjectSkillFX GetDataWithValue(int fieldNo, object value)
	{
		foreach(var item in instance.data)
		{
			object compareValue = item.GetValueAtIndex(fieldNo);
			// Compares the string forms, so the types need not agree: an int 7 finds a field
			// holding a byte 7, because both give "7".
			if(compareValue.ToString() == value.ToString())
			{
				return item;
			}
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var arr = instance.data;
		for(int i = 0; i < arr.Length; i++)
		{
			var item = arr[i];
			if(item == null) continue;
			object compareValue = item.GetValueAtIndex(fieldNo);
			if(compareValue.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}
	#endregion
	
	
	#region for cache
	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		
		ES2.Save(json, fileName);
	}
	
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if(!ES2.Exists(fileName))
		{
			return;
		}
		
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<ObjectSkillFX[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName()
	{
		string fileName = "ObjectSkillFX_CN";
		return fileName;
	}
	#endregion
}


public class ObjectSkillFXManager_CN : ObjectSkillFXManager
{
}
