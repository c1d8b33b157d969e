/*
 * Keeps the player's owned creature list in a single shared instance. When visiting another lord,
 * it swaps in a cached list for that lord, so every lookup, count and removal made through items
 * acts on whichever list is current. Adding a creature skips ones flagged in the hide table,
 * records its id in two stored comma-separated lists of newly obtained creatures, and refreshes
 * the open inventory windows. MakeNewOptainList later loads one of those lists so
 * IsContainNewOptain can answer from it. Clear puts the lists, the selection and the sort type
 * back to their starting state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InventoryCreatureManager
{
    List<InventoryCreatureData> _creatureItems = new List<InventoryCreatureData> ();
    /// <summary>
    /// Visit caches keyed by lord id. SetVisitMode creates the entries and empties the whole
    /// dictionary once it holds 50.
    /// </summary>
    Dictionary<long, List<InventoryCreatureData>> visitModeItems = new Dictionary<long, List<InventoryCreatureData>> ();
    /// <summary>
    /// Points at either _creatureItems or one visit cache, and every member that goes through items
    /// follows this reference.
    /// </summary>
    List<InventoryCreatureData> _items;
    public InventoryCreatureSortType sortType = InventoryCreatureSortType.Level; //notice: SortType을 정렬시 고정하는 방법으로 UI구현됨
    
    public bool currentIsVisitModeCreature { get; private set; }

    /// <summary>
    /// ES2 keys for the two stored newly-obtained lists. SaveNewCreatureOptain writes both, and
    /// MakeNewOptainList reads one of them.
    /// </summary>
    string SubSceneNewCreatureDataTag = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetSubSceneHero");
    string HeroInventoryNewCreatureDataTag = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetHero");
    bool _updateDynamicPotentialData;

    List<long> listSelectedItems = new List<long> ();
    public int selectMaxCount = -1;

    /// <summary>
    /// Data ids loaded from one stored list; only MakeNewOptainList fills this list.
    /// </summary>
    List<int> newOptainItems = new List<int>();

    /// <summary>
    /// The constructor is private, so the only instance is _instance, created when the type is
    /// first used, with the owned list as the current one.
    /// </summary>
    InventoryCreatureManager ()
    {
        _items = _creatureItems;
    }
    static readonly InventoryCreatureManager _instance = new InventoryCreatureManager();

    public List<InventoryCreatureData> creatureItems
    {
        get { return _creatureItems; }
    }

    public List<InventoryCreatureData> items {
        get { return _items; }
    }

    public int maxCount {
        get { return CreatureKindManager.instance.maxCount; }
    }

    public int count {
        get { return items.Count; }
    }

    public int selectCount {
        get { return listSelectedItems.Count; }
    }

    /// <summary>
    /// True while fewer items are selected than selectMaxCount. With the default of -1 it is always
    /// false, since a count never falls below zero.
    /// </summary>
    public bool isCaneSelect ()
    {
        return selectCount < selectMaxCount ? true : false;
    }

    public bool updateDynamicPotentialData {
        get { return _updateDynamicPotentialData; }
        set { _updateDynamicPotentialData = value; }
    }

    public static InventoryCreatureManager instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Also points items back at the owned list, but leaves currentIsVisitModeCreature as it was.
    /// </summary>
    public void Clear ()
    {
        _creatureItems.Clear ();
        visitModeItems.Clear ();
        newOptainItems.Clear();

        listSelectedItems.Clear ();
        _items = _creatureItems;
        sortType = InventoryCreatureSortType.Level;
        selectMaxCount = -1;

        updateDynamicPotentialData = false;
    }

    
    /// <summary>
    /// NOTICE: 최초 캐릭터 리스트에 정보 셋팅에 쓰인다
    /// </summary>
    /// <param name="item"></param>
    public void AddOwnedCreature(InventoryCreatureData item)
    {
        // Creatures whose hide-table row has herolist equal to 1 are dropped. Unlike AddItem,
        // nothing is stored as new and no window is refreshed, so bulk loading does not mark
        // creatures as new.
        if ( item == null )
            return;

        var data = CreatureHideTableManager.GetDataWithValue(0, item.dataId);
        if (data != null)
        {
            if ( data.herolist == 1 )
                return;
        }
        
        items.Add(item);
    }

    /// <summary>
    /// Uses the same hide-table filter as AddOwnedCreature, then records the id as newly obtained.
    /// It then refreshes the creature window if it is open, and the costume list.
    /// </summary>
    public void AddItem (InventoryCreatureData item)
    {
        if (item == null) {
            return;
        }
        var data = CreatureHideTableManager.GetDataWithValue(0, item.dataId);
        if (data != null)
        {
            if ( data.herolist == 1 )
            return;
        }
        items.Add (item);
        SaveNewCreatureOptain(item.dataId);
        
        var subSceneHeroListGUI = GUIManager.instance.GetWindow( WindowType.InventoryCreature ) as InventoryCreatureGUI;
        if ( subSceneHeroListGUI != null )
        {
            // 정보 갱신
            subSceneHeroListGUI.InitForceByDataTable();
        }

        InventoryCostumeManager.instance.UpdateGUIList();
    }

    /// <summary>
    /// 서버 기능으로만 사용 해야 함
    /// </summary>
    /// <param name="instancId"></param>
    /// <param name="info"></param>
    public void UpdateItem(long instancId, CreatureInfo info)
    {
        // Searches _creatureItems directly, so a creature that is only in a visit cache is never
        // updated here.
        InventoryCreatureData item = _creatureItems.Find(x => x.instanceId == instancId);
        if (item != null)
            item.CopyData(info);
    }

    public InventoryCreatureData GetItem (long instanceId)
    {
        // Ids rejected by Global.IsInvalidValue return null without a scan.
        if ( Global.IsInvalidValue((float)instanceId) ) 
            return null;

        for (int i=0; i<items.Count; i++) {
            if (items [i].instanceId == instanceId) {
                return items [i];
            }
        }
        return null;
    }

    public InventoryCreatureData GetItem (int index)
    {
        // An index at or past the end gives null.
        if (index < items.Count)
            return items [index];
        return null;
    }

    public InventoryCreatureData GetItemAsSameCreature (int id)
    {
        foreach (var item in items) {
            if (GameRule.IsSameCreature (id, item.id)) {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first match in idList order, not in inventory order.
    /// </summary>
    public InventoryCreatureData GetItemAsSameCreature (List<int> idList)
    {
        for (int i = 0; i < idList.Count; i++) {

            int id = idList [i];
            var creature = InventoryCreatureManager.instance.GetItemAsSameCreature (id);
            if (creature != null) {
                return creature;
            }
        }
        return null;
    }

    public void GetItemAsJopType (JobType jopType, List<InventoryCreatureData> creatureList, bool listClear = true)
    {
        if (null == creatureList) {
            Debug.LogError ("InventoryCreatureManager.GetItemAsJopType() ERROR! creatureList == null");
            return;
        }

        // With listClear false, matches are appended after whatever the caller's list already
        // holds.
        if (listClear) {
            creatureList.Clear ();
        }
        foreach (var item in items) {
            if (item.jobType == jopType) {
                creatureList.Add (item);
            }
        }
    }

    public int GetIndex (long instanceId)
    {
        // -1 is treated as no id and is also what comes back when nothing matches, so callers
        // treat -1 as not found.
        if (instanceId == -1)
            return -1;

        for (int i=0; i<items.Count; i++) {
            if (items [i].instanceId == instanceId) {
                return i;
            }
        }
        // NOTICE: 나중에 추가 되는게 뒤에 붇는 형태 일수도 있어 -1을 리턴하는게 맞을듯...
        return -1;
    }

    public bool HasItem (long instanceId)
    {
        return GetItem (instanceId) != null;
    }

    public void RemoveItemAt (int index)
    {
        if (index < 0 || index >= items.Count) {
            return;
        }
        
        items.RemoveAt (index);
    }

    /// <summary>
    /// An unknown id returns null and removes nothing. Otherwise each of the creature's equipment
    /// slots 0 to 14 is passed to InventoryEquipmentManager.RemoveItem before the creature leaves
    /// the current list, so its gear leaves the equipment inventory too.
    /// </summary>
    public InventoryCreatureData RemoveItem (long instanceId)
    {
        var item = GetItem (instanceId);
        if (item == null) {
            return item;
        }
        for (int i = 0; i < 15; i++) {
            InventoryEquipmentManager.instance.RemoveItem (item.GetEquipment (i));
        }
        
        items.Remove (item);

        return item;
    }

    /// <summary>
    /// Entering visit mode reuses the cache for lordID or creates an empty one. When 50 caches
    /// already exist, all of them are discarded first, including other lords' data. Leaving visit
    /// mode points items back at the owned list and keeps the caches.
    /// </summary>
    public void SetVisitMode (bool visitMode, long lordID = -1)
    {
        currentIsVisitModeCreature = visitMode;
        if (visitMode) {
            var cache = GetVisitCache (lordID);
            if (cache == null) {
                if (visitModeItems.Count >= 50) {
                    visitModeItems.Clear ();
                }
                cache = new List<InventoryCreatureData> ();
                visitModeItems.Add (lordID, cache);
            }
            _items = cache;
        } else {
            _items = _creatureItems;
        }
    }

    public List<InventoryCreatureData> GetVisitCache (long lordID)
    {
        List<InventoryCreatureData> ret = null;
        visitModeItems.TryGetValue (lordID, out ret);
        return ret;
    }

    public void ClearVisitCache (long lordID)
    {
        visitModeItems.Remove (lordID);
    }

    public void ClearAllVisitCache ()
    {
        visitModeItems.Clear ();
    }

    /// <summary>
    /// Returns -1 for an empty list and the largest grade otherwise, stopping the scan as soon as a
    /// grade of 6 is seen.
    /// </summary>
    public int GetHieghestGradeOfAllCharacter()
    {
        if ( null == instance.items )
            return -1;
        
        int grade = -1;
        foreach (var item in instance.items) {
            if (item.grade >= grade) {
                grade = item.grade;
                if (grade == 6) {
                    return grade;
                }
            }
        }
        return grade;
    }

    /// <summary>
    /// Puts the hex form of dataID at the front of each stored list: stored "1A,2B" with dataID
    /// 0x3C becomes "3C,1A,2B". Ids already present are not filtered out. Both lists receive the
    /// same id, and then the new-hero menu notice is switched on.
    /// </summary>
    public void SaveNewCreatureOptain(int dataID)
    {
        string strDataID = dataID.ToString("X");
        string strNewSubSceneItems = ES2.Exists (SubSceneNewCreatureDataTag) ? ES2.Load<string> (SubSceneNewCreatureDataTag) : string.Empty;
        string saveSubSceneItems = string.Empty;
        if (string.IsNullOrEmpty (strNewSubSceneItems)) {
            saveSubSceneItems = strDataID;
        }
        else {
            var newSubSceneItems = strNewSubSceneItems.Split(',');
            saveSubSceneItems = strDataID;
            for (int i = 0; i < newSubSceneItems.Length; i++) {
                saveSubSceneItems = string.Format ("{0},{1}", saveSubSceneItems, newSubSceneItems [i]);
            }
        }
        ES2.Save (saveSubSceneItems, SubSceneNewCreatureDataTag);
        
        string strNewHeroInventoryItems = ES2.Exists (HeroInventoryNewCreatureDataTag) ? ES2.Load<string> (HeroInventoryNewCreatureDataTag) : string.Empty;
        string saveHeroInventoryItems = string.Empty;
        if (string.IsNullOrEmpty (strNewHeroInventoryItems)) {
            saveHeroInventoryItems = strDataID;
        }
        else {
            var newHeroInventoryItems = strNewHeroInventoryItems.Split(',');
            saveHeroInventoryItems = strDataID;
            for (int i = 0; i < newHeroInventoryItems.Length; i++) {
                saveHeroInventoryItems = string.Format ("{0},{1}", saveHeroInventoryItems, newHeroInventoryItems [i]);
            }
        }
        ES2.Save (saveHeroInventoryItems, HeroInventoryNewCreatureDataTag);

        EventGenerator.instance.UpdateMenuNotify (MenuNotifyType.ShowNewHero, true);
    }

    /// <summary>
    /// An unrecognised type returns before the clear, leaving the previous newOptainItems in place.
    /// Otherwise the list is rebuilt from the stored hex ids, skipping empty entries.
    /// </summary>
    public void MakeNewOptainList(NewOptainCreatureTypes type)
    {
        string strTag = string.Empty;
        if (NewOptainCreatureTypes.SubScenario == type)
            strTag = SubSceneNewCreatureDataTag;
        else if (NewOptainCreatureTypes.HeroInventory == type)
            strTag = HeroInventoryNewCreatureDataTag;

        if (string.IsNullOrEmpty (strTag))
            return;
        newOptainItems.Clear ();
        char[] delimiterChars = { ',' };
        string strItems = ES2.Exists (strTag) ? ES2.Load<string> (strTag) : string.Empty;
        string[] strNewItems = strItems.Split (delimiterChars, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < strNewItems.Length; i++) {
            newOptainItems.Add (DataFunc.ConvertHexU32 (strNewItems [i]));
        }
    }
    public bool IsContainNewOptain(int dataID)
    {
        return newOptainItems.Contains (dataID);
    }

    /// <summary>
    /// Collects the data ids of items that are members of the team's played team, in inventory
    /// order rather than slot order. The array is sized to maxTeamMemberCount, and unfilled entries
    /// stay 0.
    /// </summary>
    public int[] GetTeamCreatureIDs (TeamManager currentTeam)
    {
        int index = 0;
        int[] creatureDataIds = new int[currentTeam.maxTeamMemberCount];
        for (int i = 0; i < items.Count; i++) {
            int memberIndex = currentTeam.GetMemberIndex (currentTeam.playedTeamIndex, items [i].instanceId);
            // Stops once the array is full, so extra members cannot run past its end.
            if (Global.IsValidValue(memberIndex)) {
                creatureDataIds [index++] = items [i].dataId;
                if (creatureDataIds.Length == index)
                    break;
            }
        }
        return creatureDataIds;
    }
}
