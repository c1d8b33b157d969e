/*
 * Loads the consecutive-buff table from an asset bundle on first use and keeps it in a static
 * field, then answers lookups by skill id, array position or the string form of a field.
 * GetSkillId works per buff type. It first clamps the requested streak count down to the highest
 * consecutiveNo listed for that type, then returns the skill id of the row holding that number.
 * SaveDataCache and LoadDataCache round-trip the row array as JSON under a fixed name through ES2.
 * LoadDataCache swaps in the cached rows only when that file exists.
 */
using UnityEngine;


public class ConsecutiveBuffManager : ScriptableObject  {

	/// <summary>
	/// Filled lazily by LoadInstance. If the bundle load returns null, it stays null and every
	/// later access tries the load again.
	/// </summary>
	private static ConsecutiveBuffManager _instance = null;
	[SerializeField]
	private ConsecutiveBuff[] _data = new ConsecutiveBuff[]{};

	public ConsecutiveBuff[] data{
		get { return this._data; }
	}

	public static ConsecutiveBuffManager instance{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// The path and the asset name both come from the same "consecutivebuff_cn" table name.
	/// </summary>
	private static ConsecutiveBuffManager LoadInstance() {
		if(_instance == null) {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "consecutivebuff_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<ConsecutiveBuffManager>(bundlePath, "consecutivebuff_cn", false);
        }
		return _instance;
	}

    /// <summary>
    /// Reads the data property of this object, unlike the static helpers, which go through
    /// instance.
    /// </summary>
    public int GetSkillId(ConsecutiveBuffType buffType, int consecutiveNo)
    {

        // First pass finds the top streak number for the buff type. With rows 1, 2 and 3 for a
        // type, a request of 5 is clamped to 3 and returns row 3's skillId.
        int maxConsecutiveNo = 0;
        for(int i = 0; i < data.Length;++i)
        {
            if( data[i].buffType == (byte)buffType && 
                data[i].consecutiveNo > maxConsecutiveNo )
            {
                maxConsecutiveNo = data[i].consecutiveNo;
            }
        }

        // Counts are only lowered here, never raised. A request of 0 or below the smallest listed
        // number finds no row and gives -1.
        if(consecutiveNo > maxConsecutiveNo)
        {
            consecutiveNo = maxConsecutiveNo;
        }

        for(int i = 0 ; i < data.Length ; ++i)
        {
            if (data[i].buffType == (byte)buffType &&
                data[i].consecutiveNo == consecutiveNo )
            {
                return data[i].skillId;
            }
        }

        // Also the result when the type has no rows at all: max stays 0, the request is clamped to
        // 0, and no row matches.
        return -1;
    }

	/// <summary>
	/// Matches on skillId and returns the first matching row, or null when none match.
	/// </summary>
	public static ConsecutiveBuff GetData(int id) {
		foreach(ConsecutiveBuff temp in instance.data) {
				if(temp.skillId == id) {
					return temp;
				}
		}

		return null;
	}

	public static ConsecutiveBuff GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}

	/// <summary>
	/// Compares string forms, so an int 5 and the string "5" are treated as equal. The first
	/// matching row in table order wins.
	/// </summary>
	public static ConsecutiveBuff GetDataWithValue(int fieldNo, object value) {
		foreach (ConsecutiveBuff temp in instance.data)
		{
		    object fieldData = temp.GetValueAtIndex(fieldNo);
		        
		    if (fieldData.ToString() == value.ToString()) {
		        return temp;
		    }
		}

		return null;
	}

	/// <summary>
	/// Returns the position of the first match, skipping null entries, or -1 when nothing matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value) {
        ConsecutiveBuff[] data = instance.data;
        for(int i=0;i<data.Length;++i) {
            ConsecutiveBuff temp = data[i];
            if(temp == null) {
                continue;
            }

            object fieldData = temp.GetValueAtIndex(fieldNo);
                
            if (fieldData.ToString() == value.ToString()) {
                return i;
            }
		}

		return -1;
	}

    /// <summary>
    /// Serializes whatever _data holds now, whether it came from the bundle or from an earlier
    /// LoadDataCache.
    /// </summary>
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save<string>(jsonString, fileName);
    }

    /// <summary>
    /// With no cache file, the existing rows are left untouched.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonString = ES2.Load<string>(fileName);
        this._data = UtilFunc.JsonDeserialize<ConsecutiveBuff[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "ConsecutiveBuff_CN";
        return fileName;
    }
}
