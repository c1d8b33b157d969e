using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

//DataTable


/// <summary>
/// Manager class that manages <see cref="PotentialUpgradeTable"/>.
/// </summary>
public class PotentialUpgradeTableManager : ScriptableObject
{
	private static PotentialUpgradeTableManager _instance;
	
	[SerializeField] private PotentialUpgradeTable[] _data = new PotentialUpgradeTable[0];


	/// <summary>
	/// 잠재능력 슬롯처리 비용
	/// </summary>
	/// <param name="potentialPhase"></param>
	/// <returns></returns>
	public static int GetSlotUpgradeCost(int potentialPhase)
	{
		// Field 0 is compared with potentialPhase by string form, and the first match wins.
		var table = GetDataWithValue(0, potentialPhase);

		if (table != null)
			return table.manastone;

		// A phase with no row costs 0, which is indistinguishable from a free upgrade.
		return 0;
	}














	public PotentialUpgradeTable[] data
	{
		get
		{
			return _data;
		}
	}

	// 로딩
	public static PotentialUpgradeTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	// Scriptable Object 형태의 .asset 에셋을 불러오는 함수

	private static PotentialUpgradeTableManager LoadInstance()
	{
		if (_instance == null)
		{
			// Loaded once, with no language variant and no reload on language change.
			var path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "potentialupgradetable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<PotentialUpgradeTableManager>(path, "potentialupgradetable_cn", false);
		}

		return _instance;
	}



	// 특정 index 번호의 객체 리턴
	public static PotentialUpgradeTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}


	// 배열에서 value 값을 찾아 객체를 반환함
	public static PotentialUpgradeTable GetDataWithValue(int fieldNo, object value)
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
		_data = UtilFunc.JsonDeserialize<PotentialUpgradeTable[]>(jsonData);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();

		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{

		//Patch 관련
		string filename = "PotentialUpgradeTable_CN";

		// A bare name with no data path, so this resolves wherever ES2's default location is.
		return filename;
	}


}
