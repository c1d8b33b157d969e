/*
 * Defines FriendFilter, a row of two byte values, and FriendFilterManager, which loads its rows
 * from the friendfilter_cn asset bundle the first time instance is read and keeps them in a static
 * field. Rows can be fetched by array index or by matching a column's string form; there is no
 * lookup by id. The row array can also be saved as JSON through ES2 and read back.
 */
using System;
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class FriendFilter
{
	public const byte iFilterDate1 = 0;							//滤镜1时间
	public const byte iFilterDate2 = 1;							//滤镜2时间
	[SerializeField]
	private byte _filterDate1;
	[SerializeField]
	private byte _filterDate2;

	public byte filterDate1 { get { return _filterDate1; } set { _filterDate1 = value; } }
	public byte filterDate2 { get { return _filterDate2; } set { _filterDate2 = value; } }

	/// <summary>
	/// A null reader or an empty record leaves both fields unchanged; values must fit in a byte,
	/// from 0 to 255.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;
		
		filterDate1 = reader.GetField<byte>(iFilterDate1);
		filterDate2 = reader.GetField<byte>(iFilterDate2);
	}
	
	/// <summary>
	/// Index 0 gives filterDate1, 1 gives filterDate2, and any other index gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return filterDate1;
			case 1: return filterDate2;
		}
		return null;
	}

	public void CopyTo(FriendFilter other)
	{
		other.filterDate1 = this.filterDate1;
		other.filterDate2 = this.filterDate2;
	}
}

public class FriendFilterManager : ScriptableObject {

	private static FriendFilterManager _instance;
	
	[SerializeField]
	private FriendFilter[] _data = new FriendFilter[0];
	
	public FriendFilter[] data { get { return _data; } }
	
	public static FriendFilterManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static FriendFilterManager LoadInstance()
	{
		if(_instance == null)
		{
			string bundle_path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "friendfilter_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<FriendFilterManager>(bundle_path, "friendfilter_cn", false);
		}
		return _instance;
	}
	
	public static FriendFilter GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		
		return null;
	}
	
	/// <summary>
	/// For example, fieldNo 1 and value 7 return the first row whose filterDate2 is 7.
	/// </summary>
	public static FriendFilter GetDataWithValue(int fieldNo, object value)
	{
		foreach(FriendFilter item in instance.data)
		{
			object v = item.GetValueAtIndex(fieldNo);
			if(v.ToString() == value.ToString())
				return item;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		FriendFilter[] datas = instance.data;
		for(int i = 0; i < datas.Length; i++)
		{
			if(datas[i] == null) continue;
			object v = datas[i].GetValueAtIndex(fieldNo);
			if(v.ToString() == value.ToString())
				return i;
		}
		
		return -1;
	}
	
	public void SaveDataCache()
	{
		string save_string = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(save_string, filename);
	}
	
	/// <summary>
	/// Cached rows replace the loaded ones only when the cache key exists.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename)) return;
		string load_string = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<FriendFilter[]>(load_string);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "FriendFilter_CN";
		return filename;
	}
}
