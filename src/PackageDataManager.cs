/*
 * Holds PackageData rows in a singleton loaded from the "packagedata_cn" asset bundle.
 * SetPackageData can rebuild those rows from a server list of ShopPackageInfo: it converts hex
 * code strings to ints and spreads up to twenty shop codes over shopId1 to shopId20. The static
 * lookups find a package by packageId, by index, or by a field compared as text. The table can be
 * saved to an ES2 file under Global.defaultDataPath. It can be reloaded either with the general
 * JSON deserializer or with LoadDataCacheFast, which reads the same file token by token and
 * assigns only the property names it knows.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

//DataTable


public class PackageDataManager : ScriptableObject
{

	private static PackageDataManager _instance;
	
	[SerializeField] private PackageData[] _data = new PackageData[0];
	
	// 서버에서 받아온 packlistdata 변수를 PackageData[]에 맞게 셋팅함
	public void SetPackageData(List<ShopPackageInfo> packlistdata)
	{
		// A null list leaves the current table untouched. An empty list produces an empty table.
		if (packlistdata == null)
			return;
        
		// packlistdata 개수만큼 새로운 배열을 만듦
		_data = new PackageData[packlistdata.Count];
		
		
		for (int i = 0; i < _data.Length; i++)
		{
			var CInfo = packlistdata[i];
			
			// 새로운 PackageData 배열인 _data 데이터 셋팅
			_data[i] = new PackageData();
			
			// package_code arrives as a hex string and is turned into an int by
			// DataFunc.ConvertHexU32.
			_data[i].packageId = DataFunc.ConvertHexU32(CInfo.package_code);
			_data[i].mainNum = CInfo.main_num;
			_data[i].subNum = CInfo.sub_num;
			
			
			_data[i].packageImage = CInfo.package_img;
			_data[i].image2 = CInfo.package_img_2nd;


            // There are exactly twenty slots, one for each shopId field. Missing codes are filled
            // with the string "-1". For example, a shop_code of three entries fills slots 0 to 2,
            // and slots 3 to 19 get "-1". A null shop_code gives "-1" in every slot. Codes past
            // the twentieth are ignored.
            string[] shopdata = new string[20];

            if(CInfo.shop_code == null)
            {
                for (int j = 0; j < shopdata.Length; j++)
                {
                    shopdata[j] = ((int)-1).ToString();
                }
            } else
            {
                for (int j = 0; j < shopdata.Length; j++)
                {
                    if (j < CInfo.shop_code.Length)
                    {
                        shopdata[j] = CInfo.shop_code[j];
                    }
                    else
                    {
                        shopdata[j] = ((int)-1).ToString();
                    }
                }
            }
           
			
			// Slot j goes to shopId(j+1). Every slot passes through ConvertHexU32, including the
			// "-1" padding.
			_data[i].shopId1 = DataFunc.ConvertHexU32(shopdata[0]);
			_data[i].shopId2 = DataFunc.ConvertHexU32(shopdata[1]);
			
            _data[i].shopId3 = DataFunc.ConvertHexU32(shopdata[2]);
            _data[i].shopId4 = DataFunc.ConvertHexU32(shopdata[3]);
            _data[i].shopId5 = DataFunc.ConvertHexU32(shopdata[4]);
            _data[i].shopId6 = DataFunc.ConvertHexU32(shopdata[5]);
            _data[i].shopId7 = DataFunc.ConvertHexU32(shopdata[6]);
            _data[i].shopId8 = DataFunc.ConvertHexU32(shopdata[7]);
            _data[i].shopId9 = DataFunc.ConvertHexU32(shopdata[8]);
            _data[i].shopId10 = DataFunc.ConvertHexU32(shopdata[9]);
            _data[i].shopId11 = DataFunc.ConvertHexU32(shopdata[10]);
            _data[i].shopId12 = DataFunc.ConvertHexU32(shopdata[11]);
            _data[i].shopId13 = DataFunc.ConvertHexU32(shopdata[12]);
            _data[i].shopId14 = DataFunc.ConvertHexU32(shopdata[13]);
            _data[i].shopId15 = DataFunc.ConvertHexU32(shopdata[14]);
            _data[i].shopId16 = DataFunc.ConvertHexU32(shopdata[15]);
            _data[i].shopId17 = DataFunc.ConvertHexU32(shopdata[16]);
            _data[i].shopId18 = DataFunc.ConvertHexU32(shopdata[17]);
            _data[i].shopId19 = DataFunc.ConvertHexU32(shopdata[18]);
            _data[i].shopId20 = DataFunc.ConvertHexU32(shopdata[19]);
        }
	}





	public PackageData[] data
	{
		get
		{
			return _data;
		}
	}

	// 로딩
	public static PackageDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	// Scriptable Object 형태의 .asset 에셋을 불러오는 함수
	private static PackageDataManager LoadInstance()
	{
		// The asset is loaded only on first access, or after the cached object becomes null.
		if (_instance == null)
		{
			var path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "packagedata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<PackageDataManager>(path, "packagedata_cn", false);
		}

		return _instance;
	}




	// 매니저 찾아서 id 에 해당하는 개체 찾기
	public static PackageData GetData(int id)
	{
		// Returns the first row whose packageId equals id. If no row matches, the result is null.
		foreach (var i in instance.data)
		{						
		  if (i.packageId == id)  // id 값에 해당하는 필드 찾기
          {
          	return i;
          }
		}         
		
		return null;
	}






	// 특정 index 번호의 객체 리턴
	public static PackageData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}


	// 배열에서 value 값을 찾아 객체를 반환함
	public static PackageData GetDataWithValue(int fieldNo, object value)
	{
		foreach (var i in instance.data)
		{
			var data = i.GetValueAtIndex(fieldNo);
			// Values are compared through ToString, so an int and its string form match.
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
			// Null rows are skipped. The result is the index of the first match, or -1.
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
		// Replaces the whole table only when the cache file exists.
		_data = UtilFunc.JsonDeserialize<PackageData[]>(jsonData);
	}

	/// <summary>
	/// Reads the same cache file as LoadDataCache. Instead of a full deserialize, it builds each
	/// row field by field from the reader's tokens.
	/// </summary>
	public void LoadDataCacheFast()
	{
		string filename = GetCacheFileName();
		if (!ES2.Exists(filename))
			return;

		string jsonData = ES2.Load<string>(filename);

		System.IO.StringReader reader = new System.IO.StringReader(jsonData);
		JsonTextReader jsonTextReader = new JsonTextReader(reader);
		List<PackageData> tempList = new List<PackageData>();

		string value = string.Empty;
		while (jsonTextReader.Read())
		{
			// Objects are only collected inside an array. JSON with no array leaves tempList
			// empty.
			if (jsonTextReader.TokenType == JsonToken.StartArray)
			{
				while (jsonTextReader.Read())
				{
					// Each StartObject starts a fresh row. The matching EndObject adds that row to
					// tempList.
					if (jsonTextReader.TokenType == JsonToken.StartObject)
					{
						PackageData data = new PackageData();

						while (jsonTextReader.Read())
						{
							if (jsonTextReader.TokenType == JsonToken.EndObject)
							{
								tempList.Add(data);
								break;
							}

							// Remembers the last property name. The Read below then moves to that
							// property's value.
							if (jsonTextReader.TokenType == JsonToken.PropertyName)
							{
								value = jsonTextReader.Value.ToString();
							}
							// For example, after the PropertyName "mainNum", this Read lands on
							// its number, and Convert.ToInt32 stores it. Names not in the list are
							// read past without being assigned.
							if (jsonTextReader.Read())
							{
								if (value.Equals("packageId")) data.packageId = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("mainNum")) data.mainNum = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("subNum")) data.subNum = Convert.ToInt32(jsonTextReader.Value);

								else if (value.Equals("shopId1")) data.shopId1 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId2")) data.shopId2 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId3")) data.shopId3 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId4")) data.shopId4 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId5")) data.shopId5 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId6")) data.shopId6 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId7")) data.shopId7 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId8")) data.shopId8 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId9")) data.shopId9 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId10")) data.shopId10 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId11")) data.shopId11 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId12")) data.shopId12 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId13")) data.shopId13 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId14")) data.shopId14 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId15")) data.shopId15 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId16")) data.shopId16 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId17")) data.shopId17 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId18")) data.shopId18 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId19")) data.shopId19 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("shopId20")) data.shopId20 = Convert.ToInt32(jsonTextReader.Value);

								else if (value.Equals("packageImage")) data.packageImage = Convert.ToString(jsonTextReader.Value);
								else if (value.Equals("image2")) data.image2 = Convert.ToInt32(jsonTextReader.Value);

							}
						}
					}
				}
			}
		}

		// An existing file with no objects leaves the table empty.
		_data = tempList.ToArray();
	}

	/// <summary>
	/// Only checks that the cache file exists. It does not check what the file contains.
	/// </summary>
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();

		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{

		//Patch 관련
		string filename = "PackageData_CN";

		// The cache key is Global.defaultDataPath and "PackageData_CN" joined by a slash. Saving
		// and both load methods all share this same key.
		filename = string.Format("{0}/{1}", Global.defaultDataPath, filename);
		return filename;
	}




}
