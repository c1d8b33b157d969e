using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

//DataTable


/// <summary>
/// Manager class that manages <see cref="SkillFxData"/>.
/// </summary>
public class SkillFxDataManager : ScriptableObject
{
	private static SkillFxDataManager _instance;
	
	[SerializeField] private SkillFxData[] _data = new SkillFxData[0];

    /// <summary>
    /// 크리처 ID를 이용해 <see cref="SkillFxData"/> 데이터를 얻어옵니다.
    /// </summary>
    /// <param name="creatureID">ID</param>
    /// <returns></returns>
    public static SkillFxData[] GetDataWithcreatureID(int creatureID)
    {
        // At most 5 effects are returned per creature; further matches are ignored.
        int i = 0;
        // The array always has length 5; unused slots stay null, so callers must null-check each
        // entry.
        SkillFxData[] Datas = new SkillFxData[5];
        foreach (var data in instance.data)
        {
            //키값이 ID 인경우
            if (data.creatureId == creatureID)
            {		  
                Datas[i++] = data;
                if (i >= 5)
                {
                    break;
                }
            }
        }

        // Entries appear in table order. A creature with no effects yields five nulls, not an
        // empty array.
        return Datas;
    }
    /// <summary>
    /// 몬스터 Prefab 이름을 이용해 <see cref="SkillFxData"/> 데이터를 얻어옵니다.
    /// </summary>
    /// <param name="prefabName">Monster prefeb name</param>
    /// <returns></returns>
    public static SkillFxData[] GetDataWithCreaturePrefabName(string prefabName)
    {


        int i = 0;

        SkillFxData[] Datas = new SkillFxData[5];


        foreach (var data in instance.data)
        {
            // Names are compared case-insensitively. A null creaturePrefeb or prefabName throws
            // here.
            if (data.creaturePrefeb.ToLower() != prefabName.ToLower())
                continue;	

            Datas[i] = data;

            i++;

            if (i == 5)
                break;
        }

        return Datas;
    }






    public SkillFxData[] data
	{
		get
		{
			return _data;
		}
	}

	// 로딩
	public static SkillFxDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	// Scriptable Object 형태의 .asset 에셋을 불러오는 함수

	private static SkillFxDataManager LoadInstance()
	{
		if (_instance == null)
		{
			var path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "skillfxdata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<SkillFxDataManager>(path, "skillfxdata_cn", false);
		}

		return _instance;
	}




	// 매니저 찾아서 id 에 해당하는 개체 찾기
	public static SkillFxData GetData(int id)
	{
		foreach (var i in instance.data)
		{						
		  // Returns only the first effect for the creature; GetDataWithcreatureID returns up to 5.
		  if (i.creatureId == id)  // id 값에 해당하는 필드 찾기
          {
          	return i;
          }
		}         
		
		return null;
	}






	// 특정 index 번호의 객체 리턴
	public static SkillFxData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}


	// 배열에서 value 값을 찾아 객체를 반환함
	public static SkillFxData GetDataWithValue(int fieldNo, object value)
	{
		foreach (var i in instance.data)
		{
			var data = i.GetValueAtIndex(fieldNo);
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
			if (Datas[i] == null)
				continue;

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
		_data = UtilFunc.JsonDeserialize<SkillFxData[]>(jsonData);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();

		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{

		//Patch 관련
		string filename = "SkillFxData_CN";

		// A bare name with no data path, like the other non-shop caches.
		return filename;
	}


}
