/*
 * Holds a table of time-string definitions, read with Resources.Load from a fixed path rather than
 * from an asset bundle. HasData checks whether a row pairs a given string id with a given define
 * value. The other lookups scan rows linearly by id, index or field value, and the rows can be
 * cached to ES2 as JSON under a fixed key.
 */
using UnityEngine;

public class TimeStringListDefineManager : ScriptableObject {
	private static TimeStringListDefineManager _instance;
	
	[SerializeField]
	private TimeStringListDefine[] _data = new TimeStringListDefine[0];
	
	/// <summary>
	/// Both stringId and define must match on the same row. A matching id with a different define
	/// gives false.
	/// </summary>
	public static bool HasData(int id, byte define)
	{
		foreach(TimeStringListDefine element in instance.data)
		{
			if(element.stringId == id && element.define == define)
			{
				return true;
			}
		}
		return false;
	}
	
	public TimeStringListDefine[] data
	{
		get
		{
			return _data;
		}
	}
	public static TimeStringListDefineManager instance 
	{
		get 
		{
			return LoadInstance();
		}
	}
	
	static TimeStringListDefineManager LoadInstance()
	{
		if(_instance == null)
		{
			// This is a path under a Resources folder, given without a file extension.
			string assetBundlePath = "DefineResources/DataTable_CN/TimeStringListDefine_CN";
			// The as cast gives null if the loaded asset is not this type. A null result means the
			// next access tries to load again.
			_instance = Resources.Load(assetBundlePath, typeof(TimeStringListDefineManager)) as TimeStringListDefineManager;
		}
		
		return _instance;
	}
	
	/// <summary>
	/// Matches on stringId alone and ignores define, so the first row with that id is returned.
	/// </summary>
	public static TimeStringListDefine GetData(int id) 
	{
		foreach(TimeStringListDefine element in instance.data) 
		{
			if(element.stringId == id) 
			{
				return element;
			}
		}
		return null;
	}
		
	public static TimeStringListDefine GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length) 
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static TimeStringListDefine GetDataWithValue(int fieldNo, object value) 
	{
		foreach(TimeStringListDefine element in instance.data) 
		{	
			object objectValue = element.GetValueAtIndex(fieldNo);
			if(objectValue.ToString() == value.ToString()) 
			{
				return element;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value) 
	{
		int index = 0;
		// Null rows are counted but not compared, so the result is the array position.
		foreach(TimeStringListDefine element in instance.data) 
		{	
			if(element != null)
			{
				object objectValue = element.GetValueAtIndex(fieldNo);
				if(objectValue.ToString() == value.ToString()) 
				{
					return index;
				}
			}
			++index;
		}
		return -1;
	}

	public void SaveDataCache()
	{
		string a = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(a, fileName);
	}
	
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// A missing cache file leaves the current rows unchanged.
		if(ES2.Exists(fileName) == false)
		{
			return;
		}
		
		string a = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<TimeStringListDefine[]>(a);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	string GetCacheFileName()
	{
		// A bare key with no directory prefix.
		string prefix = "TimeStringListDefine_CN";
		
		return prefix;
	}
}
