/*
 * Loads the item table for the configured language from an asset bundle and falls back to the
 * Chinese_CN table when that load returns null. The loaded instance subscribes to the
 * language-change event. A switch then drops the cached instance, unloads unused assets and loads
 * again for the current language. Besides the generic lookups and the JSON cache, it maps an
 * equipment grade to the item id used for transfer, alchemy or transcend. It also finds items by
 * smelt type or option-change-stone grade, as classified by GameRule.
 */
using UnityEngine;


public class ItemManager : ScriptableObject
{
    
    private static ItemManager _instance = null;
    [SerializeField]
    private Item[] _data = new Item[] { };

    public Item[] data
    {
        get { return this._data; }
    }

    public static ItemManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// Each loaded instance subscribes once. OnUnload removes that subscription before reloading,
    /// so handlers do not pile up across language switches.
    /// </summary>
    private static ItemManager LoadInstance()
    {
        if (_instance == null)
        {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			
			// If both loads fail, nothing subscribes and _instance stays null, so the next access
			// tries again.
			if(_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
        return _instance;
    }
	
	private static ItemManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN uses "item_cn". Every other language uses "item_cn" followed by the enum
		// member's name, for both the bundle and the asset.
		var dataName = language == VALRITOLanguage.Chinese_CN ? "item_cn" : "item_cn" + language.ToString();
        string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", dataName, false);
		return ResourceManager.LoadResourceFromAssetBundle<ItemManager>(bundlePath, dataName, false);
	}

    public static Item GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];
        else
            return null;
    }

    public static Item GetDataWithValue(int fieldNo, object value)
    {
        foreach (Item temp in instance.data)
        {
            // Rows and field values are compared by string form, so an int and its text match. The
            // first matching item is returned.
            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData.ToString() == value.ToString())
            {
                return temp;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the position of the first item whose field text equals value's text, skipping null
    /// entries, or -1.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        Item[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            Item temp = data[i];
            if (temp == null)
            {
                continue;
            }

            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }
	
	/// <summary>
	/// Order matters. It unsubscribes and clears the static field before
	/// Resources.UnloadUnusedAssets, so the static field no longer references the old table while
	/// unused assets are unloaded.
	/// </summary>
	private void OnUnload()
	{
		if(_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		
		// Reloads immediately using whatever language GameConfig reports at this moment. The new
		// instance subscribes itself.
		LoadInstance();
	}

    /// <summary>
    /// Saves under "Item_CN" whatever language's rows are currently loaded.
    /// </summary>
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save<string>(jsonString, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonString = ES2.Load<string>(fileName);
        this._data = UtilFunc.JsonDeserialize<Item[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "Item_CN";
        return fileName;
    }
	
    /// <summary>
    /// Grades NORMAL through LEGEND each map to one transfer item. Any other grade gives -1.
    /// </summary>
    public int GetDivertItemID(int equipGrade)
    {
        switch((ItemGrade)equipGrade)
        {
            case ItemGrade.NORMAL: return (int)TransferItemId.I_CHANGE_COMMON;
            case ItemGrade.MAGIC: return (int)TransferItemId.I_CHANGE_RARE;
            case ItemGrade.RARE: return (int)TransferItemId.I_CHANGE_EPIC;
            case ItemGrade.EPIC: return (int)TransferItemId.I_CHANGE_LEGEND;
            case ItemGrade.LEGEND: return (int)TransferItemId.I_CHANGE_ELEGEND;
            default: return -1;
        }
    }

    /// <summary>
    /// Same grade range as GetDivertItemID, mapped to alchemy items. Other grades give -1.
    /// </summary>
    public int GetAlchemyItemID(int equipGrade)
    {
        switch ((ItemGrade)equipGrade)
        {
            case ItemGrade.NORMAL: return (int)AlchemyItemID.I_ALCHEMY_NORMAL;
            case ItemGrade.MAGIC: return (int)AlchemyItemID.I_ALCHEMY_MAGIC;
            case ItemGrade.RARE: return (int)AlchemyItemID.I_ALCHEMY_RARE;
            case ItemGrade.EPIC: return (int)AlchemyItemID.I_ALCHEMY_EPIC;
            case ItemGrade.LEGEND: return (int)AlchemyItemID.I_ALCHEMY_LEGEND;
            default: return -1;
        }
    }
		
	/// <summary>
	/// Unlike the other two mappers, this one also covers COMMON and the two grade values just
	/// above LEGEND.
	/// </summary>
	public int GetTranscendItemID(int equipGrade)
    {
        switch ((ItemGrade)equipGrade)
        {
            case ItemGrade.COMMON: return (int)AureTransferItemId.I_TRANSFER_COMMON;
            case ItemGrade.NORMAL: return (int)AureTransferItemId.I_TRANSFER_NORMAL;
            case ItemGrade.MAGIC: return (int)AureTransferItemId.I_TRANSFER_MAGIC;
            case ItemGrade.RARE: return (int)AureTransferItemId.I_TRANSFER_RARE;
            case ItemGrade.EPIC: return (int)AureTransferItemId.I_TRANSFER_EPIC;
            case ItemGrade.LEGEND: return (int)AureTransferItemId.I_TRANSFER_ELEGEND;
			case (ItemGrade)ItemGrade.LEGEND + 1: return (int)AureTransferItemId.I_TRANSFER_FABLE;
			case (ItemGrade)ItemGrade.LEGEND + 2: return (int)AureTransferItemId.I_TRANSFER_ANCIENT;
            default: return -1;
        }
    }

    /// <summary>
    /// Builds the key as category times 10 plus grade, so category 2 with grade 3 gives 23. It
    /// returns the first item whose smelt type, as a byte, equals that key.
    /// </summary>
    public static Item GetSmeltItem(EquipCategory equipCategory, int grade)
    {
        int smeltMaterialType = ((int)equipCategory) * 10 + grade;
        foreach (Item temp in instance.data)
        {
            SmeltMaterialType dataSmeltType = GameRule.instance.GetSmeltType(temp.itemid);
            if ((byte)dataSmeltType == smeltMaterialType)
            {
                return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first item whose option-change-stone type, as a byte, equals grade, or null.
    /// </summary>
    public static Item GetOptionChagenStoneItem(int grade)
    {
        foreach (Item temp in instance.data)
        {
            OptionChangeStoneType tempStoneType = GameRule.instance.GetOptionChangeStoneType(temp.itemid);
            if ((byte)tempStoneType == grade)
            {
                return temp;

            }
        }
        return null;
    }
	
	/// <summary>
	/// Linear scan by itemid. Null is returned when no item has that id.
	/// </summary>
	public static Item GetItem(int itemID)
    {
        foreach (Item temp in instance.data)
        {
            if (temp.itemid == itemID)
            {
				return temp;
			}
        }

        return null;
    }
}
