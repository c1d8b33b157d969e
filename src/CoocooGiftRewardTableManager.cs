/*
 * Holds the gift reward rows for shops and loads them lazily from an asset bundle chosen by the
 * game language. The first access to instance tries the bundle for GameConfig.instance.language
 * and falls back to Chinese_CN. It also subscribes OnUnload to the language event, so a later
 * change drops the singleton and loads it again. Lookups scan the rows linearly. GetReward turns a
 * row's string values into numbers, and the cache methods round-trip the rows as JSON stored with
 * ES2.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class CoocooGiftRewardTable
{
    public int shopId;
    public int nameText;
    public int fontType;
    public string componentImage;
    public int rewardType;
    public int rewardResType;
    public string rewardValue01;
    public string rewardValue02;
    public string rewardValue03;
    public int limitType;
    public string startDate;
    public string endDate;
    public string desc01;
    public string desc02;

    /// <summary>
    /// Maps column numbers 0 to 13, in declaration order, to the boxed field value. Any other
    /// number returns a boxed int 0, so a generic search on an unknown column matches rows whose
    /// test value prints as 0.
    /// </summary>
    public object GetValueAtIndex(int fieldNo)
    {
        switch (fieldNo)
        {
        case 0:  return  this.shopId;
        case 1:  return  this.nameText;
        case 2:  return  this.fontType;
        case 3:  return  this.componentImage;
        case 4:  return  this.rewardType;
        case 5:  return  this.rewardResType;
        case 6:  return  this.rewardValue01;
        case 7:  return  this.rewardValue02;
        case 8:  return  this.rewardValue03;
        case 9:  return  this.limitType;
        case 10: return this.startDate;
        case 11: return this.endDate;
        case 12: return  this.desc01;
        case 13: return  this.desc02;
        default: return  0;
        }
    }

}



public class CoocooGiftRewardTableManager : ScriptableObject
{
    public CoocooGiftRewardTable[] data
    {
        get{ return _data; }
    }
    
    [SerializeField]
    private CoocooGiftRewardTable[] _data = new CoocooGiftRewardTable[0];
    
    /// <summary>
    /// Collects every row whose shopId and rewardType both match, in table order. The enum is
    /// compared by its integer value, and no match gives an empty list rather than null.
    /// </summary>
    public List<CoocooGiftRewardTable> GetDataByShopId( int shopId, CoocooGiftRewardType rewardType)
    {
        List<CoocooGiftRewardTable> findList = new List<CoocooGiftRewardTable>();

        for(int i = 0; i < this.data.Length; i++)
        {
            if(this.data[i].shopId == shopId
                && this.data[i].rewardType == (int)rewardType)
            {
                findList.Add(this.data[i]);
            }
        }

        return findList;
    }


    /// <summary>
    /// Returns only the first RENEW_REWARD row for the shop when several exist, or null when there
    /// is none.
    /// </summary>
    public CoocooGiftRewardTable GetRenewRewardByShopId(int shopId)
    {
        for(int i = 0; i < this.data.Length; i++)
        {
            if(this.data[i].shopId == shopId
                && this.data[i].rewardType == (int)CoocooGiftRewardType.RENEW_REWARD)
            {
                return this.data[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the first row with this shopId, whatever its reward type. descIndex 2 selects desc02
    /// and any other value, such as 0 or 1, selects desc01. An unknown shop gives an empty string.
    /// </summary>
    public string GetDescriptionByShopId(int shopId, int descIndex)
    {
        List<CoocooGiftRewardTable> findList = new List<CoocooGiftRewardTable>();

        for(int i = 0; i < data.Length; i++)
        {
            if(this.data[i].shopId == shopId)
            {
                if(descIndex == 2)
                {
                    return data[i].desc02;
                }
                else
                {
                    return data[i].desc01;
                }
            }
        } // for

        return string.Empty;
    }

    /// <summary>
    /// For Equipment, Monster, Gene, Item and Rune, rewardValue01 is a hex code converted into
    /// value1 and rewardValue02 is the count. For any other type rewardValue01 is the count, so
    /// values "500", "0", "0" yield count 500, value1 0 and value2 0. int.Parse throws
    /// FormatException on an empty or non-numeric string, so every column used must hold a number.
    /// </summary>
    public static void GetReward( CoocooGiftRewardTable data, out RewardType type, out int count, out int value1, out int value2 )
    {
        type = EnumFunctions.instance.GetRewardType( ( ServerResourceType )data.rewardResType );

        switch( type )
        {
            case RewardType.Equipment:
            case RewardType.Monster:
            case RewardType.Gene:
            case RewardType.Item:
            case RewardType.Rune:
                value1 = DataFunc.ConvertHexU32( data.rewardValue01 ); 
                count = int.Parse( data.rewardValue02 );
                value2 = int.Parse( data.rewardValue03 );
                break;
            default:
                count = int.Parse( data.rewardValue01 );
                value1 = int.Parse( data.rewardValue02 );
                value2 = int.Parse( data.rewardValue03 );
                break;
        }
    }

    static CoocooGiftRewardTableManager _instance;

    public static CoocooGiftRewardTableManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// The handler is added only after a successful load. If both bundles are missing, the property
    /// returns null and retries on the next access.
    /// </summary>
    private static CoocooGiftRewardTableManager LoadInstance()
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

    private static CoocooGiftRewardTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        const string resourceName = "coocoogiftrewardtable_cn";
        
        // Any language other than Chinese_CN appends its enum member name to the base name, for
        // both the bundle and the asset.
        string resourceFileName = (language == VALRITOLanguage.Chinese_CN)? "coocoogiftrewardtable_cn" : resourceName + language;
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", resourceFileName, false);
        return ResourceManager.LoadResourceFromAssetBundle<CoocooGiftRewardTableManager>(assetBundlePath, resourceFileName, false );
    }

    public static CoocooGiftRewardTable GetData(int id)
    {
        foreach (CoocooGiftRewardTable data in instance.data)
        {   
            if (data.shopId == id)
            {
                return data;
            }   
        }       
        return null;
    }

    public static CoocooGiftRewardTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return  instance.data[index];
        }
        
        return null;
    }

    public static CoocooGiftRewardTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (CoocooGiftRewardTable data in instance.data)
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
        CoocooGiftRewardTable[] datas = instance.data;    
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
    /// Unsubscribes before clearing so the old object is not called on the next change. It then
    /// asks Unity to free unreferenced assets and reloads, which subscribes the new instance.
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
        // Without a saved entry the asset's rows stay. Otherwise they are replaced wholesale, and
        // the key is the same for every language.
        if( !ES2.Exists( fileName ) ) return;

        string dataJson = ES2.Load<string>( fileName );
        _data = UtilFunc.JsonDeserialize<CoocooGiftRewardTable[]>( dataJson );
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists( fileName );
    }

    string GetCacheFileName()
    {
        string fileName = "CoocooGiftRewardTable_CN";
        return fileName;
    }
}
