/*
 * Holds the rules that decide when each package popup is shown. Each row has a target popup id,
 * show limits and a set of conditions such as area, dungeon, cash spent, lord level, creature,
 * equipment and country. Rows come from three sources: the asset bundle loaded through instance, a
 * server list copied in by SetPackageEventControlData, or a local ES2 cache. The cache is written
 * by SaveDataCache and read back by LoadDataCache (full JSON deserialize) or LoadDataCacheFast (a
 * token-by-token reader). Lookups are linear scans over the current array, and they return the
 * first match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PackageEventControlManager : ScriptableObject {
	private static PackageEventControlManager _instance;
	
	[SerializeField]
	private PackageEventControl[] _data = new PackageEventControl[0];
	
	#region 데이터 컨트롤
	/// <summary>
	/// Replaces the whole array with one new row per server entry, in the same order. A null list
	/// keeps the existing rows. Each (byte) cast keeps only the low 8 bits of an int, so a server
	/// value of 300 is stored as 44.
	/// </summary>
	public void SetPackageEventControlData(List<ShopPackageControl> packageEventControlDatas)
	{
		if(packageEventControlDatas == null)
		{
			return;
		}
		
		// The new array is sized to the list before filling. An empty list leaves an empty table.
		_data = new PackageEventControl[packageEventControlDatas.Count];
		
		for(int i = 0; i < _data.Length; ++i)
		{
			ShopPackageControl wwwData = packageEventControlDatas[i];
			_data[i] = new PackageEventControl();
			
			_data[i].targetpopupId = wwwData.target_popup_id;
			_data[i].showType = (byte)wwwData.show_type;
			_data[i].showNum = wwwData.show_num;
			_data[i].showDays = wwwData.show_days;
			_data[i].showReshowrate = wwwData.show_reshowrate;
			_data[i].conditionArea = (byte)wwwData.condition_area;
			_data[i].conditionDungeonchecktype = (byte)wwwData.codition_dungeon_check_type;
			_data[i].conditionDungeonId = DataFunc.ConvertHexU32(wwwData.condition_dungeion_id);
			_data[i].conditionTotalcash = wwwData.condition_totalcash;
			_data[i].conditionTotalcashMonth = wwwData.condition_totalcash_month;
			_data[i].conditionLordLv_over = wwwData.condition_lord_level_over;
			_data[i].conditionLordLv_below = wwwData.condition_lord_level_below;
			_data[i].conditionQuest = (byte)wwwData.condition_quest;
			_data[i].conditionDayofweek = (byte)wwwData.condition_dayofweek;
			_data[i].conditionFirstDefeat = (byte)wwwData.condition_first_defeat;
			_data[i].conditionCreatureId = DataFunc.ConvertHexU32(wwwData.condition_creature_id);
			_data[i].conditionCreatureLv = wwwData.condition_creature_lv;
			_data[i].conditionCreatureRank = (byte)wwwData.condition_creature_rank;
			_data[i].conditionEquipType = (byte)wwwData.condition_equip_type;
			_data[i].conditionEquipQuality = (byte)wwwData.condition_equip_quality;
			_data[i].conditionCountry= wwwData.condition_country;
			_data[i].conditionPurchasecheckType =(byte)wwwData.condition_purchasecheck_type;
			_data[i].conditionPurchasecheckId =(byte)wwwData.condition_purchasecheck_id;
			_data[i].conditionMonthlydelivery =(byte)wwwData.condition_monthly_delivery;
		}
	}
	
	/// <summary>
	/// The scene enum is cast to byte and compared to conditionArea. All matching rows are returned
	/// in table order, and none gives an empty array. This reads this object's rows, not
	/// instance's.
	/// </summary>
	public PackageEventControl[] GetAllPackageEventControlBySceneType(PackageShopPopupSceneType sceneType)
	{
		byte conditionArea = (byte)sceneType;
		return Array.FindAll(data, (PackageEventControl e) => e.conditionArea == conditionArea);
	}
	#endregion
	
	public PackageEventControl[] data
	{
		get
		{
			return _data;
		}
	}
	public static PackageEventControlManager instance 
	{
		get 
		{
			return LoadInstance();
		}
	}
	
	static PackageEventControlManager LoadInstance()
	{
		if(_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "packageeventcontrol_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<PackageEventControlManager>(assetBundlePath, "packageeventcontrol_cn");
		}
		
		return _instance;
	}
	
	/// <summary>
	/// Returns the first row whose targetpopupId equals id. Later rows with the same id are never
	/// returned here.
	/// </summary>
	public static PackageEventControl GetData(int id) 
	{
		foreach(PackageEventControl element in instance.data) 
		{
			if(element.targetpopupId == id) 
			{
				return element;
			}
		}
		return null;
	}
		
	public static PackageEventControl GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length) 
		{
			return instance.data[index];
		}
		return null;
	}
	
	/// <summary>
	/// Compares by text form, so values of different types with the same text still match.
	/// </summary>
	public static PackageEventControl GetDataWithValue(int fieldNo, object value) 
	{
		foreach(PackageEventControl element in instance.data) 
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
		// The index counts every slot, null or not, so it matches the position in data.
		foreach(PackageEventControl element in instance.data) 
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
		// The JSON uses the field names that LoadDataCacheFast checks for below, so the two must
		// be kept in step.
		string a = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(a, fileName);
	}
	
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// A missing cache leaves the current rows unchanged.
		if(ES2.Exists(fileName) == false)
		{
			return;
		}
		
		string a = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<PackageEventControl[]>(a);
	}
	
	/// <summary>
	/// Parses the cached JSON by hand with Newtonsoft's JsonTextReader instead of building the
	/// array in one deserialize call. It expects an array of flat objects whose property names are
	/// the PackageEventControl field names.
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
		List<PackageEventControl> packageEventControls = new List<PackageEventControl>();
		string paramName = string.Empty;
		// The outer loop looks for the first array start. The inner loops then use up the reader,
		// so all loops end together when the text runs out.
		while(jtr.Read())
		{
			if(jtr.TokenType == Newtonsoft.Json.JsonToken.StartArray)
			{
				// Tokens between objects, such as the closing bracket of the array, are read and
				// ignored.
				while(jtr.Read())
				{
					if(jtr.TokenType == Newtonsoft.Json.JsonToken.StartObject)
					{
						PackageEventControl packageEventControl = new PackageEventControl();
						// Each PropertyName token records the field name, and the extra Read below
						// moves to its value. This works because every value in these objects is a
						// single token.
						while(jtr.Read())
						{
							if(jtr.TokenType == Newtonsoft.Json.JsonToken.EndObject)
							{
								// A row is added only when its closing brace is reached, so a
								// final object that is cut short is dropped.
								packageEventControls.Add(packageEventControl);
								break;
							}

							if(jtr.TokenType == Newtonsoft.Json.JsonToken.PropertyName)
							{
								paramName = jtr.Value.ToString();
							}

							// A property name that matches none of the branches consumes its value
							// without assigning anything, so that field keeps the default from new
							// PackageEventControl().
							if(jtr.Read())
							{
								if(paramName.Equals("targetpopupId"))
								{
									// Convert.ToInt32 turns a JSON null into 0. The Convert.ToByte
									// calls throw an OverflowException for numbers outside 0 to
									// 255.
									packageEventControl.targetpopupId = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("showType"))
								{
									packageEventControl.showType = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("showNum"))
								{
									packageEventControl.showNum = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("showDays"))
								{
									packageEventControl.showDays = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("showReshowrate"))
								{
									packageEventControl.showReshowrate = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("conditionArea"))
								{
									packageEventControl.conditionArea = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionDungeonchecktype"))
								{
									packageEventControl.conditionDungeonchecktype = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionDungeonId"))
								{
									packageEventControl.conditionDungeonId = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("conditionTotalcash"))
								{
									packageEventControl.conditionTotalcash = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("conditionTotalcashMonth"))
								{
									packageEventControl.conditionTotalcashMonth = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("conditionLordLv_over"))
								{
									packageEventControl.conditionLordLv_over = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("conditionLordLv_below"))
								{
									packageEventControl.conditionLordLv_below = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("conditionQuest"))
								{
									packageEventControl.conditionQuest = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionDayofweek"))
								{
									packageEventControl.conditionDayofweek = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionFirstDefeat"))
								{
									packageEventControl.conditionFirstDefeat = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionCreatureId"))
								{
									packageEventControl.conditionCreatureId = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("conditionCreatureLv"))
								{
									packageEventControl.conditionCreatureLv = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("conditionCreatureRank"))
								{
									packageEventControl.conditionCreatureRank = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionEquipType"))
								{
									packageEventControl.conditionEquipType = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionEquipQuality"))
								{
									packageEventControl.conditionEquipQuality = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionCountry"))
								{
									packageEventControl.conditionCountry = Convert.ToInt32(jtr.Value);
								}
								else if(paramName.Equals("conditionPurchasecheckType"))
								{
									packageEventControl.conditionPurchasecheckType = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionPurchasecheckId"))
								{
									packageEventControl.conditionPurchasecheckId = Convert.ToByte(jtr.Value);
								}
								else if(paramName.Equals("conditionMonthlydelivery"))
								{
									packageEventControl.conditionMonthlydelivery = Convert.ToByte(jtr.Value);
								}
							}
						}
					}
				}
			}
		}

		// The rows are always replaced once the file exists. A file with no objects leaves an
		// empty table.
		_data = packageEventControls.ToArray();
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		// Only checks that the file exists. The contents are not checked.
		return ES2.Exists(fileName);
	}
	
	string GetCacheFileName()
	{
		string prefix = "PackageEventControl_CN";
		
		// The key is placed under Global.defaultDataPath, for example
		// "<defaultDataPath>/PackageEventControl_CN".
		prefix = string.Format("{0}/{1}", Global.defaultDataPath, prefix);
		return prefix;
	}
}
