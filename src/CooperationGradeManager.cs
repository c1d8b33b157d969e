/*
 * Holds the cooperation-grade table as a ScriptableObject loaded from an asset bundle and exposes
 * static lookups over its rows. Every static accessor goes through instance, which loads the asset
 * on first use and tries again on the next access if the load returned null. GetOffenseFactor
 * reads a grade row's attack bonus and adds the caster's lord mastery bonus when GameRule finds
 * lord data for the caster. The DataIO methods copy the rows into an ES2 entry as JSON and can
 * replace the rows from that entry.
 */
using UnityEngine;

public class CooperationGradeManager : ScriptableObject
{
	#region static define.
	
	private static CooperationGradeManager _instance;

	/// <summary>
	/// cooperativeGrade is used directly as the row index. GetDataAtIndex returns null for a grade
	/// beyond the table, so the grade must lie within data. Example: a grade attack of 0.1 plus a
	/// lord bonus of 0.05 gives 0.15.
	/// </summary>
	public static float GetOffenseFactor(Character caster, byte cooperativeGrade)
    {
        CooperationGrade data = GetDataAtIndex(cooperativeGrade);
        
        float bonus = data.cooperationGradeAttack;

        // 로드 펫의 마스터리 보너스.
        LordData lordData = GameRule.instance.GetProperLordData(caster.data);
        if (lordData != null)
        {
            bonus += lordData.lordMasteryPower.coOpGradeAttackLordBonus;
        }

        return bonus;
    }
	
	#endregion
	
	#region declare.
	
	[SerializeField] CooperationGrade[]  _data	= new CooperationGrade[0];
	
	#endregion
	
	#region property.
	
	public CooperationGrade[] data
	{
		get { return _data; }
	}

	public static CooperationGradeManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
	
	#endregion
	
	#region instance methods.
	
	static CooperationGradeManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "cooperationgrade_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<CooperationGradeManager>(assetBundlePath, "cooperationgrade_cn", false);
        }

        return _instance;
    }
	
	/// <summary>
	/// Gives null instead of throwing for any negative or too-large index.
	/// </summary>
	public static CooperationGrade GetDataAtIndex(int index) {
		CooperationGrade[] all = instance.data;
		
		if(index >= 0 && index < all.Length)
            return all[index];
		
		return null;
	}
	
	/// <summary>
	/// Rows are matched by comparing string forms, so an int 3 matches a field holding either 3 or
	/// "3". The first match is returned, or null when no row matches.
	/// </summary>
	public static CooperationGrade GetDataWithValue(int fieldNo, object value) {
		CooperationGrade[] all = instance.data;
		
		foreach(CooperationGrade each in all) {
			object current = each.GetValueAtIndex(fieldNo);
			if(current.ToString() == value.ToString()) {
				return each;	
			}
		}
		
		return default(CooperationGrade);
	}
    
    /// <summary>
    /// Uses the same string comparison as GetDataWithValue but returns the row's position. It skips
    /// null rows and gives -1 when nothing matches.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CooperationGrade[] all = instance.data;

        for (int i = 0; i < all.Length; ++i)
        {
            CooperationGrade each = all[i];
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
	
	public void SaveDataCache()
    {
        string jsonStr = UtilFunc.JsonSerialize(_data);
        string fileId = this.GetCacheFileName();

        ES2.Save<string>(jsonStr, fileId);
    }

    /// <summary>
    /// Does nothing when no cache entry exists. Otherwise it replaces the asset's rows with the
    /// deserialized array, and every later lookup sees those rows.
    /// </summary>
    public void LoadDataCache() 
    {
        string fileId = this.GetCacheFileName();
        if (!ES2.Exists(fileId))
            return;

        string jsonStr = ES2.Load<string>(fileId);
        _data = UtilFunc.JsonDeserialize<CooperationGrade[]>(jsonStr);
    }
    
    public bool IsHaveDataCache()
    {
        string fileId = this.GetCacheFileName();
        return ES2.Exists(fileId);
    }

    /// <summary>
    /// The key is constant, so each save overwrites the single cached copy.
    /// </summary>
    string GetCacheFileName()
    {
        string fileId = string.Format("CooperationGrade_CN");
        
        return fileId;
    }
    
    #endregion
}
