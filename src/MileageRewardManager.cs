/*
 * Holds the mileage reward tiers, each needing a point total, and reads the player's current
 * mileage from the inventory. The grade lookups sort the shared data array in place by
 * neededPoint, ascending, before indexing. After any such call the array order, and with it
 * GetDataAtIndex and GetIndexWithValue, follows the thresholds. The singleton loads lazily with a
 * Chinese_CN fallback and reloads through OnUnload when the language changes. The cache methods
 * round-trip the rows as JSON via ES2.
 */
using UnityEngine;

[System.Serializable]
public class MileageReward
{
    public int    rewardId;
    public int    title;
    public string value01;
    public int    value02;
    public int    value03;
    public int    value04;
    public int    neededPoint;
    
    public object GetValueAtIndex(int fieldNo)
    {
        switch (fieldNo)
        {
        case 0:  return  this.rewardId;
        case 1:  return  this.title;
        case 2:  return  this.value01;
        case 3:  return  this.value02;
        case 4:  return  this.value03;
        case 5:  return  this.value04;
        case 6:  return  this.neededPoint;
        default: return  0;
        }
    }
}


public class MileageRewardManager : ScriptableObject
{
    /// <summary>
    /// Not saved with the asset, so each loaded instance starts at -1.
    /// </summary>
    [System.NonSerialized]
    public int preMileage = -1;
    
    public int currentMileage
    {
        get 
        {
            // Recomputed on every read from the inventory count of one fixed item id; nothing is
            // stored here.
            return InventoryItemManager.instance.GetItemCount(2424833); 
        }
    }
    
    /// <summary>
    /// Returns the points needed for the zero-based grade after sorting. For example, thresholds
    /// 300, 100 and 200 sort to 100, 200, 300, so grade 1 gives 200 and grade 3 gives -1. A
    /// negative grade is not checked and throws IndexOutOfRangeException. Array.Sort is unstable,
    /// so tiers with equal thresholds may swap places.
    /// </summary>
    public int GetMaxMileage( int grade )
    {
        System.Array.Sort<MileageReward>( this.data, delegate( MileageReward element1, MileageReward element2 )
        {
            return element1.neededPoint.CompareTo(element2.neededPoint);
        });

        if(grade >= data.Length)
        {
            return -1;
        }

        return this.data[grade].neededPoint;
    }

    /// <summary>
    /// Same sort and index as GetMaxMileage, but returns the whole row, or null when grade is past
    /// the last tier.
    /// </summary>
    public MileageReward GetMileageReward( int grade )
    {
        System.Array.Sort<MileageReward>( this.data, delegate( MileageReward element1, MileageReward element2 )
        {
            return element1.neededPoint.CompareTo(element2.neededPoint);
        });
        
        if(grade >= data.Length)
        {
            return null;
        }

        return data[grade];
    }

    /// <summary>
    /// Returns the first row whose value01 string equals the argument, or null.
    /// </summary>
    public MileageReward GetMileageReward( string value_01 )
    {
        return System.Array.Find<MileageReward>( this.data, delegate ( MileageReward element ) 
        {
            UnityEngine.Debug.LogError(element.value01);
            return element.value01 == value_01;
        } );
    }

    public MileageReward[] data
    {
        get{ return _data; }
    }
    
    [SerializeField]
    private MileageReward[] _data = new MileageReward[0];
    
    static MileageRewardManager _instance;
    
    public static MileageRewardManager instance
    {
        get { return LoadInstance(); }
    }
    
    private static MileageRewardManager LoadInstance()
    {
        if (null == _instance)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (null == _instance)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
            
            if (null != _instance)
            {
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }
        return _instance;
    }
    
    private static MileageRewardManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese_CN uses mileagereward_cn, and other languages append their enum member name. If
        // that asset is missing, LoadInstance retries with Chinese_CN.
        string resourceFileName = (language == VALRITOLanguage.Chinese_CN)? "mileagereward_cn" : "mileagereward_cn" + language;
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", resourceFileName, false);
        return ResourceManager.LoadResourceFromAssetBundle<MileageRewardManager>(assetBundlePath, resourceFileName, false );
    }

    public static MileageReward GetData(int id)
    {
        foreach (MileageReward data in instance.data)
        {   
            if (data.rewardId == id)
            {
                return data;
            }   
        }       
        return null;
    }

    public static MileageReward GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return  instance.data[index];
        }
        
        return null;
    }

    public static MileageReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (MileageReward data in instance.data)
        {   
            object dataValue = data.GetValueAtIndex(fieldNo);        
            if (dataValue.ToString() == value.ToString())
            {
                return data;
            }   
        }       
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        MileageReward[] datas = instance.data;    
        for (int i=0; i<datas.Length; ++i)
        {
            if (null == datas[i])
                continue;   
            object dataValue = datas[i].GetValueAtIndex(fieldNo);
            if (dataValue.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Unsubscribes and clears before reloading so the handler stays attached only to the current
    /// instance. preMileage on the new instance starts again at -1.
    /// </summary>
    void OnUnload()
    {
        if (null != _instance)
        {
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }
        LoadInstance();
    }

    // Save & Load Cache Datas
    //////////////////////////////////////////////////////////////////////////
    public void SaveDataCache()
    {
        string dataJson = UtilFunc.JsonSerialize( _data );
        string fileName = GetCacheFileName();
        ES2.Save<string>( dataJson, fileName );
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if( !ES2.Exists( fileName ) ) return;

        string dataJson = ES2.Load<string>( fileName );
        _data = UtilFunc.JsonDeserialize<MileageReward[]>( dataJson );
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists( fileName );
    }

    string GetCacheFileName()
    {
        string fileName = "MileageReward_CN";
        return fileName;
    }
}
