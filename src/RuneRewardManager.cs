/*
 * Holds the rune reward table as an asset-bundle ScriptableObject. Each row gives a weight number,
 * a rune slot and a probability for each grade. GetRunePossible turns the rows for one weight into
 * the concrete rune ids that could drop, by looking up every allowed slot, attribute and grade in
 * RuneTableManager. Other lookups scan the rows linearly, and the rows can be cached to ES2 as
 * JSON under a fixed key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RuneRewardManager : ScriptableObject {
	private static RuneRewardManager _instance;
	
	[SerializeField]
	private RuneReward[] _data = new RuneReward[0];

	/// <summary>
	/// For each row with this weight, every grade with a positive probability is combined with
	/// attributes 0 to 2 and the allowed slots, and the rune ids found are collected without
	/// duplicates. For example, a row with runeSlot 2 and one positive grade makes 3 lookups, while
	/// runeSlot 0 makes 9.
	/// </summary>
	public static List<int> GetRunePossible(int weight)
	{
		List<int> returnList = new List<int>();
		for(int i = 0; i < instance.data.Length; ++i) 
		{
			RuneReward element = instance.data[i];
			if(element.weightNo != weight)
			{
				continue;
			}
			
			// Grades 0 to 6 are checked. A grade with zero probability adds no runes.
			for(byte grade = 0; grade < 7; ++grade)
			{
				if(element.GetGradeProb(grade) <= 0)
				{
					continue;
				}
				
				for(byte attribute = 0; attribute < 3; ++attribute)
				{
					for(byte runeSlot = 1; runeSlot < 4; ++runeSlot)
					{
						// A runeSlot of 0 allows all three slots 1 to 3. Any other value allows
						// only that slot, and a value above 3 allows none.
						if(element.runeSlot == 0 || element.runeSlot == runeSlot)
						{
							RuneTable runeTable = RuneTableManager.GetDataAtKind(runeSlot, attribute, grade);
							// Combinations that have no rune in RuneTableManager are skipped.
							if(runeTable == null)
							{
								continue;
							}
							
							// The same rune can be reached from several rows of the same weight,
							// and it is listed once.
							if(returnList.Contains(runeTable.runeId))
							{
								continue;
							}
							returnList.Add(runeTable.runeId);
						}
					}
				}
			}
		}
		return returnList;
	}
	
	public RuneReward[] data
	{
		get
		{
			return _data;
		}
	}

	public static RuneRewardManager instance 
	{
		get 
		{
			return LoadInstance();
		}
	}
	
	static RuneRewardManager LoadInstance()
	{
		if(_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "runereward_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<RuneRewardManager>(assetBundlePath, "runereward_cn");
		}
		
		return _instance;
	}
	
	public static RuneReward GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length) 
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static RuneReward GetDataWithValue(int fieldNo, object value) 
	{
		foreach(RuneReward element in instance.data) 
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
		// The index also advances for null rows, so it matches the array position.
		foreach(RuneReward element in instance.data) 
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
		if(ES2.Exists(fileName) == false)
		{
			return;
		}
		
		string a = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<RuneReward[]>(a);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	string GetCacheFileName()
	{
		// A bare key with no directory prefix.
		string prefix = "RuneReward_CN";
		
		return prefix;
	}
}
