/*
 * Groups the costumes of one creature that have a shop row. Each AddShopData call appends one
 * CostumeShowElementData pairing a costume with its shop row and, where one applies, its shop
 * contents row. InventoryCostumeManager builds these groups, and the two comparers order the
 * groups and their elements.
 */
using System.Collections.Generic;
using UnityEngine;

public class CostumeShowElementData
{
    public CostumeData costumeData;
    public ShopData shopData;
    public ShopContentsData shopContentsData;
}

public class CostumeShowData : InventoryCreatureShowData
{
    private CostumeShowData()
    { }

    /// <summary>
    /// The creatureData and invenCreatureData fields are inherited, and invenData may be null.
    /// </summary>
    public CostumeShowData(CreatureData creatureData, InventoryCreatureData invenData, bool isLord)
    {
        this.creatureData = creatureData;
        this.invenCreatureData = invenData;
        this.isLord = isLord;
    }

    public bool isLord;
    
    public List<CostumeShowElementData> CostumeShowElementDataList = new List<CostumeShowElementData>();

    public void AddShopData(ShopData shopData, CostumeData costumeData)
    {
        CostumeShowElementData tmp = new CostumeShowElementData();

        tmp.costumeData = costumeData;
        tmp.shopData = shopData;

        // Contents data is looked up by the shop's shopId and kept only for the Event and
        // Inventory resource types; any other type, or no match, leaves shopContentsData null.
        ShopContentsData contentsData = ShopContentsDataManager.GetDataWithValue(ShopContentsDataManager.CONTENTS_TYPE.Shop, shopData.shopId);

        if (contentsData != null)
        {
            // Event, inventory
            if (contentsData.resourceType == (int)ShopContentsDataManager.RES_TYPE.Event ||
                contentsData.resourceType == (int)ShopContentsDataManager.RES_TYPE.Inventory)
            {
                tmp.shopContentsData = contentsData;
            }
        }

        CostumeShowElementDataList.Add(tmp);
    }
}
