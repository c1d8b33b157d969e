/*
 * Holds the random reward table as an asset-bundle ScriptableObject. Each row links a weight table
 * number and a category to a reward id. The two static query methods filter rows by category (2
 * for GetPossibleItem, 1 for GetMonsterPossible) and by weight table, and they return the distinct
 * reward ids in first-seen order. Other lookups scan the rows linearly, and the rows can be cached
 * to ES2 as JSON under a fixed key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomRewardTableManager : ScriptableObject {
	private static RandomRewardTableManager _instance;
	
	[SerializeField]
	private RandomRewardTable[] _data = new RandomRewardTable[0];
	
	#region 데이터 컨트롤
	/// <summary>
	/// Both this method and GetMonsterPossible run the same scan and differ only in the category
	/// value they accept. For example, rows (category 2, weight 4, reward 100), (category 1, weight
	/// 4, reward 200) and (category 2, weight 4, reward 100) give [100] here and [200] from
	/// GetMonsterPossible.
	/// </summary>
	public static List<int> GetPossibleItem(int weight)
	{
		List<int> returnList = new List<int>();
		for(int i = 0; i < instance.data.Length; ++i) 
		{
			RandomRewardTable element = instance.data[i];
			if(element.category != 2)
			{
				continue;
			}
			
			if(element.weightTable != weight)
			{
				continue;
			}
			
			// Repeated reward ids within one weight table are added once.
			if(returnList.Contains(element.rewardId) == false)
			{
				returnList.Add(element.rewardId);
			}
		}
		
		return returnList;
	}
	
	public static List<int> GetMonsterPossible(int weight)
	{
		List<int> returnList = new List<int>();
		for(int i = 0; i < instance.data.Length; ++i) 
		{
			RandomRewardTable element = instance.data[i];
			if(element.category != 1)
			{
				continue;
			}
			
			if(element.weightTable != weight)
			{
				continue;
			}
			
			if(returnList.Contains(element.rewardId) == false)
			{
				returnList.Add(element.rewardId);
			}
		}
		
		return returnList;
	}
	#endregion
	
	public RandomRewardTable[] data
	{
		get
		{
			return _data;
		}
	}

	public static RandomRewardTableManager instance 
	{
		get 
		{
			return LoadInstance();
		}
	}
	
	static RandomRewardTableManager LoadInstance()
	{
		if(_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "randomrewardtable_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<RandomRewardTableManager>(assetBundlePath, "randomrewardtable_cn");
		}
		
		return _instance;
	}
	
	/// <summary>
	/// Matches on rewardId alone, so when the same reward appears in several weight tables or
	/// categories, the first row in table order is returned.
	/// </summary>
	public static RandomRewardTable GetData(int id) 
	{
		foreach(RandomRewardTable element in instance.data) 
		{
			if(element.rewardId == id) 
			{
				return element;
			}
		}
		return null;
	}
		
	public static RandomRewardTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length) 
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static RandomRewardTable GetDataWithValue(int fieldNo, object value) 
	{
		foreach(RandomRewardTable element in instance.data) 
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
		// Null rows are skipped but still counted, so the result is an array position.
		foreach(RandomRewardTable element in instance.data) 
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
		// A missing cache file leaves the loaded rows untouched.
		if(ES2.Exists(fileName) == false)
		{
			return;
		}
		
		string a = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<RandomRewardTable[]>(a);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	string GetCacheFileName()
	{
		// A bare key with no directory prefix.
		string prefix = "RandomRewardTable_CN";
		
		return prefix;
	}
}
