/*
 * Lazily loads the post slave reward table from a fixed asset bundle and builds reward lists from
 * it. GetRewardList takes the rows for one reward ID, and GetBingoRewardList takes the rows whose
 * ID lies in an inclusive range. Both drop type-15 rows that repeat an ID, itemValue01 and
 * itemValue02 already in the list, while GetMonsterRewardCount counts those repeats across the
 * full table. A fixed-name ES2 cache can store the array and restore it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PostSlaveRewardManager : ScriptableObject {

	private static PostSlaveRewardManager _instance;

	[SerializeField]
	private PostSlaveReward[] _data = new PostSlaveReward[0];
	public PostSlaveReward[] data{ get { return _data; } }

	public static PostSlaveRewardManager instance{ get{ return LoadInstance(); } }

	public List< PostSlaveReward> GetRewardList(int rewardID)
	{
		var list = new List<PostSlaveReward> ();
		for (var i = 0; i < data.Length; i++)
		{
			var target = data [i];
			if (target.id != rewardID) {
				continue;
			}

			// Example: three type-15 rows with id 7, itemValue01 100 and itemValue02 5 give one
			// list entry here, while GetMonsterRewardCount(7, 100, 5) returns 3.
			if (target.type == 15) {
				if (IsHaveSameMonsterReward (list, target.id, target.itemValue01, target.itemValue02)) {
					continue;
				}
			}

			list.Add (target);
		}

		return list;
	}

	public List< PostSlaveReward> GetBingoRewardList(int min,int max)
	{
		var list = new List<PostSlaveReward> ();
		for (var i = 0; i < data.Length; i++)
		{
			var target = data [i];

			// Both bounds are inclusive; the duplicate check also compares id, so identical
			// type-15 rows under different IDs within the range are all kept.
			if ((target.id < min) || (target.id > max)) {
				continue;
			}

			if (target.type == 15) {
				if (IsHaveSameMonsterReward (list, target.id, target.itemValue01, target.itemValue02)) {
					continue;
				}
			}
			list.Add (target);
		}

		return list;
	}

	/// <summary>
	/// Scans the list built so far in order and returns true at the first row matching all three
	/// values.
	/// </summary>
	private bool IsHaveSameMonsterReward(List< PostSlaveReward> rewardList,
		int rewardID,int tableID,int level)
	{
		for (var i = 0; i < rewardList.Count; i++)
		{
			if (rewardList [i].id != rewardID) {
				continue;
			}
			if (rewardList [i].itemValue01 != tableID) {
				continue;
			}
			if (rewardList [i].itemValue02 != level) {
				continue;
			}

			return true;
		}
			
		return false;
	}

	/// <summary>
	/// Unlike the list builders, this counts every matching row regardless of type.
	/// </summary>
	public int GetMonsterRewardCount(int rewardID ,int tableID ,int level)
	{
		int count = 0;
		for (var i = 0; i < data.Length; i++)
		{
			var target = data [i];
			if (target.id != rewardID) {
				continue;
			}
			if (target.itemValue01 != tableID) {
				continue;
			}
			if (target.itemValue02 != level) {
				continue;
			}
			count++;
		}

		return count;
	}


	private static PostSlaveRewardManager LoadInstance()
	{
		// A failed load leaves _instance null, so each later access retries the bundle load.
		if(_instance == null) {
			// 1. 에셋번들 정보
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "postslavereward_cn", false);

			// 2. 리소스 로딩
			_instance = ResourceManager.LoadResourceFromAssetBundle<PostSlaveRewardManager>(bundlePath, "postslavereward_cn", false);
		}		
		return _instance;
	}

	public static PostSlaveReward GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static PostSlaveReward GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data) {
			var currentValue = data.GetValueAtIndex(fieldNo);
			if (currentValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++) {
			var target = instance.data[i];
			if (target == null) {
				continue;
			}

			var currentValue = target.GetValueAtIndex(fieldNo);
			if (currentValue.ToString() == value.ToString()) {
				return i;
			}
		}

		return -1;
	}

	#region DataCache
	
	public void SaveDataCache()
	{
		// 1. Serialize Data
		var jsonString = UtilFunc.JsonSerialize(_data);

		// 2. Save
		var fileName = GetCacheFileName();
		ES2.Save(jsonString, fileName);	
	}

	public void LoadDataCache()
	{
		// 1. Has Cache File
		var fileName = GetCacheFileName();
		// A missing cache file leaves _data as it was loaded.
		if (ES2.Exists(fileName) == false) {
			return;
		}

		// 2. Deserialize Data
		string jsonString = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<PostSlaveReward[]>(jsonString);		

	}

	public bool IsHaveDataCache()
	{
		var fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		var cacheName = "PostSlaveReward_CN";
		return cacheName;
	}
	#endregion
}
