/*
 * Holds the shop tab list, loaded lazily from a language-specific asset bundle or rebuilt from
 * server ShopList records by SetShopListTable. Lookups filter by list type or find by id. The
 * static helpers go through instance, which loads the asset on first use and registers OnUnload
 * for language changes. A language change therefore replaces the singleton with freshly loaded
 * asset rows, dropping any rows set from the server. The cache methods persist the rows as JSON
 * via ES2.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ShopListTable
{
    public int     shoplistId;
    public int     shoplistType;
    public byte    displayNum;
    public string  icon;
    public string  npcImage;
    public byte    tagNew;
    public byte    tagHot;
    public byte    tagSale;
    public byte    resource01;
    public byte    resource02;
    public byte    resource03;
    public byte    resource04;
    public string  title;
    public byte    productOrigin;
    public string  desText;

    /// <summary>
    /// Column numbers 0 to 14 follow field order, with the byte fields boxed as byte. Any other
    /// number returns a boxed int 0.
    /// </summary>
    public object GetValueAtIndex(int fieldNo)
    {
        switch (fieldNo)
        {
        case 0: return this.shoplistId;
        case 1: return this.shoplistType;
        case 2: return this.displayNum;
        case 3: return this.icon;
        case 4: return this.npcImage;
        case 5: return this.tagNew;
        case 6: return this.tagHot;
        case 7: return this.tagSale;
        case 8: return this.resource01;
        case 9: return this.resource02;
        case 10: return this.resource03;
        case 11: return this.resource04;
        case 12: return this.title;
        case 13: return this.productOrigin;
        case 14: return this.desText;
        default: return 0;
        }
    }
}

public class ShopListTableManager : ScriptableObject
{
    static ShopListTableManager _instance;
    
    [SerializeField]
    private ShopListTable[] _data = new ShopListTable[0];

    public ShopListTable[] data
    {
        get
        {
            return _data;
        }
    }

    public static ShopListTableManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// Returns all rows with the list type in table order, or an empty array when none match.
    /// </summary>
    public ShopListTable[] GetDataByShopListType(int type)
    {
        return Array.FindAll<ShopListTable>(data, delegate(ShopListTable element)
        {
            return element.shoplistType == type;
        });
    }

    /// <summary>
    /// Returns the first row with the id, or null. It reads this object's rows, whereas the static
    /// GetData reads the singleton's.
    /// </summary>
    public ShopListTable GetDataByShopListID(int id)
    {
        return Array.Find<ShopListTable>(data, delegate(ShopListTable element)
        {
            return element.shoplistId == id;
        });
    }

    /// <summary>
    /// A null list leaves the current rows untouched. Otherwise the rows are replaced entirely, so
    /// an empty list clears the table.
    /// </summary>
    public void SetShopListTable(List<ShopList> shopLIstData)
    {
        if (shopLIstData == null)
        {
            return;
        }

        // The language enum's integer value indexes each server title and desc array, so those
        // arrays need an entry for that language. A language whose value is 2 takes the third
        // entry.
        int languageIndex = (int)GameConfig.instance.language;

        _data = new ShopListTable[shopLIstData.Count];

        for (int i = 0; i < shopLIstData.Count; i++)
        {
            ShopList serverData = shopLIstData[i];
            _data[i] = new ShopListTable();

            _data[i].shoplistId = serverData.sl_id;
            _data[i].shoplistType = serverData.type;
            // The byte fields keep only the low eight bits in the default unchecked context, so a
            // server value of 300 would be stored as 44.
            _data[i].displayNum = (byte)serverData.display_num;
            _data[i].icon = serverData.icon;
            _data[i].npcImage = serverData.npc_img;
            _data[i].tagNew = (byte)serverData.tag_new;
            _data[i].tagHot = (byte)serverData.tag_hot;
            _data[i].tagSale = (byte)serverData.tag_sale;
            _data[i].resource01 = (byte)serverData.res_type_01;
            _data[i].resource02 = (byte)serverData.res_type_02;
            _data[i].resource03 = (byte)serverData.res_type_03;
            _data[i].resource04 = (byte)serverData.res_type_04;
            _data[i].productOrigin = (byte)serverData.product_origin;

            _data[i].title = serverData.title[languageIndex];
            _data[i].desText = serverData.desc[languageIndex];

        }
    }

    private static ShopListTableManager LoadInstance()
    {
        if( null == _instance )
        {
            // Falls back to the Chinese_CN asset when the current language has none. If both are
            // missing, nothing is subscribed and the next access tries again.
            _instance = CreateInstanceWithLanguage( GameConfig.instance.language );
            if( _instance == null ) _instance = CreateInstanceWithLanguage( VALRITOLanguage.Chinese_CN );
            
            if( null != _instance )
            {
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }
        return _instance;
    }

    private static ShopListTableManager CreateInstanceWithLanguage( VALRITOLanguage language )
    {
        // Chinese_CN uses the base name, and any other language appends its enum member name.
        string resourceFileName = ( language == VALRITOLanguage.Chinese_CN )? "shoplisttable_cn" : "shoplisttable_cn" + language;
        string assetBundlePath = ResourceManager.GetAssetBundlePath( "/Resources/datatable_cn", resourceFileName, false );
        return ResourceManager.LoadResourceFromAssetBundle<ShopListTableManager>( assetBundlePath, resourceFileName, false );
    }

    public static ShopListTable GetData( int id )
    {
        foreach( ShopListTable data in instance.data )
        {   
            if( data.shoplistId == id )
            {
                return data;
            }   
        }       
        
        return null;
    }

    public static ShopListTable GetDataAtIndex( int index )
    {
        if( index >= 0 && index < instance.data.Length )
        {
            return instance.data[ index ];
        }
        
        return null;
    }

    public static ShopListTable GetDataWithValue( int fieldNo, object value )
    {
        foreach( ShopListTable data in instance.data )
        {   
            object dataValue = data.GetValueAtIndex( fieldNo );        
            // Compares as text, so 7 and "7" match. The value and the row's field must be non-null
            // for ToString.
            if( dataValue.ToString() == value.ToString() )
            {
                return data;
            }   
        }       
        
        return null;
    }

    public static int GetIndexWithValue( int fieldNo, object value )
    {
        ShopListTable[] datas = instance.data;  
        
        for( int i = 0; i < datas.Length; ++i )
        {
            if( null == datas[ i ] )
            {
                continue;
            }   
            
            object dataValue = datas[ i ].GetValueAtIndex( fieldNo );
            if( dataValue.ToString() == value.ToString() )
            {
                return i;
            }
        }
        
        return -1;
    }
    
    /// <summary>
    /// Unsubscribes before clearing so the old object does not run on the next language change.
    /// LoadInstance then loads the asset for the new language and subscribes it.
    /// </summary>
    void OnUnload()
    {
        if( null != _instance )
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
        // The key ignores language, so a cache saved in one language is loaded in any other.
        _data = UtilFunc.JsonDeserialize<ShopListTable[]>( dataJson );
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists( fileName );
    }

    string GetCacheFileName()
    {
        string fileName = "ShopListTable_CN";
        return fileName;
    }
}
