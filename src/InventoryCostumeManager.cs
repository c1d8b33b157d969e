/*
 * Holds the own costume inventory and a cache of inventories for visited lords, and builds the
 * sorted costume list for the GUI. Every item method works on _items, which points either at
 * costumeItems or at one cached visit list. So SetVisitMode decides which inventory later adds,
 * lookups and removals touch. UpdateGUIList reads the costume, shop and creature tables and groups
 * costumes by creature into CostumeShowData. It then sorts with CreatureSortByCostume and
 * CostumeSort, whose new-checks call back into GetItem here.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class InventoryCostumeManager
{
    private InventoryCostumeManager()
    {
        // Field initializers run before this body, so costumeItems already exists and _items
        // starts on the own list.
        _items = costumeItems;
    }

    private static readonly InventoryCostumeManager _instance = new InventoryCostumeManager();

    private List<InventoryCostumeData> _items;
    // 원본 데이터.  현재 visit 가능성 O = visit 불가능성 O
    private List<InventoryCostumeData> costumeItems = new List<InventoryCostumeData>();
    private Dictionary<long, List<InventoryCostumeData>> visitModeItems = new Dictionary<long, List<InventoryCostumeData>>();

    private List<CostumeShowData> _costumeShowList = new List<CostumeShowData>();
    private bool _isNeedUpdateListOrder = true;

    #region property

    public List<InventoryCostumeData> items { get { return _items; } }
    public int count { get { return _items.Count; } }
    public List<CostumeShowData> costumeShowList { get { return _costumeShowList; } }

    public bool isNeedUpdateListOrder
    {
        get { return _isNeedUpdateListOrder; }
        set { _isNeedUpdateListOrder = value; }
    }

    #endregion

    public static InventoryCostumeManager instance { get { return _instance; } }

    public void Clear()
    {
        costumeItems.Clear();
        visitModeItems.Clear();
        _costumeShowList.Clear();
        // Clear also points _items back at the own list, which leaves visit mode.
        _items = costumeItems;
        _isNeedUpdateListOrder = true;
    }

    #region item control operations

    public void AddItem(InventoryCostumeData item)
    {
        if (item == null)
        {
            return;
        }
        _items.Add(item);
    }

    public InventoryCostumeData UpdateItem(CostumeInfo info)
    {
        if (info == null)
        {
            return null;
        }
        InventoryCostumeData item = GetItem(info.costume_idx);

        if (item == null)
        {
            return null;
        }
        item.CopyData(info);
        return item;
    }

    /// <summary>
    /// Matches on the per-copy instanceId. The int overload below matches the table costumeNumber
    /// instead, so an int argument selects that overload.
    /// </summary>
    public InventoryCostumeData GetItem(long instanceId)
    {
        if (Global.IsInvalidValue((float)instanceId))
        {
            return null;
        }
        for (int index = 0; index < _items.Count; index++)
        {
            if (_items[index].instanceId == instanceId)
            {
                return _items[index];
            }
        }
        return null;
    }

    public InventoryCostumeData GetItem(int tableID)
    {
        if (Global.IsInvalidValue(tableID))
        {
            return null;
        }

        for (int index = 0; index < _items.Count; index++)
        {
            // Entries whose costume definition did not resolve are skipped rather than
            // dereferenced.
            if (_items[index].data != null && _items[index].data.costumeNumber == tableID)
            {
                return _items[index];
            }
        }
        return null;
    }

    public InventoryCostumeData GetItemAt(int index)
    {
        if (index >= 0 && index < _items.Count)
        {
            return _items[index];
        }
        return null;
    }

    public InventoryCostumeData GetItemWithTableID(int tableID)
    {
        for (int index = 0; index < _items.Count; index++)
        {
            if (_items[index].data != null && tableID == _items[index].data.costumeNumber)
            {
                return _items[index];
            }
        }
        return null;
    }

    public bool HasItem(long instanceId)
    {
        return (GetItem(instanceId) != null);
    }

    public void RemoveItemAt(int index)
    {
        if (index < 0 || index >= _items.Count)
        {
            return;
        }
        _items.RemoveAt(index);
    }

    public InventoryCostumeData RemoveItem(long instanceId)
    {
        InventoryCostumeData item = GetItem(instanceId);

        if (item == null)
        {
            return null;
        }
        _items.Remove(item);
        return item;
    }

    #endregion

    #region 방문모드 관련

    public void SetVisitMode(bool visitMode, long lordID = -1)
    {
        if (visitMode)
        {
            var data = GetVisitCache(lordID);

            // 캐시에 없으면 새로 만들어 캐시에 추가
            if (data == null)
            {
                // 캐시 50개 제한
                if (visitModeItems.Count >= 50)
                {
                    visitModeItems.Clear();
                }

                // A newly cached lord starts with an empty list, and AddItem calls made while in
                // visit mode fill it.
                data = new List<InventoryCostumeData>();
                visitModeItems.Add(lordID, data);
            }

            _items = data;
        }
        else
        {
            // Leaving visit mode keeps the caches, so returning to the same lord reuses its list.
            _items = costumeItems;
        }
    }

    public List<InventoryCostumeData> GetVisitCache(long lordID)
    {
        List<InventoryCostumeData> data = null;

        visitModeItems.TryGetValue(lordID, out data);
        return data;
    }

    public void ClearVisitCache(long lordID)
    {
        // Removing a cache entry does not change _items, so a list that is active stays in use
        // until SetVisitMode switches away.
        visitModeItems.Remove(lordID);
    }

    public void ClearAllVisitCache()
    {
        visitModeItems.Clear();
    }

    #endregion

    public void UpdateGUIList()
    {
        // Skipped while visiting, so the show list keeps what it held before.
        if (GUIManager.instance.visitMode != VisitMode.None)
            return;

        instance.isNeedUpdateListOrder = true; // Creature list 갱신을 위한 플래그

        // 초기화
        _costumeShowList.Clear();

        // 테이블 상의 정보대로 일단 하나 뿌려봄.
        foreach (CostumeData costumeData in CostumeDataManager.instance.data)
        {
            if (costumeData.costumeType == 2)
                // 따로 상점 구입 의상은 출력하지 않음.
                continue;

            // 로드 외모가 아니면서, 숨김 마스터에 해당하면 continue;
            if (GameRule.instance.IsLordTableID(costumeData.creatureId) == false && GameRule.isHideCreature(costumeData.creatureId))
                continue;

            // Costumes are grouped by creatureId with a linear search, giving one CostumeShowData
            // per creature.
            CostumeShowData findShowData = null;
            for (int i = 0; i < _costumeShowList.Count; i++)
            {
                if (_costumeShowList[i].creatureData.creatureId == costumeData.creatureId)
                {
                    findShowData = _costumeShowList[i];
                    break;
                }
            }

            // 상점 정보 찾기
            ShopData shopData = null;
            foreach (ShopData data in ShopDataManager.instance.data)
            {
                if (data.category != 22)
                    continue;

                // A shop row matches when the hex text of its itemId equals the decimal text of
                // costumeNumber. For example, itemId 0x1234 gives "1234" and matches costume 1234.
                // The first matching row in category 22 is used.
                if (data.itemId.ToString("X").CompareTo(costumeData.costumeNumber.ToString()) != 0)
                    continue;

                shopData = data;
                break;
            }

            if (shopData == null) // Costume 아이템을 판매하지 않는 상점에 있는 아이템
            {
                continue;
            }

            // A costume with no shop row is dropped, so a creature appears only once one of its
            // costumes has a matching shop row.
            if (findShowData != null)
            {
                findShowData.AddShopData(shopData, costumeData);
            }
            else
            {
                CreatureData data = CreatureDataManager.GetData(costumeData.creatureId);

                if (data == null)
                    continue;

                bool isHuman = false;

                // Any costumeType other than 3 sets isHuman, which is passed as isLord and so
                // moves the group ahead when sorting. Only type 3 groups look up an inventory
                // creature, so the other groups keep a null invenCreatureData.
                if (costumeData.costumeType != 3)
                {
                    isHuman = true;
                }

                InventoryCreatureData invenCreatureData = null;

                if (isHuman == false)
                {
                    invenCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(data.creatureId);
                }
                
                findShowData = new CostumeShowData(data, invenCreatureData, isHuman);
                findShowData.AddShopData(shopData, costumeData);
                _costumeShowList.Add(findShowData);
            }
        }

        // The groups are sorted first and then the costumes inside each group. Both comparers call
        // GetItem on the current _items, so ownership is read from that list as it stands now.
        _costumeShowList.Sort(new CreatureSortByCostume());
        
        for (int i = 0; i < _costumeShowList.Count; ++i)
        {
            _costumeShowList[i].CostumeShowElementDataList.Sort(new CostumeSort());
        }
    }
}
