/*
 * Holds the package popup table, which gives the group, limits, button, order and localized texts
 * of each popup. It also holds a filter id that picks which popups the package shop shows. Rows
 * come from the asset bundle for the current game language, from a server list that
 * SetPackagePopupData fills with the current language's texts, or from a local ES2 cache.
 * LoadInstance registers OnUnload on the language-change event. When the language changes, the
 * instance is dropped, unused assets are unloaded, and the table for the new language is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PackagePopUpTableManager : ScriptableObject {
	private static PackagePopUpTableManager _instance;
	
	/// <summary>
	/// NonSerialized, so the value is not stored in the asset. A freshly loaded instance starts at
	/// -1.
	/// </summary>
	[NonSerialized]
	public int PackagePopUpTableID = -1; // -1 이면 필터없이 모든 패키지 상품을 보여줌.
	
	[SerializeField]
	private PackagePopUpTable[] _data = new PackagePopUpTable[0];
	
	#region 데이터 컨트롤
	/// <summary>
	/// The language enum is cast to int and used as an index into the per-language arrays of each
	/// server entry. Those arrays must have an entry for that language, and popup_desc must hold at
	/// least three texts for it, or indexing throws.
	/// </summary>
	public void SetPackagePopupData(List<ShopPackagePopup> packagePopupDatas)
	{
		if(packagePopupDatas == null)
		{
			return;
		}
		int languageIndex = (int)GameConfig.instance.language;
		// The existing rows are replaced entirely. A null list returns before this and keeps them.
		_data = new PackagePopUpTable[packagePopupDatas.Count];
		
		for(int i = 0; i < _data.Length; ++i)
		{
			ShopPackagePopup wwwData = packagePopupDatas[i];
			_data[i] = new PackagePopUpTable();
			
			_data[i].popupId = wwwData.popup_id;
			_data[i].packagegroupId = wwwData.package_group_id;
			_data[i].popupType = (byte)wwwData.popup_type;
			_data[i].packagegroupPurchaselimit = (byte)wwwData.group_purchase_limit;
			_data[i].packageproductPurchaselimit = (byte)wwwData.package_purchase_limit;
			_data[i].eventButton = (byte)wwwData.event_button;
			_data[i].eventButtonIcon = wwwData.event_button_icon;

			_data[i].popupTite = wwwData.popup_title[languageIndex];
			_data[i].popupDes01 = wwwData.popup_desc[languageIndex][0];
			_data[i].popupDes02 = wwwData.popup_desc[languageIndex][1];
			_data[i].popupDes03 = wwwData.popup_desc[languageIndex][2];
			_data[i].eventButtonTitle = wwwData.button_title[languageIndex];
			_data[i].packagegroupColor = wwwData.group_color;
			_data[i].packagegroupImage = wwwData.group_img;
			// byte.Parse throws if package_order is not a whole number from 0 to 255.
			_data[i].packageOrder = byte.Parse(wwwData.package_order);
		}
	}

	/// <summary>
	/// Returns the rows whose popupId equals PackagePopUpTableID. If none match, it returns all
	/// rows. For example, an id of 7 with two rows of popupId 7 gives those two rows, and -1
	/// normally matches none and so gives the full table.
	/// </summary>
	public PackagePopUpTable[] GetDatasInPackageShop()
	{
		PackagePopUpTable[] returnValue = Array.FindAll(data, (PackagePopUpTable element)=>
                                                        {
			return PackagePopUpTableID == element.popupId;
		});
		if(returnValue != null && returnValue.Length > 0)
		{
			return returnValue;
		}
		return data;
	}
	#endregion
	
	public PackagePopUpTable[] data
	{
		get
		{
			return _data;
		}
	}
	public static PackagePopUpTableManager instance 
	{
		get 
		{
			return LoadInstance();
		}
	}
	
	/// <summary>
	/// First tries the asset for the current language, then falls back to the Chinese_CN asset. The
	/// language handler is added only when a load succeeds.
	/// </summary>
	static PackagePopUpTableManager LoadInstance()
	{
		if(_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			
			if(_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		
		return _instance;
	}
	
	static PackagePopUpTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN uses the base name. Any other language adds its enum name to the base name,
		// so a member named Korean gives "packagepopuptable_cnKorean".
		string prefix = language == VALRITOLanguage.Chinese_CN ? "packagepopuptable_cn" : "packagepopuptable_cn" + language.ToString();
		string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", prefix);
		return ResourceManager.LoadResourceFromAssetBundle<PackagePopUpTableManager>(assetBundlePath, prefix);
	}
	
	/// <summary>
	/// Returns the first row with this popupId, reading instance's rows rather than this object's.
	/// </summary>
	public static PackagePopUpTable GetData(int id) 
	{
		foreach(PackagePopUpTable element in instance.data) 
		{
			if(element.popupId == id) 
			{
				return element;
			}
		}
		return null;
	}
		
	public static PackagePopUpTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length) 
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static PackagePopUpTable GetDataWithValue(int fieldNo, object value) 
	{
		foreach(PackagePopUpTable element in instance.data) 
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
		foreach(PackagePopUpTable element in instance.data) 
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
	
	/// <summary>
	/// The old handler is removed before the reference is cleared, so the discarded instance no
	/// longer reacts to language changes. LoadInstance then loads the table for the new language
	/// and registers the handler on the new instance.
	/// </summary>
	void OnUnload()
	{
		if(_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			
			// Runs after the reference is cleared, so the old table asset is no longer held by
			// _instance when unused assets are unloaded.
			Resources.UnloadUnusedAssets();
		}
		// Runs even when _instance was already null, so this call always ends with a load attempt.
		LoadInstance();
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
		_data = UtilFunc.JsonDeserialize<PackagePopUpTable[]>(a);
	}
	
	/// <summary>
	/// Follows the same token walk as PackageEventControlManager.LoadDataCacheFast. Strings go
	/// through Convert.ToString, and names that are not handled leave their fields at their
	/// defaults.
	/// </summary>
	public void LoadDataCacheFast()
	{
		string fileName = GetCacheFileName();
		if(ES2.Exists(fileName) == false)
		{
			return;
		}
		
		string a = ES2.Load<string>(fileName);
		System.IO.StringReader sr = new System.IO.StringReader(a);
		Newtonsoft.Json.JsonTextReader jtr = new Newtonsoft.Json.JsonTextReader(sr);
		List<PackagePopUpTable> packagePopUpTables = new List<PackagePopUpTable>();
		string paramName = string.Empty;
		while(jtr.Read())
		{
			if(jtr.TokenType == Newtonsoft.Json.JsonToken.StartArray)
			{
				while(jtr.Read())
				{
					if(jtr.TokenType == Newtonsoft.Json.JsonToken.StartObject)
					{
						PackagePopUpTable packagePopUpTable = new PackagePopUpTable();
						while(jtr.Read())
						{
							if(jtr.TokenType == Newtonsoft.Json.JsonToken.EndObject)
							{
								packagePopUpTables.Add(packagePopUpTable);
								break;
							}

							if(jtr.TokenType == Newtonsoft.Json.JsonToken.PropertyName)
							{
								paramName = jtr.Value.ToString();
							}

							if(jtr.Read())
							{
								if(paramName.Equals("popupId"))
								{
									packagePopUpTable.popupId = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("packagegroupId"))
								{
									packagePopUpTable.packagegroupId = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("packageOrder"))
								{
									packagePopUpTable.packageOrder = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("popupType"))
								{
									packagePopUpTable.popupType = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("purchaselimitCheck"))
								{
									packagePopUpTable.purchaselimitCheck = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("packagegroupPurchaselimit"))
								{
									packagePopUpTable.packagegroupPurchaselimit = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("packageproductPurchaselimit"))
								{
									packagePopUpTable.packageproductPurchaselimit = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("eventButton"))
								{
									packagePopUpTable.eventButton = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("eventButtonIcon"))
								{
									packagePopUpTable.eventButtonIcon = Convert.ToString(jtr.Value);
								}
								else if(paramName.Equals("packagegroupColor"))
								{
									packagePopUpTable.packagegroupColor = Convert.ToString(jtr.Value);
								}
								else if(paramName.Equals("packagegroupImage"))
								{
									packagePopUpTable.packagegroupImage = Convert.ToString(jtr.Value);
								}
								else if(paramName.Equals("popupTite"))
								{
									packagePopUpTable.popupTite = Convert.ToString(jtr.Value);
								}
								else if(paramName.Equals("popupDes01"))
								{
									packagePopUpTable.popupDes01 = Convert.ToString(jtr.Value);
								}
								else if(paramName.Equals("popupDes02"))
								{
									packagePopUpTable.popupDes02 = Convert.ToString(jtr.Value);
								}
								else if(paramName.Equals("popupDes03"))
								{
									packagePopUpTable.popupDes03 = Convert.ToString(jtr.Value);
								}
								else if(paramName.Equals("eventButtonTitle"))
								{
									packagePopUpTable.eventButtonTitle = Convert.ToString(jtr.Value);
								}
							}
						}
					}
				}
			}
		}

		// Replaces the rows whenever the cache file exists, even if it yields none.
		_data = packagePopUpTables.ToArray();
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	string GetCacheFileName()
	{
		string prefix = "PackagePopUpTable_CN";
		
		// Stored under Global.defaultDataPath, like the package event control cache.
		prefix = string.Format("{0}/{1}", Global.defaultDataPath, prefix);
		return prefix;
	}
}
