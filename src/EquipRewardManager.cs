/*
 * Holds the equipment reward table as a ScriptableObject that is loaded from an asset bundle, and
 * answers static lookups over its rows. Every static query reads the rows through instance, which
 * tries to load the asset whenever the cached reference is null and otherwise reuses it.
 * GetEquipPossible lists the distinct equip codes for one weight number. The row array can be
 * written to a local ES2 cache as JSON and read back under a fixed file name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipRewardManager : ScriptableObject {
	private static EquipRewardManager _instance;
	
	[SerializeField]
	private EquipReward[] _data = new EquipReward[0];

	/// <summary>
	/// Scans rows in table order and keeps the first occurrence of each code. For example, rows
	/// with weightNo 3 and equip codes 10, 12, 10 give [10, 12] for weight 3. No match gives an
	/// empty list, not null.
	/// </summary>
	public static List<int> GetEquipPossible(int weight)
	{
		List<int> returnList = new List<int>();
		
		for(int i = 0; i < instance.data.Length; ++i) 
		{
			EquipReward element = instance.data[i];
			if(element.weightNo != weight)
			{
				continue;
			}
			
			// Contains is a linear search, so the cost grows with the number of distinct codes for
			// this weight.
			if(returnList.Contains(element.equipCode))
			{
				continue;
			}
			
			returnList.Add(element.equipCode);
		}
		
		return returnList;
	}

	public EquipReward[] data
	{
		get
		{
			return _data;
		}
	}
	
	public static EquipRewardManager instance 
	{
		get 
		{
			return LoadInstance();
		}
	}
	
	static EquipRewardManager LoadInstance()
	{
		// A failed load leaves _instance null, so the next access tries to load again.
		if(_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "equipreward_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipRewardManager>(assetBundlePath, "equipreward_cn");
		}
		
		return _instance;
	}
	
	public static EquipReward GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length) 
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static EquipReward GetDataWithValue(int fieldNo, object value) 
	{
		foreach(EquipReward element in instance.data) 
		{	
			object objectValue = element.GetValueAtIndex(fieldNo);
			// Compares the text forms of the values, so a stored 5 matches both the int 5 and the
			// string "5".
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
		foreach(EquipReward element in instance.data) 
		{	
			if(element != null)
			{
				object objectValue = element.GetValueAtIndex(fieldNo);
				if(objectValue.ToString() == value.ToString()) 
				{
					return index;
				}
			}
			// The counter also advances for null rows, so the returned value is the array
			// position.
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
		// If there is no cache file, the current rows stay as they are.
		if(ES2.Exists(fileName) == false)
		{
			return;
		}
		
		string a = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<EquipReward[]>(a);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	string GetCacheFileName()
	{
		// This is a bare key with no directory prefix.
		string prefix = "EquipReward_CN";
		
		return prefix;
	}
}
