/*
 * Holds per-monster rows with up to ten effect-immunity slots and turns them into colored display
 * text. GetEmmuneInfo reads the slots through GetEffectImmuneAtIndex, treating 255 as an empty
 * slot. It maps each filled slot to a localized name and returns the requested visible entry. Rows
 * load lazily and are reused through the instance property, and lookups are linear first-match
 * searches. The rows can be saved to and restored from an ES2 string cache.
 */
using UnityEngine;

public class PowerMonManager : ScriptableObject
{
    static PowerMonManager _instance;

    [SerializeField] PowerMon[] _data = new PowerMon[0];

    public static byte GetEffectImmuneAtIndex(PowerMon data, int index)
    {
		// A null row and any index outside 0 to 9 both give 255, the value GetEmmuneInfo skips as
		// empty.
		if (null == data)
		{
            return 255;
		}

        switch (index)
        {
            case 0: return data.effectImmune1;
            case 1: return data.effectImmune2;
            case 2: return data.effectImmune3;
            case 3: return data.effectImmune4;
            case 4: return data.effectImmune5;
            case 5: return data.effectImmune6;
            case 6: return data.effectImmune7;
            case 7: return data.effectImmune8;
            case 8: return data.effectImmune9;
            case 9: return data.effectImmune10;
        }
        return 255;
    }

    public static string GetEmmuneInfo(MonsterData monsterData, int index)
    {
        string emmuneEffect = string.Empty;
        // Counts only immunities that produced valid text, so index selects among visible entries.
        int curCount = 0;

        PowerMon powerMonData = PowerMonManager.GetData(monsterData.monsterId);
        if (null != powerMonData)
        {
            string emmuneString = string.Empty;
            // The loop bound comes from AbnormalityEffect.EffectImmuneNum, but only slots 0 to 9
            // are read.
            for (int immuIndex = 0; immuIndex < (int)AbnormalityEffect.EffectImmuneNum; ++immuIndex)
            {
                if (immuIndex >= 10)
                    continue; // 表示不要

                byte abNormal = PowerMonManager.GetEffectImmuneAtIndex(powerMonData, immuIndex);
                if (abNormal == 255)
                {
                    continue;
                }

                // The stored byte is cast to SkillEffectType to fetch its localized name.
                emmuneString = StringTableManager.GetString((SkillEffectType)abNormal);

                // Slots without valid text do not advance the count. With slots 3, 255 and 7 and
                // both names valid, index 1 returns the name for 7.
                if (Global.IsValidValue(emmuneString))
                {
                    if (curCount == index)
                    {
                        // Wraps the name in a color tag closed by "[-]". The result stays empty
                        // when no entry reaches index.
                        emmuneEffect = string.Format("[ff5ad9]{0}[-]", emmuneString);
                        break;
                    }
        
                    ++curCount;
                }
            }
        }

        return emmuneEffect;
    }

    public static PowerMon GetData(int id, out int index)
    {
        // Same search as GetData(int) but also reports the position, giving -1 and null on a miss.
        for (int i = 0; i < instance.data.Length; i++)
        {
            PowerMon data = instance.data[i];
            if (data.monsterId == id)
            {
                index = i;

                return data;
            }
        }

        index = -1;
        return null;
    }

	public PowerMon[] data
    {
        get { return _data; }
    }

    public static PowerMonManager instance 
    { 
        get 
        {
            return LoadInstance();
        } 
    }

    static PowerMonManager LoadInstance()
    {
        // Loads only while the cache is null, so a failed load is tried again later.
        if (_instance == null)
        {
            // データをアセットバンドルから検索し、なければリソースフォルダから探す
            string filePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "powermon_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<PowerMonManager>(filePath, "powermon_cn", false);
        }

        return _instance;
    }

    public static PowerMon GetData(int id)
    {
        // First row whose monsterId equals id, or null.
        foreach (PowerMon data in instance.data)
        {
            if (data.monsterId == id)
            {
                return data;
            }
        }

        return null;
    }

    public static PowerMon GetDataAtIndex(int index)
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
    public static PowerMon GetDataWithValue(int fieldNo, object value)
    {
        foreach (PowerMon data in instance.data)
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

    // データのキャッシュ保存
    public void SaveDataCache()
    {
        // Stores the rows as JSON text that LoadDataCache can restore.
        string text = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();
        ES2.Save<string>(text, fileName);
    }

    // データのキャッシュ読み込み
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // Without a cache file the rows stay as they are.
        if ( !ES2.Exists(fileName) )
        {
			return;
        }

        string text = ES2.Load<string>(fileName);
        // Overwrites the whole row array with the cached rows.
        _data = UtilFunc.JsonDeserialize<PowerMon[]>(text);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    // キャッシュ保存用のファイル名
    string GetCacheFileName()
    {
        // Fixed name shared by save, load and the existence check.
        string fileName = "PowerMon" + "_CN";

        return fileName;
    }
}
