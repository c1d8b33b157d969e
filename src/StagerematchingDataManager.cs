/*
 * Loads the stage rematching table from an asset bundle once and keeps it in a static field.
 * GetRematchingProductId turns a rematch count into a shop product id. It clamps the count to the
 * highest stagerematchingNo in the table, then returns the shopId of the row with that number.
 * Rows can also be found by shopId, by position or by a field's string form, and they can be
 * cached as JSON through ES2.
 */
using UnityEngine;


public class StagerematchingDataManager : ScriptableObject  {

	private static StagerematchingDataManager _instance = null;
	[SerializeField]
	private StagerematchingData[] _data = new StagerematchingData[]{};

	public StagerematchingData[] data{
		get { return this._data; }
	}

	public static StagerematchingDataManager instance{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// A null load is retried on every access.
	/// </summary>
	private static StagerematchingDataManager LoadInstance() {
		if(_instance == null) {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "stagerematchingdata_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<StagerematchingDataManager>(bundlePath, "stagerematchingdata_cn", false);
        }
		return _instance;
	}

    /// <summary>
    /// Uses this object's data, while the static helpers use instance.
    /// </summary>
    public int GetRematchingProductId(int rematchingCount)
    {
        // With rows numbered 1 to 5, a count of 8 is clamped to 5 and returns row 5's shopId. An
        // empty table leaves the maximum at 0.
        int maxRematchingNo = 0;
        for(int i = 0; i < data.Length;++i)
        {
            if( data[i].stagerematchingNo > maxRematchingNo )
            {
                maxRematchingNo = data[i].stagerematchingNo;
            }
        }

        // Counts are only lowered. A count below every listed number finds no row and yields -1.
        if(rematchingCount > maxRematchingNo)
        {
            rematchingCount = maxRematchingNo;
        }

        for(int i = 0 ; i < data.Length ; ++i)
        {
            if (data[i].stagerematchingNo == rematchingCount)
            {
                return data[i].shopId;
            }
        }

        return -1;
    }

	/// <summary>
	/// Looks up by shopId and returns the first matching row, or null.
	/// </summary>
	public static StagerematchingData GetData(int id) {
		foreach(StagerematchingData temp in instance.data) {
				if(temp.shopId == id) {
					return temp;
				}
		}

		return null;
	}

	public static StagerematchingData GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}

	/// <summary>
	/// Compares string forms, and the first matching row is returned.
	/// </summary>
	public static StagerematchingData GetDataWithValue(int fieldNo, object value) {
		foreach (StagerematchingData temp in instance.data)
		{
		    object fieldData = temp.GetValueAtIndex(fieldNo);
		        
		    if (fieldData.ToString() == value.ToString()) {
		        return temp;
		    }
		}

		return null;
	}

	/// <summary>
	/// First matching position among non-null rows, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value) {
        StagerematchingData[] data = instance.data;
        for(int i=0;i<data.Length;++i) {
            StagerematchingData temp = data[i];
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

    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save<string>(jsonString, fileName);
    }

    /// <summary>
    /// The rows are swapped only when the cache file exists.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonString = ES2.Load<string>(fileName);
        this._data = UtilFunc.JsonDeserialize<StagerematchingData[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "StagerematchingData_CN";
        return fileName;
    }
}
