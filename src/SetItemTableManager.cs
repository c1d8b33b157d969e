/*
 * Holds the equipment set-bonus table. Each row gives up to four bonus skill IDs for one set group
 * and one equipped part count. The table loads lazily, first for the configured language and then
 * for Chinese_CN, and reloads when the language-change event fires. GetSetBonusString turns one
 * bonus into display text by going from the row to SkillData to SkillStringManager.
 * GetSetKindCount counts distinct visible set groups with the help of the equip hide table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SetItemTableManager : ScriptableObject
{
	static SetItemTableManager _instance = null;

    [SerializeField] SetItemTable[] _data = new SetItemTable[0];
	public SetItemTable[] data { get { return _data; } }

	/// <summary>
	/// Returns the first row matching both the group and the exact part count, or null. For
	/// example, a 3-part bonus needs a row with setitemNum 3.
	/// </summary>
	public SetItemTable GetDataByIdAndCount(int setGroupId, int setPartsCount)
	{
		return Array.Find(data, e => e.setgroupid == setGroupId && e.setitemNum == setPartsCount);
	}

	//任意のセット効果文字列生成
	public string GetSetBonusString( int setEquipGroupID, int setPartsCount, int setBonusIndex )
	{
		// An invalid group ID, a missing row, an out-of-range bonus index or an unknown skill ID
		// each give an empty string.
		if( Global.IsInvalidValue( setEquipGroupID ) )
		{
			return string.Empty;
		}

		SetItemTable table = SetItemTableManager.instance.GetDataByIdAndCount( setEquipGroupID, setPartsCount );

		if( table == null ) 
		{
			return string.Empty;
		}

		int propID = -1;
		
		// Indexes 0 to 3 select setSkillid01 to setSkillid04. Any other index leaves propID at -1.
		switch( setBonusIndex )
		{
		case 0:
			propID = table.setSkillid01;
			break;
		case 1:
			propID = table.setSkillid02;
			break;
		case 2:
			propID = table.setSkillid03;
			break;
		case 3:
			propID =table.setSkillid04;
			break;
		}
		if( propID == -1 ) {
			return string.Empty;
		}
		SkillData skillData = SkillDataManager.GetData( propID );
		if( skillData == null ) {
			return string.Empty;
		}

		return SkillStringManager.SkillString( skillData, -1L, 1 );
	}

	// セットの種類取得
	public static int GetSetKindCount()
	{
		// Collects distinct group IDs; Contains keeps only the first occurrence of each.
		List<int> listID = new List<int>();
		
		int length = instance.data.Length;
		for (int count = 0; count < length; ++count)
		{
			SetItemTable table = instance.data[count];
			
			// Rows without a valid group ID, or with an equipType other than 1, are not counted.
			if (Global.IsInvalidValue(table.setgroupid)) continue;
			
			if (table.equipType != 1) continue;
			
			// Searches the hide table's field 0 for the group ID passed through
			// DataFunc.ConverHexToDec. A matching row with collection 1 hides the group from the
			// count, and no matching row leaves it counted.
			EquipHideTable hideTable = EquipHideTableManager.GetDataWithValue(0, DataFunc.ConverHexToDec(table.setgroupid));
			
			if (hideTable != null)
			{
				if (hideTable.collection == 1)
				{
					continue;
				}
			}
			
			if (listID.Contains(table.setgroupid)) continue;
			
			listID.Add(table.setgroupid);
		}
		
		int setKindCount = listID.Count;
		
		listID.Clear();
		
		return setKindCount;
	}

	public static SetItemTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	
	static SetItemTableManager LoadInstance()
	{
		if( _instance == null )
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			
			if (_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

		return _instance;
	}
	
	static SetItemTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN uses the base name, and other languages append their enum name to it.
		string assetString = language == VALRITOLanguage.Chinese_CN ? "setitemtable_cn" : "setitemtable_cn" + language.ToString();
		string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetString);
    	return ResourceManager.LoadResourceFromAssetBundle<SetItemTableManager>(assetBundlePath, assetString);
	}


	public static SetItemTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
				
		return null;
	}


	public static SetItemTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (SetItemTable data in instance.data)
		{
			object checkValue = data.GetValueAtIndex(fieldNo);
			if (checkValue.ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}
		
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		SetItemTable[] dataTable = instance.data;
		
		for (int i = 0; i < dataTable.Length; ++i)
		{
			if (dataTable[i] == null) continue;
			
			object checkValue =  dataTable[i].GetValueAtIndex(fieldNo);		
			if (checkValue.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Language-change handler. It unsubscribes, drops the instance, unloads unreferenced assets,
	/// and then reloads for the new language.
	/// </summary>
	void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
		
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		
		LoadInstance();
	}
	
	public void SaveDataCache()
	{
        string jsonData = UtilFunc.JsonSerialize(_data);
        string keyName = GetCacheFileName();
        
		ES2.Save(jsonData, keyName);
	}
	
	public void LoadDataCache()
	{
        string keyName = GetCacheFileName();
		if (!ES2.Exists(keyName))
			return;
		
		string jsonData = ES2.Load<string>(keyName);
		_data = UtilFunc.JsonDeserialize<SetItemTable[]>(jsonData);
	}
	
	public bool IsHaveDataCache()
	{
        string keyName = GetCacheFileName();
		return ES2.Exists(keyName);
	}
  
    string GetCacheFileName()
    {
		string keyName = "SetItemTable_CN";
    
        return keyName;
    }
}
