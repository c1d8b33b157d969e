/*
 * Holds line data rows loaded per language from an asset bundle and groups them by stage and by
 * line bundle for lookup. LoadInstance picks the asset for GameConfig's language, falls back to
 * Chinese_CN, and subscribes OnUnload to the language-change event. OnUnload then drops the
 * instance and loads the new language's asset. UpdateGroupLineData turns the flat rows into a
 * dictionary from stage name to arrays of line groups. The stage and group accessors read that
 * dictionary, so it must be built first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LineDataManager : ScriptableObject
{
	#region static define.
	/// <summary>
	/// Unity does not serialize Dictionary fields, so this stays null on a freshly loaded asset
	/// until UpdateGroupLineData builds it. StageName, findstageusingIdx, getGroupData and
	/// getlinedata all use it without a null check.
	/// </summary>
	[SerializeField]
	Dictionary<string, LineData[][]> stageGroupDic;
	private static LineDataManager _instance;
	
	#endregion
	
	#region declare.
	
	[SerializeField] LineData[]  _data	= new LineData[0];


	public string[] StageName()
	{
		string[] value = new string[this.stageGroupDic.Count];
		int index = 0;
		foreach (string key in stageGroupDic.Keys)
		{
			value[index] = key;
			index++;
		}
		return	value;
	}
	/// <summary>
	/// Walks the keys in the same enumeration order as StageName, so idx matches a position in that
	/// array. An out-of-range idx gives an empty string.
	/// </summary>
	public string findstageusingIdx(int idx)
	{
		int index = 0;
		foreach (string key in stageGroupDic.Keys)
		{
			if (index == idx)
				return	key;
			index++;
		}

		return	string.Empty;
	}
	public LineData[][] getGroupData(string stageno)
	{
		if (stageGroupDic.ContainsKey(stageno))
		{
			LineData[][] linedata = stageGroupDic[stageno];
			return linedata;
		}
		return	null;
	}
	/// <summary>
	/// The loop leaves value as linedata[iGroup] whenever iGroup is below the group count, and null
	/// otherwise. iGroup must not be negative.
	/// </summary>
	public LineData[] getlinedata(string stageno, int iGroup)
	{
		if (stageGroupDic.ContainsKey(stageno))
		{
			LineData[][] linedata = stageGroupDic[stageno];
			LineData[] value = null;
			//데이터를 그룹필터링
			for (int i = 0; i < linedata.Length; ++i)
			{
				if (i < iGroup)
					continue;
				value = linedata[iGroup];
			}
			return	value;
		}
		return	null;
	}
	
	/// <summary>
	/// Rebuilds only when the dictionary is missing or isUpdateGroup is true, and returns true when
	/// it rebuilt. Rows are read from the static instance in stored order. A new stage starts
	/// whenever stargeNo differs from the previous row's value, and within a stage a new group
	/// starts whenever lineBundle changes. Example: rows (A,0), (A,0), (A,1), (B,0) give A:
	/// [[r0,r1],[r2]] and B: [[r3]].
	/// </summary>
	public bool UpdateGroupLineData(bool isUpdateGroup = false)
	{
		if (stageGroupDic == null || isUpdateGroup == true)
		{
			List<string> nameList = new List<string>();
			List<List<List<LineData>>> groupList = new List<List<List<LineData>>>();
			List<List<LineData>> stageDatas = null;
			List<LineData> LineDatas = null;
			int tempidx = -1;
			string temp_strstage = string.Empty;

			for (int i = 0; i < _instance.data.Length; i++)
			{
				if (temp_strstage.Equals(_instance.data[i].stargeNo) == false)
				{
					temp_strstage = _instance.data[i].stargeNo;
					stageDatas = new List<List<LineData>>();
					tempidx = -1;
					groupList.Add(stageDatas);
					nameList.Add(temp_strstage);
				}
				if (_instance.data[i].lineBundle != tempidx)
				{
					tempidx = _instance.data[i].lineBundle;
					LineDatas = new List<LineData>();
					stageDatas.Add(LineDatas);
				}
				LineDatas.Add(_instance.data[i]);
			}
			LineData[][][] tempGroups = new LineData[groupList.Count][][];
			if (stageGroupDic != null)
			{
				stageGroupDic.Clear();
			}

			stageGroupDic = new Dictionary<string, LineData[][]>();
			for (int i = 0; i < groupList.Count; i++)
			{
				tempGroups[i] = new LineData[groupList[i].Count][];
				for (int j = 0; j < groupList[i].Count; j++)
				{
					tempGroups[i][j] = groupList[i][j].ToArray();
				}
				// If a stage name reappears after another stage, only its first run of rows is
				// kept.
				if (stageGroupDic.ContainsKey(nameList[i]) == false)
				{
					stageGroupDic.Add(nameList[i], tempGroups[i]);
				}
			}

			groupList.Clear();
			groupList = null;
			return	true;
		}

		return	false;
	}
	public LineData[] data
	{
		get { return _data; }
	}

	public static LineDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
	
	#endregion
	
	#region instance methods.
	
	static LineDataManager LoadInstance()
    {
		if (_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);

			if (_instance == null)
			{
				// default cn
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}

			if (_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

        return _instance;
    }

	private static LineDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN uses the base asset name. Any other language appends the enum member's name
		// directly to that base name.
		string strInstanceName = (language == VALRITOLanguage.Chinese_CN) ? 
			"linedata_cn" : "linedata_cn" + language.ToString();

		string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", strInstanceName, false);

		return ResourceManager.LoadResourceFromAssetBundle<LineDataManager>(assetBundlePath, strInstanceName, false);
	}

	/// <summary>
	/// A linear search that returns the first row with the given lineId, or null.
	/// </summary>
	public static LineData GetData(int id) {
		LineData[] all = instance.data;

		foreach (LineData each in all)
        {
			if (each.lineId == id)
				return each;
		}

		return default(LineData);
	}
	
	public static LineData GetDataAtIndex(int index) {
		LineData[] all = instance.data;
		
		if(index >= 0 && index < all.Length)
            return all[index];
		
		return null;
	}
	
	public static LineData GetDataWithValue(int fieldNo, object value) {
		LineData[] all = instance.data;
		
		foreach(LineData each in all) {
			object current = each.GetValueAtIndex(fieldNo);
			if(current.ToString() == value.ToString()) {
				return each;	
			}
		}
		
		return default(LineData);
	}
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        LineData[] all = instance.data;

        for (int i = 0; i < all.Length; ++i)
        {
            LineData each = all[i];
            if(each == null)
                continue;

            object current = each.GetValueAtIndex(fieldNo);
            if (current.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Runs on a language change. It unsubscribes, clears the static instance, frees unused assets
    /// and then reloads, which subscribes the new instance again. The new asset's grouping
    /// dictionary is null until UpdateGroupLineData runs again.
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
	
	#endregion
	
	#region DataIO.
	
	public void SaveDataCache()
    {
        string jsonStr = UtilFunc.JsonSerialize(_data);
        string fileId = this.GetCacheFileName();

        ES2.Save<string>(jsonStr, fileId);
    }

    public void LoadDataCache() 
    {
        string fileId = this.GetCacheFileName();
        if (!ES2.Exists(fileId))
            return;

        string jsonStr = ES2.Load<string>(fileId);
        _data = UtilFunc.JsonDeserialize<LineData[]>(jsonStr);
    }
    
    public bool IsHaveDataCache()
    {
        string fileId = this.GetCacheFileName();
        return ES2.Exists(fileId);
    }

    /// <summary>
    /// The key carries no language, so every language uses the same cache entry.
    /// </summary>
    string GetCacheFileName()
    {
        string fileId = string.Format("LineData_CN");
        
        return fileId;
    }
    
    #endregion
}
