/*
 * Holds intimacy rows that tie a creature to up to three partner creatures, each with a dialogue
 * line. The table is loaded per game language. LoadInstance tries the configured language, falls
 * back to Chinese_CN and subscribes OnUnload to the language-change event. OnUnload drops the
 * instance, unloads unused assets and loads again. Partner lookups convert IDs between character
 * types through GameRule. AreTheyIntimacyRelationship can gate the second and third partners on a
 * player helper's learn-skill table. The rows can be cached to and restored from ES2.
 */
using UnityEngine;

public class IntimacyDataManager : ScriptableObject
{
    static IntimacyDataManager _instance;

    [SerializeField] IntimacyData[] _data = new IntimacyData[0];

    public static int GetCreatureIDAtIndex(int creatureID, int index)
    {
        // GetData matches creatureId exactly, so the ID is first converted to its GAMES form.
        int gamesId = GameRule.GetCreatureID(creatureID, (int)CharaType.GAMES);

        IntimacyData data = GetData(gamesId);
        if (null == data)   //無ければ 亜人
        {
            return -1;
        }

        int reValue = -1;

        // Index 0 to 2 picks loveC1 to loveC3. Any other index leaves -1.
        switch (index)
        {
            case 0: reValue = data.loveC1; break;
            case 1: reValue = data.loveC2; break;
            case 2: reValue = data.loveC3; break;
        }

        // Both an unknown index and a slot rejected by Global.IsInvalidValue give -1.
        if (Global.IsInvalidValue(reValue))
        {
            return -1;
        }

        // The stored partner ID is returned in its FRIENDLY form.
        return GameRule.GetCreatureID(reValue, (int)CharaType.FRIENDLY);
    }

    static public string GetCreatureDialogueAtID(IntimacyData data, int id)
    {
        // Checks the slots in order and returns the dialogue of the first matching one, or an
        // empty string. No ID conversion is done, so id must be in the stored form.
        if (data.loveC1 == id)
        {
            return data.dialogueC1;
        }

        if (data.loveC2 == id)
        {
            return data.dialogueC2;
        }

        if (data.loveC3 == id)
        {
            return data.dialogueC3;
        }

        return string.Empty;
    }

    static public bool AreTheyIntimacyRelationship(Character helper, Character coopHost)
    {
        // The mask clears the low four bits, so IDs that differ only there compare equal. For
        // example, 0x1234 and 0x123A both become 0x1230.
        int helperId = (int)(helper.data.id & 0xFFFFFFF0L);
        int hostId = (int)(coopHost.data.id & 0xFFFFFFF0L);

        LearnSkillTable learSkillTable = null;
        // Only player helpers get a learn-skill table. For any other helper it stays null, and
        // slots two and three count without a check.
        if (helper.characterType == CharacterType.Player)
        {
            // The checked level value and the helper's grade together select the table.
            int fixedValue = StatContainer.CheckLevelErrorAndGetFixedValue(helper.data);

            learSkillTable = LearnSkillTableManager.instance.GetLearnSkillTable(helper.data.grade, fixedValue);
        }

        // A host in slot one always qualifies. Slots two and three follow the table's loveC2 and
        // loveC3 flags when a table exists. Once the helper's first row is found the loop stops,
        // so later rows for the same helper are not examined.
        for (int i = 0; i < instance.data.Length; i++ )
        {
            IntimacyData data = GetDataAtIndex(i);
            if (helperId == data.creatureId)
            {
                if ( hostId == data.loveC1 )
                {
                    return true;
                }
                
                if ( hostId == data.loveC2 )
                {
                    if (null != learSkillTable)
                    {
                        return learSkillTable.loveC2;
                    }
                    return true;
                }

                if ( hostId == data.loveC3 )
                {
                    if (null != learSkillTable)
                    {
                        return learSkillTable.loveC3;
                    }
                    return true;
                }

                //2択では無いため
                break;
            }
        }

        //ありえないが意味のない判定は返させない
        return false;
    }

    public IntimacyData[] data 
    {
        get { return _data; }
    }

    public static IntimacyDataManager instance 
    { 
        get 
        {
            return LoadInstance();
        } 
    }

    static IntimacyDataManager LoadInstance()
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

    static IntimacyDataManager CreateInstanceWithLanguage( VALRITOLanguage language )
	{
        // Chinese_CN uses the base asset name. Other languages append the enum name, for example
        // "intimacydata_cn" + language.ToString().
        string assetName = ( language == VALRITOLanguage.Chinese_CN ) ? "intimacydata_cn" : "intimacydata_cn" + language.ToString();

        // データをアセットバンドルから検索し、なければリソースフォルダから探す
        string filePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetName, false);
        return ResourceManager.LoadResourceFromAssetBundle<IntimacyDataManager>(filePath, assetName, false);
	}

    public static IntimacyData GetData(int id)
    {
        // First row whose creatureId equals id, or null.
        foreach (IntimacyData data in instance.data)
        {
            if (data.creatureId == id)
            {
                return data;
            }
        }

        return null;
    }

    public static IntimacyData GetDataAtIndex(int index)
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
    public static IntimacyData GetDataWithValue(int fieldNo, object value)
    {
        foreach (IntimacyData data in instance.data)
        {
            object compData = data.GetValueAtIndex(fieldNo);

            // String comparison of the field value against value.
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
            // Null entries are skipped, and -1 means no match.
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
        // The old instance is unsubscribed and dropped before unused assets are released.
        if (_instance != null)
        {
		    EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
		    _instance = null;
		    Resources.UnloadUnusedAssets();
        }
        
		// Reloading reads GameConfig's language again and subscribes the new instance.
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
        // Missing cache leaves the current rows unchanged.
        if ( !ES2.Exists(fileName) )
        {
			return;
        }

        string text = ES2.Load<string>(fileName);
        // Replaces the whole row array with the cached rows.
        _data = UtilFunc.JsonDeserialize<IntimacyData[]>(text);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    // キャッシュ保存用のファイル名
    string GetCacheFileName()
    {
        // Save, load and the existence check share this one name.
        string fileName = "IntimacyData" + "_CN";

        return fileName;
    }
}
