/*
 * Defines FirstRewardData, a five-column row keyed by dgId that gives a resource type, id, count
 * and effect flag. FirstRewardDataManager loads these rows from the firstrewarddata_cn asset
 * bundle on first use. ReadData fills rows from CSV records, and GetValueAtIndex exposes the same
 * columns by index so the manager can search any column. Lookups go through the static instance,
 * which is loaded once and cached, and the row array can also be cached as JSON through ES2.
 */
using System;
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class FirstRewardData
{
	public const byte iDgId = 0;								//Id
	public const byte iResourceType = 1;						//初次奖励类型
	public const byte iId = 2;									//id
	public const byte iResourceCount = 3;						//数量
	public const byte iSpecialeffect = 4;						//是否是特效奖励
	[SerializeField]
	private int _dgId = 0;
	[SerializeField]
	private byte _resourceType = 0;
	[SerializeField]
	private int _id = 0;
	[SerializeField]
	private int _resourceCount = 0;
	[SerializeField]
	private byte _specialeffect = 0;

	public int dgId { get { return _dgId; } set { _dgId = value; } }
	public byte resourceType { get { return _resourceType; } set { _resourceType = value; } }
	public int id { get { return _id; } set { _id = value; } }
	public int resourceCount { get { return _resourceCount; } set { _resourceCount = value; } }
	public byte specialeffect { get { return _specialeffect; } set { _specialeffect = value; } }

	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;
		
		// The dgId and id columns pass their raw text through DataFunc.ConvertHexU32; the other
		// columns use typed reads, and the byte columns must hold 0 to 255.
		dgId = DataFunc.ConvertHexU32(reader.GetField(iDgId));
		resourceType = reader.GetField<byte>(iResourceType);
		id = DataFunc.ConvertHexU32(reader.GetField(iId));
		resourceCount = reader.GetField<int>(iResourceCount);
		specialeffect = reader.GetField<byte>(iSpecialeffect);
	}
	
	/// <summary>
	/// Indices match the iXxx constants; for example, 3 gives resourceCount. Indices outside 0 to 4
	/// return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return dgId;
			case 1: return resourceType;
			case 2: return id;
			case 3: return resourceCount;
			case 4: return specialeffect;
		}
		return null;
	}

	public void CopyTo(FirstRewardData other)
	{
		other.dgId = this.dgId;
		other.resourceType = this.resourceType;
		other.id = this.id;
		other.resourceCount = this.resourceCount;
		other.specialeffect = this.specialeffect;
	}
}

public class FirstRewardDataManager : ScriptableObject {

	private static FirstRewardDataManager _instance;
	
	[SerializeField]
	private FirstRewardData[] _data = new FirstRewardData[0];
	
	public FirstRewardData[] data { get { return _data; } }
	
	public static FirstRewardDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static FirstRewardDataManager LoadInstance()
	{
		if(_instance == null)
		{
			// A null load leaves _instance null, so the next access retries the bundle.
			string bundle_path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "firstrewarddata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<FirstRewardDataManager>(bundle_path, "firstrewarddata_cn", false);
		}
		return _instance;
	}
	
	/// <summary>
	/// Matches on dgId, not on the id field; returns the first match or null.
	/// </summary>
	public static FirstRewardData GetData(int id)
	{
		foreach(FirstRewardData item in instance.data)
		{
			if(item.dgId == id)
				return item;
		}
		
		return null;
	}
	
	public static FirstRewardData GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		
		return null;
	}
	
	/// <summary>
	/// The string comparison lets a byte resourceType of 1 match a value of 1 or "1" when fieldNo
	/// is iResourceType.
	/// </summary>
	public static FirstRewardData GetDataWithValue(int fieldNo, object value)
	{
		foreach(FirstRewardData item in instance.data)
		{
			object v = item.GetValueAtIndex(fieldNo);
			if(v.ToString() == value.ToString())
				return item;
		}
		
		return null;
	}
	
	/// <summary>
	/// Skips null rows and returns the first matching position, or -1 if no row matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		FirstRewardData[] datas = instance.data;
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
	/// Keeps the current rows when no cache exists under the fixed key.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename)) return;
		string load_string = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<FirstRewardData[]>(load_string);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "FirstRewardData_CN";
		return filename;
	}
}
