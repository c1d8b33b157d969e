/*
 * Runs the gacha reveal, for a purchase or for a replay, through one shared singleton. Each
 * StartDirection overload records the shop source and turns its input into RewardObject entries
 * plus per-kind inventory arrays. ReadyGachaResultData pairs those into GachaResultItem entries.
 * LoadDirection then spawns a camera object, plays the effect under it and hands the list to the
 * NewGachaDirector found on the effect. ReadyDirection runs before every load to tear down the
 * previous camera and lock the back button; EndDirection undoes that and clears the per-session
 * state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GachaManager
{
    #region GachaCameraSetting

    /// <summary>
    /// Root of the spawned direction camera; the effect is parented under it, so destroying this
    /// object in ReadyDirection or EndDirection also removes the effect.
    /// </summary>
    GameObject _camearaObj;
    public GameObject camearaObj { get { return _camearaObj; } }

    /// <summary>
    /// Set by LoadDirection from the spawned effect; OneMoreDirect reads its result list and caller
    /// window back from here, so it is only usable between a load and the next ReadyDirection or
    /// EndDirection.
    /// </summary>
    NewGachaDirector _newGachaDirector;
    public NewGachaDirector newGachaDirector { get { return _newGachaDirector; } }

    GachaDirector _gachaDirector;
    public GachaDirector gachaDirector { get { return _gachaDirector; } }

    GachaDirectionType _gachaDirectionType;
    public GachaDirectionType gachaDirectionType { get { return _gachaDirectionType; } }

    #endregion

    /// <summary>
    /// Created eagerly once, and the private constructor blocks other instances, so all the state
    /// below is shared by every caller.
    /// </summary>
    private static readonly GachaManager _instance = new GachaManager();
    public static GachaManager instance { get { return _instance; } }

    /// <summary>
    /// Set by the ShopData and replay overloads and cleared only by EndDirection; while it is
    /// non-null, LoadDirection and GetEffectID use it instead of currentShopContentsData.
    /// </summary>
    ShopData _currentShopData;
    public ShopData currentShopData { get { return _currentShopData; } }

    ShopContentsData _currentShopContentsData;
    public ShopContentsData currentShopContentsData { get { return _currentShopContentsData; } }
    
    /// <summary>
    /// Set by the ShopData packet overload for one shop id and cleared only by EndDirection, so it
    /// stays true across OneMoreDirect replays.
    /// </summary>
    bool _isMoreDirect;
    public bool isMoreDirect { get { return _isMoreDirect; } }

    /// <summary>
    /// OneMoreDirect adds one per replay and EndDirection resets it to zero; ReadyDirection leaves
    /// it unchanged.
    /// </summary>
    int _moreDirectCountIndex;
    public int moreDirectCountIndex
    {
        get { return _moreDirectCountIndex; }
        set { _moreDirectCountIndex = value; }
    }

    private GachaManager()
    {

    }

    /// <summary>
    /// Besides the camera and directors that ReadyDirection also clears, this drops both shop
    /// sources, the extra-draw flag and the replay count, shows the game background again and
    /// unlocks the back button that ReadyDirection locked.
    /// </summary>
    public void EndDirection()
    {
        if (_camearaObj != null)
        {
            GameObject.Destroy(_camearaObj);
        }

        _currentShopData = null;
        _currentShopContentsData = null;

        _isMoreDirect = false;
        moreDirectCountIndex = 0;

        _gachaDirector = null;
        _newGachaDirector = null;

        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.Gacha);
        EventGenerator.instance.UpdateGUI(GUIEventType.EnableGameBackground, WindowType.Gacha);
        InputController.instance.isPopupBackButtonLock = false;
    }

    public void StartDirection(ShopData shopData, GachaDirector.RepurchasedHandler repurchasedHandler, Result_SHOP_BUY resultPacket, WindowType callerWindowType = WindowType.NormalShop)
    {
        InventoryEquipmentData[] newEquipments;
        InventoryMonsterData[] newMonsters;
        InventoryItemData[] newItems;
        InventoryRuneData[] newRunes;
        TicketData[] newTickets;

        // Only the shop data is set here; currentShopContentsData keeps any earlier value until
        // EndDirection.
        _currentShopData = shopData;

        // 뽑기 추가뽑기용
        if(shopData.shopId == 299012)
            _isMoreDirect = true;

        // Must run before ReadyGachaResultData, because it may replace an empty
        // resultPacket.redcoocoo with a rebuilt list, and that is the list read on the next line.
        ProcessStartDirection(resultPacket, out newEquipments, out newMonsters, out newItems, out newRunes, out newTickets, callerWindowType);

        List<GachaResultItem> gachaResultItemList = ReadyGachaResultData(resultPacket.redcoocoo, newEquipments, newMonsters, newItems, newRunes, newTickets);

        LoadDirection(repurchasedHandler, gachaResultItemList, callerWindowType);
    }

    public void StartDirection(ShopContentsData shopContentsData, GachaDirector.RepurchasedHandler repurchasedHandler, Result_SHOP_BUY resultPacket, WindowType callerWindowType = WindowType.NormalShop)
    {
        InventoryEquipmentData[] newEquipments;
        InventoryMonsterData[] newMonsters;
        InventoryItemData[] newItems;
        InventoryRuneData[] newRunes;
        TicketData[] newTickets;

        // This overload leaves currentShopData as it is, so LoadDirection only reaches this
        // contents data when currentShopData is null, for example after an EndDirection.
        _currentShopContentsData = shopContentsData;

        ProcessStartDirection(resultPacket, out newEquipments, out newMonsters, out newItems, out newRunes, out newTickets, callerWindowType);

        List<GachaResultItem> gachaResultItemList = ReadyGachaResultData(resultPacket.redcoocoo, newEquipments, newMonsters, newItems, newRunes, newTickets);

        LoadDirection(repurchasedHandler, gachaResultItemList, callerWindowType);
    }

    // 한번 더 뽑기
    public void OneMoreDirect()
    {
        // 이전 결과 가져옴
        List<GachaResultItem> gachaResultItemList = _newGachaDirector.gachaResultItemList;
        // Both values are read before ReadyDirection, because ReadyDirection sets
        // _newGachaDirector to null.
        WindowType callerWindowType = _newGachaDirector.GetCallerWindowType();
        ReadyDirection();
        GachaManager.instance.moreDirectCountIndex++;
        
        // Passing no handler means a replay fires no repurchase callback; the shop source kept
        // from the first start selects the effect again.
        LoadDirection(null, gachaResultItemList, callerWindowType);
    }

    /// <summary>
    /// 실제 뽑기 전에 뽑기 연출이 필요한 아이템 데이터들을 준비한다. 
    /// </summary>
    /// 
    /// <param name="resultPacket"></param>
    /// <param name="newEquipments"></param>
    /// <param name="newMonsters"></param>
    /// <param name="newItems"></param>
    /// <param name="newRunes"></param>
    void ProcessStartDirection(Result_SHOP_BUY resultPacket, 
        out InventoryEquipmentData[] newEquipments,
        out InventoryMonsterData[] newMonsters,
        out InventoryItemData[] newItems,
        out InventoryRuneData[] newRunes,
        out TicketData[] newTickets,
        WindowType callerWindowType = WindowType.NormalShop)
    {
        // Tears down any earlier direction first. Every out array starts null and stays null when
        // its server list is null or empty.
        ReadyDirection();

        newEquipments = null;
        newMonsters = null;
        newItems = null;
        newRunes = null;
        newTickets = null;

        if (resultPacket.equipments != null && resultPacket.equipments.Count > 0)
        {
            newEquipments = new InventoryEquipmentData[resultPacket.equipments.Count];
            for (int i = 0; i < newEquipments.Length; i++)
            {
                // Each entry is fetched from the local inventory by the server's instance index,
                // in packet order, so ReadyGachaResultData can pair entries by position.
                newEquipments[i] = InventoryEquipmentManager.instance.GetItem(resultPacket.equipments[i].equip_idx);
            }
        }

        if (resultPacket.monsters != null && resultPacket.monsters.Count > 0)
        {
            newMonsters = new InventoryMonsterData[resultPacket.monsters.Count];
            for (int i = 0; i < newMonsters.Length; i++)
            {
                newMonsters[i] = InventoryMonsterManager.instance.GetItem(resultPacket.monsters[i].mon_idx);
            }
        }

        if (resultPacket.items != null && resultPacket.items.Count > 0)
        {
            newItems = new InventoryItemData[resultPacket.items.Count];
            for (int i = 0; i < newItems.Length; i++)
            {
                newItems[i] = InventoryItemManager.instance.GetItem(resultPacket.items[i].item_idx);
            }
        }

        if (resultPacket.runes != null && resultPacket.runes.Count > 0)
        {
            newRunes = new InventoryRuneData[resultPacket.runes.Count];
            for (int i = 0; i < newRunes.Length; i++)
            {
                newRunes[i] = InventoryRuneManager.instance.GetItem(resultPacket.runes[i].rune_idx);
            }
        }

        if (resultPacket.tickets != null && resultPacket.tickets.Count > 0)
        {
            newTickets = new TicketData[resultPacket.tickets.Count];
            for (int i = 0; i < newTickets.Length; i++)
            {
                // Tickets are looked up as table data by ticket_id, not as inventory instances.
                newTickets[i] = TicketDataManager.GetDataWithValue(0, resultPacket.tickets[i].ticket_id);
            }
        }

        // When the server sends no reward list, one is rebuilt from the equipments alone. If
        // equipments is null the list stays empty, and the rebuilt entries carry no count.
        if (resultPacket.redcoocoo == null || resultPacket.redcoocoo.Count <= 0 )
        {
            resultPacket.redcoocoo = new List<RewardObject>();
            for(int i = 0;resultPacket.equipments != null && i < resultPacket.equipments.Count;i++)
            {
                RewardObject ro = new RewardObject();
                ro.reward_type = ServerResourceType.Equipment;
                ro.code = resultPacket.equipments[i].equip_code;

                resultPacket.redcoocoo.Add(ro);
            }
        }
    }

    // 서버에서 받은 데이터가 아닌, 구매와 상관 없는 ( 가차 이력 창 , 가차 도감 연출 ) 에서 사용하는 방식
    public void StartDirection(ShopData shopData, GachaDirector.RepurchasedHandler repurchasedHandler,
        InventoryEquipmentData[] newInvenEquipDatas, InventoryItemData[] newInvenItemDatas, int[] itemCounts, WindowType callerWindowType = WindowType.NormalShop)
    {
        // Forwards with no runes and no tickets.
        StartDirection(shopData, repurchasedHandler, newInvenEquipDatas, newInvenItemDatas, null, null, itemCounts, callerWindowType);
    }

    // 서버에서 받은 데이터가 아닌, 구매와 상관 없는 ( 가차 이력 창 , 가차 도감 연출 ) 에서 사용하는 방식
    public void StartDirection(ShopData shopData, GachaDirector.RepurchasedHandler repurchasedHandler,
        InventoryEquipmentData[] newInvenEquipDatas, InventoryItemData[] newInvenItemDatas, InventoryRuneData[] newInvenRuneDatas, TicketData[] newTicketDatas, int[] itemCounts, WindowType callerWindowType = WindowType.NormalShop)
    {
        // This path skips ProcessStartDirection, so it calls ReadyDirection itself.
        ReadyDirection();

        _currentShopData = shopData;

        // Entries are added in the fixed order equipment, runes, items, tickets. Within each kind,
        // entry n therefore lines up with array element n, which the per-kind cursors in
        // ReadyGachaResultData rely on. No count is set here; item counts come from itemCounts
        // instead.
        List<RewardObject> serverRewardList = new List<RewardObject>();
        if (newInvenEquipDatas != null)
        {
            for (int i = 0; i < newInvenEquipDatas.Length; i++)
            {
                RewardObject ro = new RewardObject();
                ro.reward_type = ServerResourceType.Equipment;
                // Codes are written as uppercase hexadecimal text, so a dataId of 255 becomes
                // "FF"; the Item branch of ReadyGachaResultData decodes the code with
                // ConvertHexU32 before comparing it to dataId.
                ro.code = newInvenEquipDatas[i].dataId.ToString("X");
                serverRewardList.Add(ro);
            }
        }

        if (newInvenRuneDatas != null)
        {
            for (int i = 0; i < newInvenRuneDatas.Length; i++)
            {
                RewardObject ro = new RewardObject();
                ro.reward_type = ServerResourceType.Rune;
                ro.code = newInvenRuneDatas[i].dataId.ToString("X");
                serverRewardList.Add(ro);
            }
        }
        
        if (newInvenItemDatas != null)
        {
            for (int i = 0; i < newInvenItemDatas.Length; i++)
            {
                RewardObject ro = new RewardObject();
                ro.reward_type = ServerResourceType.Item;
                ro.code = newInvenItemDatas[i].dataId.ToString("X");
                serverRewardList.Add(ro);
            }
        }
        if (newTicketDatas != null)
        {
            for (int i = 0; i < newTicketDatas.Length; i++)
            {
                RewardObject ro = new RewardObject();
                ro.reward_type = ServerResourceType.TicketDungeonTicket;
                ro.code = newTicketDatas[i].id.ToString("X");
                serverRewardList.Add(ro);
            }
        }

        // No monster array is passed, so this list holds no Monster rewards.
        List<GachaResultItem> gachaResultItemList = ReadyGachaResultData(serverRewardList, newInvenEquipDatas, null, newInvenItemDatas, newInvenRuneDatas, newTicketDatas, itemCounts);

        LoadDirection(repurchasedHandler, gachaResultItemList, callerWindowType);
    }

    // 뽑기 준비
    void ReadyDirection()
    {
        // The back button stays locked for the whole direction; only EndDirection releases it, so
        // replays keep it locked.
        InputController.instance.isPopupBackButtonLock = true;
        
        if (_camearaObj != null)
        {
            GameObject.Destroy(_camearaObj);
        }

        _gachaDirector = null;
        _newGachaDirector = null;

        // Removes any existing gacha window and hides the game background. Shop data and the
        // replay count are kept, which lets OneMoreDirect reuse them.
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.Gacha);
        EventGenerator.instance.UpdateGUI(GUIEventType.DisableGameBackground, WindowType.Gacha);
    }

    // 뽑기 입력
    void LoadDirection(GachaDirector.RepurchasedHandler repurchasedHandler, List<GachaResultItem> gachaResultItemList, WindowType callerWindowType)
    {
        WidgetGUIPrefabs ui = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        // Stored so the next ReadyDirection or EndDirection can destroy it.
        _camearaObj = GameObject.Instantiate(ui.shopDirect2DCamera) as GameObject;
        GameObject directionObject = null;

        // Shop data takes precedence; the contents data resource id is used only when no shop data
        // is set.
        if (_currentShopData != null)
        {
            directionObject = SetGachaDirection(_currentShopData.itemId, _camearaObj);

        }
        else
        {
            directionObject = SetGachaDirection(_currentShopContentsData.resourceId, _camearaObj);

        }
        // The spawned effect object has to carry a NewGachaDirector, which receives the caller
        // window, the results and the completion callback.
        _newGachaDirector = directionObject.GetComponent<NewGachaDirector>();
        // The handler is wrapped in a null check, so callers such as OneMoreDirect may pass null.
        _newGachaDirector.SetDirectionInfo(callerWindowType ,gachaResultItemList, () =>
        {
            if (repurchasedHandler != null)
                repurchasedHandler.Invoke();
        });
    }


    // 서버에 전달된 반환 값을 매핑
    List<GachaResultItem> ReadyGachaResultData(List<RewardObject> ServerRewardList, InventoryEquipmentData[] newEquipments, InventoryMonsterData[] newMonsters,
        InventoryItemData[] newItems, InventoryRuneData[] newRunes, TicketData[] newTickets, int[] itemCounts = null)
    {
        // There is one cursor per kind, and the nth reward of a kind takes element n of that
        // kind's array. Rewards [Equipment, Rune, Equipment] yield equips[0], runes[0], equips[1].
        // Each kind's array must hold at least as many entries as there are rewards of that kind.
        int equipCount = 0;
        int monsterCount = 0;
        int runeCount = 0;
        int ticketCount = 0;

        List<GachaResultItem> gachaResultItemList = new List<GachaResultItem>();

        for (int i = 0; i < ServerRewardList.Count; i++)
        {
            RewardObject rewardObject = ServerRewardList[i];
            GachaResultItem gachaResultItem = new GachaResultItem();

            gachaResultItem.serverResourceType = rewardObject.reward_type;
            // Count is copied from the reward first; only the Item branch can override it from
            // itemCounts.
            gachaResultItem.count = rewardObject.count;

            switch (rewardObject.reward_type)
            {
                case ServerResourceType.Equipment:                    
                    
                        gachaResultItem.inventoryEquip = newEquipments[equipCount];
                        equipCount++;                        
                    

                    gachaResultItem.itemName = gachaResultItem.inventoryEquip.name;
                    gachaResultItem.equipQuality = (EquipQuality)gachaResultItem.inventoryEquip.data.quality;

                    // The first match wins: set gear is reported as SetGear even if it is also
                    // magic or platinum, and magic beats platinum.
                    if (gachaResultItem.inventoryEquip.data.equipType == (int)EquipType.Set)
                    {
                        gachaResultItem.equipProperty = GachaEquipPropertyType.SetGear;
                    }
                    else if (Global.IsValidValue(gachaResultItem.inventoryEquip.data.magicequip))
                    {
                        gachaResultItem.equipProperty = GachaEquipPropertyType.MagicEquip;
                    }
                    else if (gachaResultItem.inventoryEquip.isPlatinumEquip())
                    {
                        gachaResultItem.equipProperty = GachaEquipPropertyType.Platinum;
                    }
                    else
                    {
                        gachaResultItem.equipProperty = GachaEquipPropertyType.None;
                    }
                    
                    break;

                case ServerResourceType.Rune:
                    // Runes advance their own cursor, separate from the equipment cursor.
                    gachaResultItem.inventoryRune = newRunes[runeCount];
                    runeCount++;
                    gachaResultItem.itemName = gachaResultItem.inventoryRune.name;
                    gachaResultItem.equipQuality = (EquipQuality)gachaResultItem.inventoryRune.data.runeGrade;
                    break;

                case ServerResourceType.Monster:
                    gachaResultItem.inventoryMonster = newMonsters[monsterCount];
                    monsterCount++;
                    gachaResultItem.itemName = gachaResultItem.inventoryMonster.name;
                    break;

                case ServerResourceType.Item:

                    // Items are matched by id rather than by cursor. The decoded code is compared
                    // with each item's dataId and the first match is used. itemCounts is indexed
                    // by the matched position j, so it runs parallel to newItems. With no match,
                    // the entry keeps only its type and count.
                    for (int j = 0; j < newItems.Length; j++)
                    {
                        int serverHexItemId = DataFunc.ConvertHexU32(rewardObject.code);
                        if (serverHexItemId == newItems[j].dataId)
                        {
                            gachaResultItem.inventoryItem = newItems[j];
                            gachaResultItem.itemName = gachaResultItem.inventoryItem.name;
                            if (itemCounts != null)
                                gachaResultItem.count = itemCounts[j];

                            break;
                        }
                    }
                    break;

                // Currency rewards have no inventory object; only a localized name is set.
                case ServerResourceType.Gold:
                    gachaResultItem.itemName = StringTableManager.GetString(UIText.CommonGold);
                    break;

                case ServerResourceType.Manastone:
                    gachaResultItem.itemName = StringTableManager.GetString(UIText.CommonManaStone);
                    break;

                case ServerResourceType.Stamina:
                    gachaResultItem.itemName = StringTableManager.GetString(UIText.CommonEnergy);
                    break;
                case ServerResourceType.TicketDungeonTicket:
                    // Tickets are indexed by their own per-kind cursor.
                    gachaResultItem.ticketDatas = newTickets[ticketCount];
                    // Ticket entries get no itemName.
                    ticketCount++;
                    break;

            }
            // Every reward is added, including kinds without a case, which keep only their type
            // and count; the list order equals the reward order.
            gachaResultItemList.Add(gachaResultItem);
        }


        return gachaResultItemList;

    }

    /// <summary>
    /// Plays the GachaEquip effect under the given parent and returns the spawned object;
    /// LoadDirection takes its director from that object.
    /// </summary>
    GameObject SetGachaDirection(int coocooDirectionId, GameObject parentGameObject)
    {
        EffectId effectId = EffectId.None;

        effectId = EffectId.GachaEquip;

        return EffectManager.PlayEffect(effectId, parentGameObject, false, true);
    }

    /// <summary>
    /// 이벤트 무료 뽑기인지 여부
    /// </summary>
    /// <param name="shopID"></param>
    /// <returns></returns>
    public bool IsFreeCoocoo(int shopID)
    {
        // True only when the id equals the value of the Event coocoo type.
        if (shopID == (int)CoocooType.Event)
            return true;

        return false;
    }
    public int GetEffectID()
    {
        // Uses the same precedence as LoadDirection: the shop data item id first, then the
        // contents data resource id.
        if(currentShopData != null)
        {
            return DataFunc.ConvertDecToHex(GachaManager.instance.currentShopData.itemId);
        }
        else
        {
            return DataFunc.ConvertDecToHex(GachaManager.instance.currentShopContentsData.resourceId);
        }
    }
}
