using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

//DataTable

public class ShopContentsDataManager : ScriptableObject
{
	/// <summary>
	/// Lazily filled by LoadInstance; set back to null by OnUnload when the language changes, so
	/// the next access reloads.
	/// </summary>
	private static ShopContentsDataManager _instance;
	
	[SerializeField] private ShopContentsData[] _data = new ShopContentsData[0];
	
	// 서버에서 받아온 shopContentsInfo 변수를 ShopContentsData[]에 맞게 셋팅함
	public void SetShopContentsData(List<ShopContentsInfo> shopContentsInfo)
	{
		if (shopContentsInfo == null)
			return;
        
		// The language enum's integer value is used directly as the index into shop_name and
		// shop_desc, so those arrays must hold at least that many entries.
		int id = (int)GameConfig.instance.language;
		
		// shopContentsInfo 개수만큼 새로운 배열을 만듦
		_data = new ShopContentsData[shopContentsInfo.Count];
		
		// Each record is rebuilt from scratch, which replaces the whole table; a null list returns
		// early and leaves the previous table untouched.
		for (int i = 0; i < shopContentsInfo.Count; i++)
		{
			var CInfo = shopContentsInfo[i];
			
			// 새로운 ShopContentsData 배열인 _data 데이터 셋팅
			_data[i] = new ShopContentsData();
			
			// shop_code는 0x80010004 같은 16진수 형태의 스트링으로 정의되어 있음.
			// 그 code를 인트값으로 변환함
			_data[i].shopId = DataFunc.ConvertHexU32(CInfo.shop_code);
			_data[i].content = CInfo.shop_content;
			_data[i].tabId = CInfo.tab_id;
			// The byte casts below keep only the low 8 bits, so a server value above 255 wraps
			// silently instead of failing.
			_data[i].resourceType = (byte)CInfo.item_category;
			
			// Json 문제 때문에 16진수 형태로 정의된 item_code를 int형으로 변환함
			_data[i].resourceId = DataFunc.ConvertHexU32(CInfo.item_code);
			
			_data[i].resourceCount = CInfo.item_count;
			_data[i].resourceCount2 = CInfo.item_value;
			_data[i].gacha1 = CInfo.gacha_weight_no;
			_data[i].gacha2 = CInfo.gacha_weight_10;
			
			// Json 문제 때문에 16진수 형태로 정의된 price_code를 int형으로 변환함
			_data[i].purchaseType = DataFunc.ConvertHexU32(CInfo.price_code);
			
			_data[i].purchaseNum = CInfo.price_count;
			_data[i].tab = CInfo.tab_pos;
			_data[i].eventCode = CInfo.event_code;
			_data[i].display = CInfo.display_image;
			_data[i].displayNum = CInfo.display_order;
			_data[i].frame = (byte)CInfo.frame;
			_data[i].purchaselimittype = (byte)CInfo.limit_type;
			_data[i].purchasecountperlimit = (byte)CInfo.limit_max;
			
			// 언어 테이블
			_data[i].name = CInfo.shop_name[id];
			_data[i].desc = CInfo.shop_desc[id];
			
		}
	}





	public ShopContentsData[] data
	{
		get
		{
			return _data;
		}
	}

	// 로딩
	public static ShopContentsDataManager instance
	{
		get
		{
			// Each access runs the null check in LoadInstance, so the first access loads the asset
			// bundle.
			return LoadInstance();
		}
	}

	// Scriptable Object 형태의 .asset 에셋을 불러오는 함수
	private static ShopContentsDataManager LoadInstance()
	{
		if (_instance == null)
		{
			// LanguageId에 따른 Prefab 이름 변경
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);

			// 여기서 실패한다면 중국어로 다시 시도합니다
			if (_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}

			// The handler is only subscribed after a successful load; OnUnload removes it before
			// clearing the instance so handlers never stack up.
			if (_instance != null)
			{
				// 동적 언어 변경에 대한 대응
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

		return _instance;
	}

	// LanguageId에 따른 Prefab 이름 변경을 위한 별도 함수
	private static ShopContentsDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// For example, a language named Korean yields "shopcontentsdata_cnKorean", while
		// Chinese_CN yields "shopcontentsdata_cn".
		var datatable = (language == VALRITOLanguage.Chinese_CN) ? "shopcontentsdata_cn" : "shopcontentsdata_cn" + language.ToString();
		var path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", datatable, false);
		return ResourceManager.LoadResourceFromAssetBundle<ShopContentsDataManager>(path, datatable, false);
	}

	// 매니저 찾아서 id 에 해당하는 개체 찾기
	public static ShopContentsData GetData(int id)
	{
		// Linear scan; the first entry whose shopId matches wins, and null is returned when
		// nothing matches.
		foreach (var i in instance.data)
		{						
		  if (i.shopId == id)  // id 값에 해당하는 필드 찾기
          {
          	return i;
          }
		}         
		
		return null;
	}






	// 특정 index 번호의 객체 리턴
	public static ShopContentsData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}


	/// <summary>
	/// Columns to search by name: Shop is the shop id column.
	/// </summary>
	public enum CONTENTS_TYPE
	{
		Shop = ShopContentsData.iShopId,
	}

	/// <summary>
	/// Resource types of what a contents row sells (ServerResourceType numbers): Event is sold for
	/// event coins, Inventory goes to the inventory as a costume.
	/// </summary>
	public enum RES_TYPE
	{
		Event = (int)ServerResourceType.EventCoin,
		Inventory = (int)ServerResourceType.Costume,
	}

	public static ShopContentsData GetDataWithValue(CONTENTS_TYPE column, object value)
	{
		return GetDataWithValue((int)column, value);
	}

	// 배열에서 value 값을 찾아 객체를 반환함
	public static ShopContentsData GetDataWithValue(int fieldNo, object value)
	{
		foreach (var i in instance.data)
		{
			var data = i.GetValueAtIndex(fieldNo);
			// Values are compared through their string forms, so an int 5 matches a string "5" or
			// a byte 5. A null array element or a null field value would throw here.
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
			// Null elements are skipped in this index search, unlike in GetDataWithValue.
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



	// 다른 언어를 로드할때 리소스를 Unload하기 위한 함수
	private void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			// Frees the old table's assets before LoadInstance brings in the table for the new
			// language.
			UnityEngine.Resources.UnloadUnusedAssets();
		}
		// Reloads right away so that the singleton is repopulated for the new language.
		LoadInstance();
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
		_data = UtilFunc.JsonDeserialize<ShopContentsData[]>(jsonData);
	}

	public void LoadDataCacheFast()
	{
		string filename = GetCacheFileName();
		if (!ES2.Exists(filename))
			return;

		string jsonData = ES2.Load<string>(filename);

		// Hand-rolled token reader that maps property names to fields one by one; any key not
		// listed is skipped and its field keeps the constructor default.
		System.IO.StringReader reader = new System.IO.StringReader(jsonData);
		JsonTextReader jsonTextReader = new JsonTextReader(reader);
		List<ShopContentsData> tempList = new List<ShopContentsData>();

		string value = string.Empty;
		while (jsonTextReader.Read())
		{
			if (jsonTextReader.TokenType == JsonToken.StartArray)
			{
				while (jsonTextReader.Read())
				{
					if (jsonTextReader.TokenType == JsonToken.StartObject)
					{
						ShopContentsData data = new ShopContentsData();

						while (jsonTextReader.Read())
						{
							if (jsonTextReader.TokenType == JsonToken.EndObject)
							{
								tempList.Add(data);
								break;
							}

							if (jsonTextReader.TokenType == JsonToken.PropertyName)
							{
								value = jsonTextReader.Value.ToString();
							}
							// Reads the value token that follows the property name. This assumes
							// scalar values, because a nested object or array would desync the
							// loop.
							if (jsonTextReader.Read())
							{
								if (value.Equals("shopId")) data.shopId = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("content")) data.content = Convert.ToByte(jsonTextReader.Value);

								else if (value.Equals("tab")) data.tab = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("eventCode")) data.eventCode = Convert.ToInt32(jsonTextReader.Value);

								else if (value.Equals("tabId")) data.tabId = Convert.ToInt32(jsonTextReader.Value);

								else if (value.Equals("name")) data.name = Convert.ToString(jsonTextReader.Value);
								else if (value.Equals("desc")) data.desc = Convert.ToString(jsonTextReader.Value);

								else if (value.Equals("purchaseType")) data.purchaseType = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("purchaseNum")) data.purchaseNum = Convert.ToInt32(jsonTextReader.Value);

								else if (value.Equals("purchaselimittype")) data.purchaselimittype = Convert.ToByte(jsonTextReader.Value);
								else if (value.Equals("purchasecountperlimit")) data.purchasecountperlimit = Convert.ToByte(jsonTextReader.Value);

								else if (value.Equals("resourceType")) data.resourceType = Convert.ToByte(jsonTextReader.Value);
								else if (value.Equals("resourceId")) data.resourceId = Convert.ToInt32(jsonTextReader.Value);

								else if (value.Equals("resourceCount")) data.resourceCount = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("resourceCount2")) data.resourceCount2 = Convert.ToInt32(jsonTextReader.Value);

								else if (value.Equals("gacha1")) data.gacha1 = Convert.ToInt32(jsonTextReader.Value);
								else if (value.Equals("gacha2")) data.gacha2 = Convert.ToInt32(jsonTextReader.Value);

								else if (value.Equals("displayNum")) data.displayNum = Convert.ToByte(jsonTextReader.Value);
								else if (value.Equals("display")) data.display = Convert.ToString(jsonTextReader.Value);

								else if (value.Equals("frame")) data.frame = Convert.ToByte(jsonTextReader.Value);
							}
						}
					}
				}
			}
		}

		// Even if the file holds no array, the table is replaced, ending up empty.
		_data = tempList.ToArray();
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();

		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{

		//Patch 관련
		string filename = "ShopContentsData_CN";

		// The cache file lives under Global.defaultDataPath, unlike several other tables whose
		// cache names have no directory.
		filename = string.Format("{0}/{1}", Global.defaultDataPath, filename);
		return filename;
	}


}
