/*
 * Holds a table of creature rebirth rows and answers lookups by rebirth count, creature ID, array
 * index or the string form of any field. Every static lookup reads through the instance property,
 * which loads the asset on first use and reuses it afterwards. Searches are linear and return the
 * first match. The row array can also be written to an ES2 string cache and read back from it
 * under one fixed file name.
 */
using UnityEngine;

public class CreatureRebirthManager : ScriptableObject
{
    /// <summary>
    /// Shared loaded asset. It stays null until first read through instance, then is reused.
    /// </summary>
    static CreatureRebirthManager _instance;

    /// <summary>
    /// Starts as an empty array, so searches over a newly created instance find nothing.
    /// </summary>
    [SerializeField] CreatureRebirth[] _data = new CreatureRebirth[0];

    /// <summary>
    /// Looks for grade rebirthCount + 1 with an exact creatureId match, so rebirthCount 0 searches
    /// grade 1 and rebirthCount 2 searches grade 3. Returns null when no row has both.
    /// </summary>
    public static CreatureRebirth GetRebirthData(int rebirthCount, int creatureID)
    {
        int grade = rebirthCount + 1;

        foreach (CreatureRebirth data in instance.data)
        {
            if (data.grade != grade)
            {
                continue;
            }

            if (data.creatureId != creatureID)
            {
                continue;
            }

            return data;
        }

        return null;
    }

    /// <summary>
    /// Matches creatures through GameRule.IsSameCreature rather than exact equality. Count 0 needs
    /// grade 1 and returns creatureId. Any other count needs grade equal to the count and returns
    /// creatureId2, so counts 0 and 1 both read grade 1 rows but return different fields. Returns
    /// -1 when nothing matches.
    /// </summary>
    public static int GetCreatureIDAsRebirth(int rebirthCount, int creatureID)
    {
        foreach (CreatureRebirth data in instance.data)
        {
            if (GameRule.IsSameCreature(data.creatureId, creatureID))
            {
                if (rebirthCount == 0)  //0回目は段階が1として来るので
                {
                    if (data.grade == rebirthCount + 1)
                    {
                        return data.creatureId;
                    }
                }
                else
                {
                    if (data.grade == rebirthCount)
                    {
                        return data.creatureId2;
                    }
                }
            }
        }

        return -1;
    }
    
    /// <summary>
    /// Maps index 0 to 2 onto the three material monster fields. Any other index gives -1.
    /// </summary>
    public static int GetMaterialIDAtIndex(CreatureRebirth data, int index)
    {
        switch (index)
        {
            case 0: return data.monsterId1;
            case 1: return data.monsterId2;
            case 2: return data.monsterId3;
        }
        return -1;
    }

    public CreatureRebirth[] data 
    {
        get { return _data; }
    }

    public static CreatureRebirthManager instance 
    { 
        get 
        {
            // Each read goes through LoadInstance, so the first access performs the asset load.
            return LoadInstance();
        } 
    }

    static CreatureRebirthManager LoadInstance()
    {
        // Loads only while the cache is null. A load that returns null is tried again on the next
        // access.
        if (_instance == null)
        {
            // データをアセットバンドルから検索し、なければリソースフォルダから探す
            string filePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creaturerebirth_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<CreatureRebirthManager>(filePath, "creaturerebirth_cn", false);
        }

        return _instance;
    }

    public static CreatureRebirth GetData(int id)
    {
        // Matches creatureId only and ignores grade, returning the first such row or null.
        foreach (CreatureRebirth data in instance.data)
        {
            if (data.creatureId == id)
            {
                return data;
            }
        }

        return null;
    }

    public static CreatureRebirth GetDataAtIndex(int index)
    {
        // Out-of-range indexes, negatives included, give null instead of throwing.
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
    public static CreatureRebirth GetDataWithValue(int fieldNo, object value)
    {
        foreach (CreatureRebirth data in instance.data)
        {
            object compData = data.GetValueAtIndex(fieldNo);

            // Compares string forms, so an int 5 and a string "5" count as equal.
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
            // Null entries are skipped. The result is the array position of the first match, or
            // -1.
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
        // Serializes the whole row array to JSON text, which LoadDataCache reads back from the
        // same file name.
        string text = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();
        ES2.Save<string>(text, fileName);
    }

    // データのキャッシュ読み込み
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // With no cache file the current rows are left as they are.
        if ( !ES2.Exists(fileName) )
        {
			return;
        }

        string text = ES2.Load<string>(fileName);
        // Replaces the whole array. When called on the shared instance, every static lookup then
        // reads the cached rows.
        _data = UtilFunc.JsonDeserialize<CreatureRebirth[]>(text);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        // Uses the same existence check as LoadDataCache.
        return ES2.Exists(fileName);
    }

    // キャッシュ保存用のファイル名
    string GetCacheFileName()
    {
        // Fixed name, so save, load and the existence check use the same file.
        string fileName = "CreatureRebirth" + "_CN";

        return fileName;
    }
}
