/*
 * Holds sub-scene rows with four creature or costume slots, their condition types and reward
 * fields, loaded per game language. LoadInstance tries the configured language, falls back to
 * Chinese_CN and subscribes OnUnload to the language-change event. OnUnload discards the instance
 * and loads again. needLordCostume combines the slot accessors with the costume table and GameRule
 * to find a slot that needs a lord costume. GetReward picks a single reward by fixed priority. The
 * rows can be cached to and restored from ES2.
 */
using UnityEngine;

public class SubSceneDataManager : ScriptableObject
{
    static SubSceneDataManager _instance;

    [SerializeField] SubSceneData[] _data = new SubSceneData[0];

    static public int GetDataIdAtIndex(SubSceneData data, int index)
    {
        // Slots 0 to 3 map to ssCreatureId1 to ssCreatureId4. Any other index gives -1.
        switch (index)
        {
            case 0: return data.ssCreatureId1;
            case 1: return data.ssCreatureId2;
            case 2: return data.ssCreatureId3;
            case 3: return data.ssCreatureId4;
        }
        return -1;
    }
    static public SubSceneItemType isCostume(SubSceneData data, int index)
    {
        // Casts the slot's condition type to SubSceneItemType. Any index outside 0 to 3 gives
        // None.
        switch (index)
        {
            case 0: return (SubSceneItemType) data.ssConditionType1;
            case 1: return (SubSceneItemType) data.ssConditionType2;
            case 2: return (SubSceneItemType) data.ssConditionType3;
            case 3: return (SubSceneItemType) data.ssConditionType4;
        }
        return SubSceneItemType.None;
    }

    public int needLordCostume(SubSceneData subData) {
        // Checks the four slots in order and returns the first Costume slot whose costume belongs
        // to the lord, or -1.
        for (int i = 0; i < 4; i++)
        {
            if (SubSceneDataManager.isCostume(subData, i) == SubSceneItemType.Costume) {
                int costumeDataId = SubSceneDataManager.GetDataIdAtIndex(subData, i);
                // The slot ID goes through DataFunc.ConvertDecToHex before it is used as a
                // costumeId.
                costumeDataId = DataFunc.ConvertDecToHex(costumeDataId);
                if (isLordCostume(costumeDataId)) {
                    return i;
                }
            }
        }
        return -1;
    }

    private bool isLordCostume(int dataId) {
		// Finds the costume row by its costumeId field, then asks GameRule whether that row's
		// creatureId is a lord table ID.
		CostumeData costumeData = CostumeDataManager.GetDataWithValue((int)CostumeData.FieldIndex.costumeId, dataId);
        int creatureId = costumeData.creatureId;
        return GameRule.instance.IsLordTableID(costumeData.creatureId);
    }
    
    static public void GetReward(SubSceneData data, out RewardType type, out int value)
    {
        // Priority runs gold, lord EXP, cash, then equipment, and the first valid field wins. A
        // row with valid gold and cash yields only Gold. A row with only cash yields RedRuby with
        // that amount.
        if (Global.IsValidValue(data.ssRewardGold))
        {
            type = RewardType.Gold;
            value = data.ssRewardGold;
            return;
        }

        if (Global.IsValidValue(data.ssRewardPlayerexp))
        {
            type = RewardType.LordEXP;
            value = data.ssRewardPlayerexp;
            return;
        }

        if (Global.IsValidValue(data.ssRewardCash))
        {
            type = RewardType.RedRuby;
            value = data.ssRewardCash;
            return;
        }

        if (Global.IsValidValue(data.ssRewardEquip))
        {
            type = RewardType.Equipment;
            value = data.ssRewardEquip;
            return;
        }

        // When no reward field is valid, None with -1 is reported.
        type = RewardType.None;
        value = -1;
    }
    
    static public int GetIndex(SubSceneData findData)
    {
        int count = 0;
        // Returns the position of the first row with the same subsceneId, or -1. The count follows
        // the foreach order, which is the array order.
        foreach (SubSceneData data in instance.data)
        {
            if (findData.subsceneId == data.subsceneId)
            {
                return count;
            }
            count++;
        }

        return -1;
    }

    public SubSceneData[] data 
    {
        get { return _data; }
    }

    public static SubSceneDataManager instance 
    { 
        get 
        {
            return LoadInstance();
        } 
    }

    static SubSceneDataManager LoadInstance()
    {
        if (_instance == null)
        {
			// The configured language is tried first. If its asset does not load, Chinese_CN is
			// used.
			_instance = CreateInstanceWithLanguage( GameConfig.instance.language );
            if (_instance == null)
            {
				_instance = CreateInstanceWithLanguage( VALRITOLanguage.Chinese_CN );
            }

            // Pairs with the unsubscribe in OnUnload, so each loaded instance is registered once.
            if (_instance != null)
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }

        return _instance;
    }

    static SubSceneDataManager CreateInstanceWithLanguage( VALRITOLanguage language )
	{
        // Chinese_CN uses the base asset name. Other languages append the enum name to it.
        string assetName = ( language == VALRITOLanguage.Chinese_CN ) ? "subscenedata_cn" : "subscenedata_cn" + language.ToString();

        // データをアセットバンドルから検索し、なければリソースフォルダから探す
        string filePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetName, false);
        return ResourceManager.LoadResourceFromAssetBundle<SubSceneDataManager>(filePath, assetName, false);
	}

    public static SubSceneData GetData(int id)
    {
        // First row whose subsceneId equals id, or null.
        foreach (SubSceneData data in instance.data)
        {
            if (data.subsceneId == id)
            {
                return data;
            }
        }

        return null;
    }

    public static SubSceneData GetDataAtIndex(int index)
    {
        // Out-of-range indexes give null.
        if (index >= 0	&& index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    /// <summary>
    /// CSV内の指定したフィールドから value の値を検索する
    /// </summary>
    /// <param name="fieldNo"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static SubSceneData GetDataWithValue(int fieldNo, object value)
    {
        foreach (SubSceneData data in instance.data)
        {
            object compData = data.GetValueAtIndex(fieldNo);

            // Compares string forms of the field value and value.
            if (compData.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            // Null entries are skipped, and -1 is returned when nothing matches.
            if (instance.data[i] == null)
            {
                continue;
            }

            object compData = instance.data[i].GetValueAtIndex(fieldNo);

            if (compData.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

	/// <summary>
	/// 言語変更時にデータを破棄する
	/// </summary>
	void OnUnload()
	{
        if (_instance != null)
        {
		    // The old instance is unsubscribed and dropped before unused assets are released.
		    EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
		    _instance = null;
		    Resources.UnloadUnusedAssets();
        }
        
		// Reloading reads the current language again and subscribes the new instance.
		LoadInstance();
	}

    // データのキャッシュ保存
    public void SaveDataCache()
    {
        // Stores the rows as JSON text under the fixed cache name.
        string text = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();
        ES2.Save<string>(text, fileName);
    }

    // データのキャッシュ読み込み
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // Without a cache file the rows stay unchanged.
        if ( !ES2.Exists(fileName) )
        {
			return;
        }

        string text = ES2.Load<string>(fileName);
        // Overwrites the whole row array with the cached rows.
        _data = UtilFunc.JsonDeserialize<SubSceneData[]>(text);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    // キャッシュ保存用のファイル名
    string GetCacheFileName()
    {
        // Save, load and the existence check share this name.
        string fileName = "SubSceneData" + "_CN";

        return fileName;
    }
}
