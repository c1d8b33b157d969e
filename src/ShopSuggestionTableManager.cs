/*
 * Holds the shop suggestion banners, loaded lazily from a language-specific asset bundle or
 * rebuilt from server records. It turns a click on a banner into the matching shop, package or
 * event window. GetDataByType chooses the rows to show by applying date windows, a payment-event
 * rule for one place code, newbie package rules and the type. ClickShopSuggestionTable routes by
 * place first and suggestionItemType second. On its shop and package paths it stores ShopType and
 * a table id on shared managers before calling NetworkManager.SendShopDataList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ShopSuggestionTable
{
    public byte    suggestionId;
    public byte    type;
    public string  startDate;
    public string  endDate;
    public byte    suggestionItemType;
    public byte    suggestionImageType;
    public int     suggestionItemId;
    public int     place;
    public byte    displayNum;
    public string  image;
    public string  image1;
    public string  image2;
    public string  title;
    public string  desText;

    /// <summary>
    /// Column numbers 0 to 13 follow field order, and any other number returns a boxed int 0.
    /// </summary>
    public object GetValueAtIndex(int fieldNo)
    {
        switch (fieldNo)
        {
        case 0:  return  this.suggestionId;
        case 1:  return  this.type;
        case 2:  return  this.startDate;
        case 3:  return  this.endDate;
        case 4:  return  this.suggestionItemType;
        case 5:  return  this.suggestionImageType;
        case 6:  return  this.suggestionItemId;
        case 7:  return  this.place;
        case 8:  return  this.displayNum;
        case 9:  return  this.image;
        case 10: return this.image1;
        case 11: return this.image2;
        case 12: return  this.title;
        case 13: return  this.desText;
        default: return  0;
        }
    }

}

public class ShopSuggestionTableManager : ScriptableObject
{
    static ShopSuggestionTableManager _instance;

    /// <summary>
    /// Not serialized, so it starts as ShopType.None on each load. Click handling sets it on the
    /// singleton by casting suggestionItemType to ShopType.
    /// </summary>
    [NonSerialized]
    public ShopType ShopType = ShopType.None;

    [SerializeField]
    private ShopSuggestionTable[] _data = new ShopSuggestionTable[0];

    public ShopSuggestionTable[] data
    {
        get
        {
            return _data;
        }
    }

    public static ShopSuggestionTableManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// Each row's date strings are parsed with DateTime.TryParse. A string that cannot be parsed is
    /// replaced with the current time at that point.
    /// </summary>
    public ShopSuggestionTable[] GetDataByType(byte type)
    {
        return Array.FindAll< ShopSuggestionTable >( data, delegate( ShopSuggestionTable element )
        {
            System.DateTime startDate = System.DateTime.Now;
            if(!System.DateTime.TryParse(element.startDate, out startDate))
            {
                startDate = System.DateTime.Now;
            }

            System.DateTime endDate = System.DateTime.Now;
            if(!System.DateTime.TryParse(element.endDate, out endDate))
            {
                endDate = System.DateTime.Now;
            }

            // For the fixed place code the row is dropped unless an accumulate or first-payment
            // event is enabled. When one is, the row still goes through the checks below.
            if (Global.IsValidValue(element.place) && element.place == 134217817)
            {
                PaymentEvent accumulateEvent = EventManager.instance.GetEnablePaymentEvent(PaymentEventType.Accumlate);
                PaymentEvent firstEvent = EventManager.instance.GetEnablePaymentEvent(PaymentEventType.FirstPayment);
                if(accumulateEvent == null && firstEvent == null)
                {
                    return false;
                }
            }

            // Item type 0 rows for the starter or level-up package are decided by GameRule alone.
            // The type and date checks below are skipped, so such a row can appear under any type
            // argument.
            if(element.suggestionItemType == 0)
            {
                if(element.suggestionItemId == (int)PackageEventType.StarterPackage)
                {
                    return GameRule.instance.IsShowNewbieTabStarterPackageTab();
                }
                else if(element.suggestionItemId == (int)PackageEventType.Levelup)
                {
                    return GameRule.instance.IsShowNewbieTabLevelupPackageTab();
                }
            }

            // Otherwise the row must match the type, and the current time must lie within start
            // and end, both inclusive. For example, a window from day 1 to day 10 passes when
            // checked on day 5 and fails on day 11.
            return ( element.type == type
                    && startDate <= System.DateTime.Now && endDate >= System.DateTime.Now );      
        } );
    }

    /// <summary>
    /// suggestionId is a byte compared against the int id, so an id above 255 never matches.
    /// </summary>
    public ShopSuggestionTable GetDataBySuggestionId( int id )
    {
        return Array.Find< ShopSuggestionTable >( data, delegate( ShopSuggestionTable element )
        {   
            return element.suggestionId == id;
        } );
    }

    /// <summary>
    /// True when a row with this id is inside its date window. Unlike GetDataByType, it ignores
    /// type, place and the package rules.
    /// </summary>
    public bool isEnableShopSuggestionTable( int id )
    {
        ShopSuggestionTable find = Array.Find< ShopSuggestionTable >( data, delegate(ShopSuggestionTable element)
        {
            System.DateTime startDate = System.DateTime.Now;
            if(!System.DateTime.TryParse(element.startDate, out startDate))
            {
                startDate = System.DateTime.Now;
            }

            System.DateTime endDate = System.DateTime.Now;
            if(!System.DateTime.TryParse(element.endDate, out endDate))
            {
                endDate = System.DateTime.Now;
            }

            return ( element.suggestionId == id
                    && startDate <= System.DateTime.Now && endDate >= System.DateTime.Now );      
        } );

        if(find == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Handles a click on a suggestion by id; an unknown id does nothing.
    /// </summary>
    public void ClickShopSuggestionTable( int id )
    {
        ShopSuggestionTable currentData = Array.Find< ShopSuggestionTable >( data, delegate( ShopSuggestionTable element )
        {   
            return element.suggestionId == id;
        } );
        
        if ( null == currentData ) return;

        // When Global.IsValidValue accepts the place, the place alone decides the outcome. Only
        // the fixed payment place opens a window, and any other accepted place returns without
        // looking at the item type.
        if (Global.IsValidValue( currentData.place ))
        {
            if (currentData.place == 134217817)
            {
                PaymentEvent accumulateEvent = EventManager.instance.GetEnablePaymentEvent(PaymentEventType.Accumlate);
                PaymentEvent firstEvent = EventManager.instance.GetEnablePaymentEvent(PaymentEventType.FirstPayment);
                
                // Mirrors the payment-event check in GetDataByType; with neither event enabled the
                // click is ignored.
                if (accumulateEvent == null && firstEvent == null)
                {
                    return;
                }
                
                SoundManager.PlayTouchSound( UITouchSoundType.Popup );
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PayEventVIP);
                GUIManager.instance.OpenWindow(WindowType.PayEventVIP);

            }

            return;
        }

        // Item type 0 looks up suggestionItemId in the package popup table, and a missing entry
        // ends the click.
        if(currentData.suggestionItemType == 0) // event
        {
            PackagePopUpTable packagePopUpTable = PackagePopUpTableManager.GetData((int)currentData.suggestionItemId);
            if(packagePopUpTable == null)
            {
                return;
            }

            // The default gold remote popup first needs a PackageEventControl entry and a passed
            // shop condition. Only then are ShopType and the popup table id stored, and the shop
            // data list requested; otherwise nothing happens.
            if(packagePopUpTable.popupType == (int)PackagePopupType.DefaultGoldRemote)
            {
                //원격결재 존재여부 체크 (100 골드 다이어)
                PackageEventControl eventData = PackageEventControlManager.GetData((int)currentData.suggestionItemId);
                if(eventData != null)
                {
                    PackageShopManager.PopupShowData popupShowData = PackageShopManager.instance.GetPopupShowDataWithReset( eventData );
                    if (PackageShopManager.instance.IsPassedPackageShopCondition( popupShowData, eventData))
                    {
                        instance.ShopType = (ShopType)currentData.suggestionItemType;
                        PackagePopUpTableManager.instance.PackagePopUpTableID = ((int)currentData.suggestionItemId);
                        NetworkManager.instance.SendShopDataList();
                    }
                }

            }
            else
            {
                // Every other popup type is shown directly by PackageShopManager.
                PackageShopManager.instance.ShowPopup( (int)currentData.suggestionItemId, null);
            }

        }
        else if(currentData.suggestionItemType == 2)    // shop
        {
            // The Daily Coocoo, Newbie and PayEvent tab ids open their own windows and send no
            // network request.
            if(currentData.suggestionItemId == (int)ShopTabType.DailyCoocoo)
            {
                SoundManager.PlayTouchSound( UITouchSoundType.Popup );
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DailyCoocooPopupGUI);
                GUIManager.instance.OpenWindow(WindowType.DailyCoocooPopupGUI);
            }
            else if (currentData.suggestionItemId == (int)ShopTabType.Newbie)
            {
                GUIManager.instance.OpenWindow(WindowType.NewbieEvent);
            }
            else if(currentData.suggestionItemId == (int)ShopTabType.PayEvent) 
            {
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PayEventVIP);
                GUIManager.instance.OpenWindow(WindowType.PayEventVIP);
            }
            else
            {   
                // ShopType is stored before the lookup, so it changes even when no shop row is
                // found.
                instance.ShopType = (ShopType)currentData.suggestionItemType;              
                ShopData shopdata = Array.Find< ShopData >( ShopDataManager.instance.data, delegate ( ShopData element )
                {
                    // suggestionItemId goes through DataFunc.ConverHexToDec before it is compared
                    // with ShopData.shopId.
                    return element.shopId == DataFunc.ConverHexToDec(currentData.suggestionItemId);
                } );

                // The request is sent only for a found shop whose tabId Global.IsValidValue
                // accepts, and only after that tab id is stored in ShopManager.
                if(shopdata != null && Global.IsValidValue(shopdata.tabId))
                {
                    ShopManager.instance.ShopListTableID = shopdata.tabId;
                    NetworkManager.instance.SendShopDataList();
                }
            }
        }
        else if(currentData.suggestionItemType == 1)    // coin event
        {
            // Item type 1 needs an active coin-use event for either the shop or the equipment
            // grade; with neither, the click is ignored.
            bool isValidShop = EventManager.instance.IsValidCoinUseEvent( CoinEventUseType.CoinEventUseShop );
            bool isValidEquipGrade = EventManager.instance.IsValidCoinUseEvent(CoinEventUseType.CoinEventUseEquipGrade);

            if( !isValidShop && !isValidEquipGrade )
            {
                return;
            }

            // As for shops, ShopType is set before the contents lookup. A found row opens the
            // CoinEvent menu on its tab and then requests the shop data list.
            instance.ShopType = (ShopType)currentData.suggestionItemType;  
            ShopContentsData shopdata = Array.Find< ShopContentsData >( ShopContentsDataManager.instance.data, delegate ( ShopContentsData element )
            {
                return element.shopId == DataFunc.ConverHexToDec(currentData.suggestionItemId);
            } );
            if(shopdata != null)
            {
                ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.CoinEvent, shopdata.tab, -1);
                NetworkManager.instance.SendShopDataList();
            }
            
        }
        else if(currentData.suggestionItemType == 5)
        {
            // Item type 5 follows the same path as type 0 but tests for the GoldRemote popup type.
            // Any item type other than 0, 1, 2 or 5 falls through with no effect.
            PackagePopUpTable packagePopUpTable = PackagePopUpTableManager.GetData((int)currentData.suggestionItemId);
            
            if(packagePopUpTable == null)
            {
                return;
            }
            
            if(packagePopUpTable.popupType == (int)PackagePopupType.GoldRemote)
            {
                //원격결재 존재여부 체크 (골드 다이어)
                PackageEventControl eventData = PackageEventControlManager.GetData((int)currentData.suggestionItemId);
                if(eventData != null)
                {
                    PackageShopManager.PopupShowData popupShowData = PackageShopManager.instance.GetPopupShowDataWithReset( eventData );
                    if (PackageShopManager.instance.IsPassedPackageShopCondition( popupShowData, eventData))
                    {
                        instance.ShopType = (ShopType)currentData.suggestionItemType;
                        PackagePopUpTableManager.instance.PackagePopUpTableID = ((int)currentData.suggestionItemId);
                        NetworkManager.instance.SendShopDataList();
                    }
                }
                
            }
            else
            {
                PackageShopManager.instance.ShowPopup( (int)currentData.suggestionItemId, null);
            }
        }
    }

    /// <summary>
    /// A null list keeps the current rows. Otherwise the table is replaced, so an empty list clears
    /// it.
    /// </summary>
    public void SetShopSuggestionTable(List<ShopSuggestion> shopSuggestionData)
    {
        if (shopSuggestionData == null)
        {
            return;
        }

        // The language enum's integer value indexes the server title and desc arrays, which need
        // an entry for it.
        int languageIndex = (int)GameConfig.instance.language;
        
        _data = new ShopSuggestionTable[shopSuggestionData.Count];
        
        for (int i = 0; i < shopSuggestionData.Count; i++)
        {
            ShopSuggestion serverData = shopSuggestionData[i];
            _data[i] = new ShopSuggestionTable();
            
            // Byte casts keep only the low eight bits in the default unchecked context, so an
            // sg_id of 256 becomes 0.
            _data[i].suggestionId = (byte)serverData.sg_id;
            _data[i].type = (byte)serverData.type;
            _data[i].startDate = serverData.start_date;
            _data[i].endDate = serverData.end_date;
            _data[i].suggestionItemType = (byte)serverData.item_type;
            _data[i].suggestionImageType = (byte)serverData.img_type;
            // The shop code and place are converted by DataFunc.ConvertU32 and
            // DataFunc.ConvertHexU32 into the ints compared elsewhere, such as against the fixed
            // place code.
            _data[i].suggestionItemId = DataFunc.ConvertU32(serverData.shop_code);
            _data[i].place = DataFunc.ConvertHexU32(serverData.place);
            _data[i].displayNum = (byte)serverData.display_num;
            _data[i].image = serverData.image;
            _data[i].image1 = serverData.image_2nd;
            _data[i].image2 = serverData.image_3rd;
            _data[i].title = serverData.title[languageIndex];
            _data[i].desText = serverData.desc[languageIndex];
        }
    }

    private static ShopSuggestionTableManager LoadInstance()
    {
        if( null == _instance )
        {
            _instance = CreateInstanceWithLanguage( GameConfig.instance.language );
            // Falls back to the Chinese_CN asset. If neither loads, nothing is subscribed and the
            // next access retries.
            if( _instance == null ) _instance = CreateInstanceWithLanguage( VALRITOLanguage.Chinese_CN );
            
            if( null != _instance )
            {
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }
        return _instance;
    }

    private static ShopSuggestionTableManager CreateInstanceWithLanguage( VALRITOLanguage language )
    {
        string resourceFileName = ( language == VALRITOLanguage.Chinese_CN )? "shopsuggestiontable_cn" : "shopsuggestiontable_cn" + language;
        string assetBundlePath = ResourceManager.GetAssetBundlePath( "/Resources/datatable_cn", resourceFileName, false );
        return ResourceManager.LoadResourceFromAssetBundle<ShopSuggestionTableManager>( assetBundlePath, resourceFileName, false );
    }

    public static ShopSuggestionTable GetData( int id )
    {
        foreach( ShopSuggestionTable data in instance.data )
        {   
            if( data.suggestionId == id )
            {
                return data;
            }   
        }       
        
        return null;
    }

    public static ShopSuggestionTable GetDataAtIndex( int index )
    {
        if( index >= 0 && index < instance.data.Length )
        {
            return instance.data[ index ];
        }
        
        return null;
    }

    /// <summary>
    /// Compares the boxed field and the value as text, so dates compare as their raw strings.
    /// </summary>
    public static ShopSuggestionTable GetDataWithValue( int fieldNo, object value )
    {
        foreach( ShopSuggestionTable data in instance.data )
        {   
            object dataValue = data.GetValueAtIndex( fieldNo );        
            if( dataValue.ToString() == value.ToString() )
            {
                return data;
            }   
        }       
        
        return null;
    }

    /// <summary>
    /// Skips null rows and returns -1 when nothing matches.
    /// </summary>
    public static int GetIndexWithValue( int fieldNo, object value )
    {
        ShopSuggestionTable[] datas = instance.data;  
        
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
    /// After a language change the reloaded asset becomes the singleton. Rows set by
    /// SetShopSuggestionTable and the current ShopType are not carried over.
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
        // The cache key is the same for every language, so cached rows from one language are
        // restored in any other.
        if( !ES2.Exists( fileName ) ) return;

        string dataJson = ES2.Load<string>( fileName );
        _data = UtilFunc.JsonDeserialize<ShopSuggestionTable[]>( dataJson );
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists( fileName );
    }

    string GetCacheFileName()
    {
        string fileName = "ShopSuggestionTable_CN";
        return fileName;
    }
}
