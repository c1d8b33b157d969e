/*
 * Holds the Comment rows of one data table as a lazily loaded singleton asset, and offers static
 * lookups that scan the rows in order. The instance property loads the asset for the configured
 * language and falls back to the Chinese table. It also subscribes to the language-change event,
 * so the table is dropped and loaded again when the language changes. Separately, the rows can be
 * written to and read back from a JSON string saved through ES2 under a fixed key.
 */
using UnityEngine;

using System.Collections.Generic;

public class CommentManager : ScriptableObject
{
    /// <summary>
    /// Cached singleton; null until the first access and again briefly while OnUnload swaps
    /// languages.
    /// </summary>
    private static CommentManager _instance = null;

    [SerializeField]
    private Comment[] _data = new Comment[0];
    public Comment[] data
    {
        get { return _data; }
    }

    //Return a valid final instance.
    public static CommentManager instance
    {
        // Every read goes through LoadInstance, so the asset is loaded on first use and reloaded
        // after OnUnload clears the cache.
        get { return LoadInstance(); }
    }
    private static CommentManager LoadInstance()
    {
        // Loads only when nothing is cached; if both the configured-language and the Chinese asset
        // fail, null is returned and the next access tries again.
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            // Fallback to the Chinese table when no asset exists for the configured language.
            if (_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

            if (_instance != null)
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
        return _instance;
    }
    private static CommentManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese uses the base name; any other language appends the enum member's name, so a
        // member named X gives "comment_cnX".
        string name = language == VALRITOLanguage.Chinese_CN ? "comment_cn": "comment_cn" + language;
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false);

        return ResourceManager.LoadResourceFromAssetBundle<CommentManager>(assetBundlePath, name, false);
    }

    /// <summary>
    /// Returns the first row whose creatureNo equals id and whose creatureFace equals faceIndex (1
    /// when omitted), or null if none match.
    /// </summary>
    public static Comment GetDataAtid(int id ,int faceIndex = 1)
    {
        for (int i = 0; i < CommentManager.instance.data.Length; ++i)
        {
            Comment tableItem = CommentManager.instance.data[i];

            if (tableItem.creatureNo == id && tableItem.creatureFace == faceIndex)
                return tableItem;
        }

        return null;
    }

    public static List<Comment> GetDataListAdId(int id, int faceIndex = 1)
    {
        List<Comment> result = new List<Comment>();
        // Collects every row whose creatureNo equals id, in table order; the list is empty, never
        // null, when nothing matches.
        for (int i = 0; i < CommentManager.instance.data.Length; ++i)
        {
            Comment tableItem = CommentManager.instance.data[i];

            if (tableItem.creatureNo == id)
                result.Add(tableItem);
        }
        return result;
    }

    public static Comment GetDataAtIndex(int index)
    {
        // Bounds check turns an out-of-range index, including any negative one, into null instead
        // of an exception.
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }
    public static Comment GetDataWithValue(int fieldNo, object value)
    {
        foreach (Comment item in instance.data)
        {
            if (item == null)
                continue;
            object itemCompare = item.GetValueAtIndex(fieldNo);

            // Comparing ToString results lets a boxed int argument match a field stored as another
            // numeric type, where boxed Equals would fail; e.g. 5 and (byte)5 both give "5".
            if (itemCompare != null && itemCompare.ToString() == value.ToString())
                return item;
        }
        return null;
    }
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        int iIndex = 0;
        // The counter advances for null entries too, so the returned value is the row's real
        // position in data; -1 means no match.
        foreach (Comment item in instance.data)
        {
            if(item == null)
            {
                ++iIndex;
                continue;
            }
            object itemCompare = item.GetValueAtIndex(fieldNo);

            if (itemCompare != null && itemCompare.ToString() == value.ToString())
                return iIndex;

            ++iIndex;
        }
        return -1;
    }
    private void OnUnload()
    {
        if (_instance != null)
        {
            // The handler is removed before the cache is cleared, since after nulling
            // _instance.OnUnload can no longer be referenced and the old asset would stay
            // subscribed.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            // Frees the released table asset before the replacement is loaded.
            Resources.UnloadUnusedAssets();
        }
        // Reloads at once, which picks the new language and subscribes the new instance.
        LoadInstance();
    }

    #region Cache Data
    public void SaveDataCache()
    {
        // Serializes the whole row array to JSON and stores the string through ES2.
        string dataFile = UtilFunc.JsonSerialize(_data);

        string filename = GetCacheFileName();

        ES2.Save(dataFile, filename);
    }

    public void LoadDataCache()
    {
        string filename = GetCacheFileName();

        // Without a saved cache the rows loaded from the asset are kept unchanged.
        if (false == ES2.Exists(filename))
            return;

        string dataFile = ES2.Load<string>(filename);

        // Replaces the rows wholesale with the cached copy.
        _data = UtilFunc.JsonDeserialize<Comment[]>(dataFile);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();

        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        // Fixed ES2 key; the same key is used whatever language is loaded.
        string filename = "Comment_CN";
        return filename;
    }
    #endregion
}
