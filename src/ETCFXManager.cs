/*
 * Holds the table of effect rows as a ScriptableObject loaded from an asset bundle and resolves
 * effect ids to prefab names. The integer value of an EffectId is used as the row index, so the
 * enum order must match the row order. Lazy loading, the field lookups and the ES2 JSON cache
 * follow the same pattern as CooperationGradeManager.
 */
using UnityEngine;

public class ETCFXManager : ScriptableObject
{
	#region static define.
	
	private static ETCFXManager _instance;
	public static string GetEffectPrefabName(EffectId effectId) {
		ETCFX retval = GetDataAtIndex((int)effectId);
		if(retval != null)
		{
			return retval.prefab;
		}
		return null;        
	}
	
	/// <summary>
	/// Returns null when the row is missing or its prefab name is empty. Otherwise it joins
	/// EffectManager.EffectPath and the prefab name with a slash; for example, path "FX" and prefab
	/// "Hit" give "FX/Hit".
	/// </summary>
	public static string GetEffectPrefabNameWithPath(EffectId effectId) {
		string retval = ETCFXManager.GetEffectPrefabName(effectId);
		if(string.IsNullOrEmpty(retval))
		{
			return null;
		}
		return string.Format("{0}/{1}", EffectManager.EffectPath, retval);
	}
	
	#endregion
	
	#region declare.
	
	[SerializeField] ETCFX[]  _data	= new ETCFX[0];
	
	#endregion
	
	#region property.
	
	public ETCFX[] data
	{
		get { return _data; }
	}

	public static ETCFXManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
	
	#endregion
	
	#region instance methods.
	
	/// <summary>
	/// Loads only while _instance is null, so a failed load is tried again on the next access of
	/// instance.
	/// </summary>
	static ETCFXManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "etcfx_cn", false);

            _instance = ResourceManager.LoadResourceFromAssetBundle<ETCFXManager>(assetBundlePath, "etcfx_cn", false);
        }

        return _instance;
    }
	
	public static ETCFX GetDataAtIndex(int index) {
		ETCFX[] all = instance.data;
		
		if(index >= 0 && index < all.Length)
            return all[index];
		
		return null;
	}
	
	/// <summary>
	/// Compares string forms of the field and the value, and returns the first matching row or
	/// null.
	/// </summary>
	public static ETCFX GetDataWithValue(int fieldNo, object value) {
		ETCFX[] all = instance.data;
		
		foreach(ETCFX each in all) {
			object current = each.GetValueAtIndex(fieldNo);
			if(current.ToString() == value.ToString()) {
				return each;	
			}
		}
		
		return default(ETCFX);
	}
    
    /// <summary>
    /// Skips null rows and returns -1 when no row's field matches by string form.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        ETCFX[] all = instance.data;

        for (int i = 0; i < all.Length; ++i)
        {
            ETCFX each = all[i];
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
	
	#endregion
	
	#region DataIO.
	
	/// <summary>
	/// Writes the current rows as JSON under a fixed ES2 key. LoadDataCache reads the same key back
	/// into _data.
	/// </summary>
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
        _data = UtilFunc.JsonDeserialize<ETCFX[]>(jsonStr);
    }
    
    public bool IsHaveDataCache()
    {
        string fileId = this.GetCacheFileName();
        return ES2.Exists(fileId);
    }

    string GetCacheFileName()
    {
        string fileId = string.Format("ETCFX_CN");
        
        return fileId;
    }
    
    #endregion
}
