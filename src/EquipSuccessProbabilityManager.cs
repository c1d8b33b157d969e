/*
 * Loads the equipment enhancement table once from the "equipsuccessprobability_cn" asset bundle
 * and keeps it in a static singleton that every static lookup reads through instance.
 * GetEquipUpradeTable scans that table for the row matching an enchant level and picks one of six
 * gold cost columns by grade. The other lookups find rows by array index or by comparing a
 * numbered field as text. The cache methods write _data to ES2 as one JSON string under a fixed
 * name, and LoadDataCache can later replace _data from that string.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

//DataTable


/// <summary>
/// Manager class that manages <see cref="EquipSuccessProbability"/>.
/// </summary>
public class EquipSuccessProbabilityManager : ScriptableObject
{
	private static EquipSuccessProbabilityManager _instance;
	
	[SerializeField] private EquipSuccessProbability[] _data = new EquipSuccessProbability[0];
	
    /// <summary>
    /// 강화 레벨에 따른 강화단계별 소모비용을 구함
    /// </summary>
    /// <param name="enchantCount">강화 레벨</param>
    /// <param name="equipGrade">강화단계</param>
    /// <param name="cost">강화 소모 비용</param>
    /// <returns></returns>
    public EquipSuccessProbability GetEquipUpradeTable(int enchantCount, int equipGrade, out int cost)
    {
        // Reads instance.data, which is the singleton's table, not necessarily this object's own
        // _data.
        foreach (var data in instance.data)
        {
            if (enchantCount == data.baseEquipEnchant)
            {
                // Grades 1 to 6 map to goldCost to goldCost6. For example, enchantCount 3 with
                // grade 2 returns the first row whose baseEquipEnchant is 3, with cost set to its
                // goldCost2. Any other grade falls to default, and the scan moves on to later
                // rows.
                switch (equipGrade)
                {
                    case 1:
                        cost = data.goldCost;
                        return data;
                    case 2:
                        cost = data.goldCost2;
                        return data;
                    case 3:
                        cost = data.goldCost3;
                        return data;
                    case 4:
                        cost = data.goldCost4;
                        return data;
                    case 5:
                        cost = data.goldCost5;
                        return data;
                    case 6:
                        cost = data.goldCost6;
                        return data;
                    default:
                        break;
                }
            }
        }
        // No row matched, or the grade was outside 1 to 6, so the caller gets 0 and null.
        cost = 0;
        return null;
    }


	



	
	public EquipSuccessProbability[] data
	{
		get
		{
			return _data;
		}
	}

	// 로딩
	public static EquipSuccessProbabilityManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	// Scriptable Object 형태의 .asset 에셋을 불러오는 함수

	private static EquipSuccessProbabilityManager LoadInstance()
	{
		// Loads on first access. Unity's == also treats a destroyed asset as null, so a destroyed
		// asset causes a reload.
		if (_instance == null)
		{
			var path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "equipsuccessprobability_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipSuccessProbabilityManager>(path, "equipsuccessprobability_cn", false);
		}

		return _instance;
	}




	// 특정 index 번호의 객체 리턴
	public static EquipSuccessProbability GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}


	// 배열에서 value 값을 찾아 객체를 반환함
	public static EquipSuccessProbability GetDataWithValue(int fieldNo, object value)
	{
		foreach (var i in instance.data)
		{
			var data = i.GetValueAtIndex(fieldNo);
			// Both sides are compared as strings, so the int 5 matches the string "5". The first
			// matching row wins.
			if (data.ToString() == value.ToString())
			{
				return i;
			}
		}

		return null;

	}

	// 배열에서 value 값을 찾아 객체가 몇번째 element 인지 반환함 (중복 값 있으면 처음 찾은 index 리턴)
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var Datas = instance.data;
		for (int i = 0; i < Datas.Length; ++i)
		{
			// Null rows are skipped. If nothing matches, the method returns -1.
			if(Datas[i] == null)
			{
				continue;
			}

			var data = Datas[i].GetValueAtIndex(fieldNo);
			if (data.ToString() == value.ToString())
			{
				return i;
			}
		}

		return -1;
	}


		// cache 저장
	public void SaveDataCache()
	{
		string jsonData = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();

		ES2.Save(jsonData, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if (!ES2.Exists(filename))
			return;

		string jsonData = ES2.Load<string>(filename);
		// Runs only when the cache file exists. Otherwise the data loaded from the asset stays as
		// it is.
		_data = UtilFunc.JsonDeserialize<EquipSuccessProbability[]>(jsonData);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();

		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{

		//Patch 관련
		string filename = "EquipSuccessProbability_CN";

		return filename;
	}


}
