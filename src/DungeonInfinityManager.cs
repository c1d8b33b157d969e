/*
 * Tracks the monthly infinity dungeon through a lazily created singleton. It loads the dungeons
 * scheduled for the current month into parallel main and sub-stage lists, and keeps clear records
 * and per-level dungeon totals. It also starts a run and sends its result to the server. Server
 * events drive its state: a schedule update marks a new season and drops clear records, a data
 * update recounts totals, picks the highest unlocked level and reloads the lists, and a
 * blocked-entry event wipes the cache. The month comes from the saved yymm value, and stage data
 * plus a list version are cached in ES2 files.
 */
using System.Collections.Generic;
using UnityEngine;



public class DungeonInfinityManager
{
    private static DungeonInfinityManager _instance = null;
    public DungeonInfinityLevelType currentInfinityLevelType = DungeonInfinityLevelType.Max;//Normal 부터 Hell까지
    /// <summary>
    /// Main-path dungeons; each index pairs with the same index in routeDataes, and the two
    /// sub-stage lists pair the same way.
    /// </summary>
    public List<DungeonData> dungeonDataes = new List<DungeonData>();
    public List<RouteData> routeDataes = new List<RouteData>();  //메인 경로
    public List<DungeonData> sideDungeonDataes = new List<DungeonData>();
    public List<RouteData> sideRouteDataes = new List<RouteData>();  // 서브경로
    /// <summary>
    /// Keyed by the DungeonData object itself, so lookups by dungeon id must scan the entries, as
    /// GetFirstTurnCamp does.
    /// </summary>
    public Dictionary<DungeonData, InfinityDungeonSchedule> dungeonScheduleDic = new Dictionary<DungeonData, InfinityDungeonSchedule>();
    public Dictionary<DungeonInfinityLevelType, List<DungeonClear>> dungeonClearList = new Dictionary<DungeonInfinityLevelType, List<DungeonClear>>();
    /// <summary>
    /// Filled once by DataInitTotalCount and counting sub-stages; GetDungeonTotalCount subtracts
    /// those when asked.
    /// </summary>
    public Dictionary<DungeonInfinityLevelType, int> dungeonTotalCount = new Dictionary<DungeonInfinityLevelType, int>();

    public bool isShowNewSeason = false;
    /// <summary>
    /// Appended to the lord's nickname to form the per-user file that records which stage events
    /// were already shown.
    /// </summary>
    private readonly string es2Identifier = "InfinityBespeakEvent.dat";
    public int infinityMyRank = -1;

    //Info index yymm 어느 연도/달에 속해져있는지(예: 1202)
    public int yymm
    {
        get
        {
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "yymm");
            // Returns -1 when nothing is saved, and DataInit then takes -1 % 100 = -1 as the
            // month.
            int value = ES2.Exists(path) ? ES2.Load<int>(path) : -1;
            return value;
        }
        set
        {
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "yymm");
            ES2.Save(value, path);
        }
    }

    public int infinityDungeonSystemListVersion
    {
        get
        {
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "infinityDungeonSystemListVersion");
            // Also -1 when unsaved; ClearLocalCache writes -1 back to force the same state.
            int value = ES2.Exists(path) ? ES2.Load<int>(path) : -1;
            return value;
        }
        set
        {
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "infinityDungeonSystemListVersion");
            ES2.Save(value, path);
        }
    }

    public static DungeonInfinityManager instance
    {
        get
        {
            // The event handler is attached only when the instance is first created, so it is
            // subscribed exactly once.
            if (_instance == null)
            {
                _instance = new DungeonInfinityManager();
                
                EventGenerator.instance.OnInfinityDungeonEvent += _instance.OnInfinityDungeonEvent;
            }

            return _instance;
        }
    }

    public void Clear()
    {
        // Only the main list is emptied; DataInit clears the other lists and the schedule map
        // itself.
        dungeonDataes.Clear();
    }

    public void ClearInfinityClearRecord()
    {
        dungeonClearList.Clear();
    }

    private void DataInitTotalCount()
    {
        // Totals are computed once and kept; later calls return at once even if dungeon data
        // changed.
        if (dungeonTotalCount.Count > 0)
            return;

        foreach (DungeonData curDungeon in DungeonDataManager.instance.data)
        {
            if (GameRule.instance.IsInfinityDungeon(curDungeon.regionId) == false)
                continue;

            // Example: three dungeons in regions that map to Hard leave dungeonTotalCount[Hard] at
            // 3.
            DungeonInfinityLevelType currentInfinityLevelType = GameRule.instance.GetInfinityLevelType(curDungeon.regionId);
            if (dungeonTotalCount.ContainsKey(currentInfinityLevelType) == false)
            {
                dungeonTotalCount.Add(currentInfinityLevelType, 0);
            }
            dungeonTotalCount[currentInfinityLevelType]++;
        }
    }

    /// <summary>
    /// Rebuilds the lists from every DungeonData matched to a schedule entry for the current month.
    /// With isAll false only the region of levelType is used and currentInfinityLevelType is set.
    /// With isAll true every infinity region is used and the current level is left unchanged.
    /// </summary>
    public void DataInit(DungeonInfinityLevelType levelType, bool isAll = false)
    {
        dungeonDataes.Clear();
        sideDungeonDataes.Clear();

        routeDataes.Clear();
        sideRouteDataes.Clear();

        dungeonScheduleDic.Clear();

        int prevregionId = -1;
        if (isAll == false)
        {
            //선택한 난이도의 지역
            prevregionId = GameRule.instance.GetInfinityDungoenRegionID(levelType);
            currentInfinityLevelType = levelType;
        }

        // yymm 1202 gives month 2, so only schedule entries with stageMonth 2 are used.
        int curMonth = instance.yymm % 100;
        InfinityDungeonData curInfinityDungeonData = null;
        RouteData routeData = null;

        foreach (DungeonData dungeonData in DungeonDataManager.instance.data)
        {
            if (isAll == true)
            {
                if (GameRule.instance.IsInfinityDungeon(dungeonData.regionId) == false)
                    continue;
            }
            else
            {
                if (dungeonData.regionId != prevregionId)
                    continue;
            }

            foreach (InfinityDungeonSchedule infinityDungeonSchedule in InfinityDungeonScheduleManager.instance.data)
            {
                if (infinityDungeonSchedule.stageMonth != curMonth)
                    continue;

                if (dungeonData.dgId != infinityDungeonSchedule.dgId)
                    continue;

                // These writes go into the shared DungeonData objects of DungeonDataManager, so
                // every other reader sees the monthly values.
                dungeonData.endTurn = infinityDungeonSchedule.endTurn;
                dungeonData.extraLevel = infinityDungeonSchedule.extraLevel;
                dungeonData.extraSkillLevel = infinityDungeonSchedule.extraSkillLevel;

                curInfinityDungeonData = InfinityDungeonDataManager.GetData(infinityDungeonSchedule.stageId);
                if (curInfinityDungeonData != null)
                {
                    dungeonData.mapPrefeb = curInfinityDungeonData.mapPrefeb;
                    dungeonData.mainDesc = curInfinityDungeonData.mainDesc;
                    dungeonData.miNo = curInfinityDungeonData.miNo;
				}

                // The route is added even if this lookup finds none, which keeps the dungeon and
                // route lists aligned by index.
                routeData = RouteDataManager.GetRouteAtDungeonId(dungeonData.dgId);
                
                DungeonType dungeonType = (DungeonType)dungeonData.dgType;

                if (dungeonType == DungeonType.InfinitySubStage)
                {
                    sideDungeonDataes.Add(dungeonData);
                    sideRouteDataes.Add(routeData);
                }
                else
                {
                    dungeonDataes.Add(dungeonData);
                    routeDataes.Add(routeData);
                }

                // If two entries of the same month name one dungeon, it is added to a list twice
                // and this map keeps the last entry.
                dungeonScheduleDic[dungeonData] = infinityDungeonSchedule;
            }
        }
    }

    public DungeonData GetInifinityData(int index)
    {
        // Returns null when index is at or past the list count or is rejected by
        // Global.IsInvalidValue.
        if (dungeonDataes.Count <= index || Global.IsInvalidValue(index))
            return null;

        try
        {
            return dungeonDataes[index];
        }
        catch
        {
            return null;
        }
    }

    public bool IsCurrentLastBoss(int dungeonID)
    {
        // Any level type other than the three listed, such as the Max start value, falls back to
        // the Hell boss type.
        DungeonType level = DungeonType.InfinityHellBoss;

        switch (currentInfinityLevelType)
        {
            case DungeonInfinityLevelType.Normal:
                level = DungeonType.InfinityNormalBoss; break;
            case DungeonInfinityLevelType.Hard:
                level = DungeonType.InfinityHardBoss; break;
            case DungeonInfinityLevelType.Hell:
                level = DungeonType.InfinityHellBoss; break;
        }

        // Only the main list is searched, so a sub-stage never counts as the last boss.
        foreach (DungeonData curDungeon in dungeonDataes)
        {
            if (curDungeon.dgType != (byte)level)
                continue;

            if (curDungeon.dgId == dungeonID)
                return true;
        }

        return false;
    }

    public DungeonData GetLastBossDungeonDataAtLevelType(DungeonInfinityLevelType levelType)
    {
        DungeonType dungeonType = DungeonType.InfinityHellBoss;

        switch (levelType)
        {
            case DungeonInfinityLevelType.Normal:
                dungeonType = DungeonType.InfinityNormalBoss; break;
            case DungeonInfinityLevelType.Hard:
                dungeonType = DungeonType.InfinityHardBoss; break;
            case DungeonInfinityLevelType.Hell:
                dungeonType = DungeonType.InfinityHellBoss; break;
        }

        // Searches only what the last DataInit loaded, so a level whose dungeons were not loaded
        // yields null.
        foreach (DungeonData curDungeon in dungeonDataes)
        {
            if (curDungeon.dgType == (byte)dungeonType)
                return curDungeon;
        }
        return null;
    }

    public RouteData GetInfinityDungeonRouteData(int dungeonID)
    {
        // Main routes are checked before sub-stage routes; the first route with a matching dgId
        // wins.
        foreach (RouteData curRouteData in routeDataes)
        {
            if (curRouteData.dgId == dungeonID)
                return curRouteData;
        }

        foreach (RouteData curRouteData in sideRouteDataes)
        {
            if (curRouteData.dgId == dungeonID)
                return curRouteData;
        }

        return null;
    }

    public InfinityDungeonData GetInfinityDungeonData(int dungeonID)
    {
        int stageID = -1;
        int curMonth = yymm % 100;
        // There is no break, so when several entries of this month match, the last one's stageId
        // is used.
        foreach (InfinityDungeonSchedule infinityDungeonSchedule in InfinityDungeonScheduleManager.instance.data)
        {
            if (infinityDungeonSchedule.stageMonth != curMonth)
                continue;

            if (infinityDungeonSchedule.dgId == dungeonID)
            {
                stageID = infinityDungeonSchedule.stageId;
            }
        }

        // Guards the case where no schedule entry matched and stageID kept its start value.
        if (Global.IsInvalidValue(stageID))
            return null;

        foreach (InfinityDungeonData curData in InfinityDungeonDataManager.instance.data)
        {
            if (curData.stageId == stageID)
                return curData;
        }

        return null;
    }

    public GameCampType GetFirstTurnCamp(int dungeonID)
    {
        foreach (KeyValuePair<DungeonData, InfinityDungeonSchedule> curdata in dungeonScheduleDic)
        {
            if (curdata.Key.dgId == dungeonID)
            {
                // A schedule with a valid monsterFirstTurn lets the opponent camp move first;
                // otherwise, and for unknown dungeons, the player starts.
                return (Global.IsValidValue(curdata.Value.monsterFirstTurn) ? GameCampType.Opponent0 : GameCampType.Player0);
            }
        }

        return GameCampType.Player0;
    }

    public void AddDungeonClear(InfinityClear infinityClearInfo)
    {
        // The new record is built first only to read its dungeon id; a dungeon already recorded
        // under any level is left untouched.
        DungeonClear dungeonClear = new DungeonClear(infinityClearInfo);
        if (GetDungeonClear(dungeonClear.dungeonID) != null)
        {
            return;
        }

        // The level bucket comes from the dungeon's region, so dungeonData is loaded here.
        DungeonInfinityLevelType levelType = GameRule.instance.GetInfinityLevelType(dungeonClear.dungeonData.regionId);

        dungeonClear.scoreGrade = 1;

        if (dungeonClearList.ContainsKey(levelType) == false)
        {
            dungeonClearList.Add(levelType, new List<DungeonClear>());
        }

        dungeonClearList[levelType].Add(dungeonClear);

        // Runs after the record is stored, so the show marker is written only for the first clear
        // of each dungeon.
        SaveInfinityDungeonData(dungeonClear.dungeonID);
    }

    private void SaveInfinityDungeonData(int dungeonId)
    {
        InfinityDungeonData curInfinityDungeonData = instance.GetInfinityDungeonData(dungeonId);
        if (curInfinityDungeonData == null)
        {
            return;
        }

        //보여준(또는 SKIP 포함) 파일이 존재하면 파일 작성을 SKIP한다.
        if (IsExistShowData(curInfinityDungeonData) == true)
        {
            return;
        }

        //보여준(또는 SKIP 포함) 파일이 존재하지 않으면 파일을 작성한다.
        SaveShowEventData(curInfinityDungeonData);
    }


    public bool IsExistShowData(InfinityDungeonData infinitydungeondata)
    {
        // The file is per nickname and the tag is the map prefab name without its first eight
        // characters; SaveShowEventData builds both the same way so the lookup matches.
        string path = string.Format("{0}{1}", LordUserManager.instance.lordUser.nickName, es2Identifier);
        string key = infinitydungeondata.mapPrefeb.Substring(8);

        bool result = false;
        try
        {
            if (ES2.Exists(path) == true)
            {
                using (ES2Reader reader = ES2Reader.Create(path))
                {
                    if (reader.TagExists(key) == true)
                        result = true;
                }
            }
        }
        catch { }

        return result;
    }

    private void SaveShowEventData(InfinityDungeonData infinitydungeondata)
    {
        string path = string.Format("{0}{1}", LordUserManager.instance.lordUser.nickName, es2Identifier);
        string value = string.Empty;
        string key = infinitydungeondata.mapPrefeb.Substring(8);

        try
        {
            using (ES2Writer writer = ES2Writer.Create(path))
            {
                // Stores stageId and miNo joined by a pipe, e.g. 12 and 3 become "12|3".
                writer.Write(string.Format("{0}|{1}", infinitydungeondata.stageId, infinitydungeondata.miNo), key);
                writer.Save();
            }
        }
        catch { }
    }

    public DungeonClear GetDungeonClear(int dungeonID)
    {
        foreach (DungeonInfinityLevelType key in dungeonClearList.Keys)
        {
            foreach (DungeonClear curDungeonClear in dungeonClearList[key])
            {
                if (curDungeonClear.dungeonID == dungeonID)
                    return curDungeonClear;
            }
        }
        return null;
    }

    public int GetDungeonClearCount(DungeonInfinityLevelType levelType, bool containSubStage = true)
    {
        if (dungeonClearList.ContainsKey(levelType) == false)
            return 0;

        // With sub-stages included this is just the record count; otherwise InfinitySubStage
        // records are skipped.
        if (containSubStage == true)
            return dungeonClearList[levelType].Count;

        int nearstClearCount = 0;
        foreach (DungeonClear curDungeonClear in dungeonClearList[levelType])
        {
            if (curDungeonClear.dungeonData.dgType != (byte)DungeonType.InfinitySubStage)
                nearstClearCount++;
        }

        return nearstClearCount;
    }

    public bool IsAllClearLevelType(DungeonInfinityLevelType levelType)
    {
        // Sub-stages are left out of both counts, so a level is complete once every main dungeon
        // is cleared; when neither dictionary has the level, both are 0 and this returns true.
        int totalCount = GetDungeonTotalCount(levelType, false);
        int clearCount = GetDungeonClearCount(levelType, false);

        return totalCount == clearCount;
    }

    public int GetDungeonTotalCount(DungeonInfinityLevelType levelType, bool containSubStage = true)
    {
        if (dungeonTotalCount.ContainsKey(levelType) == false)
            return 0;

        if (containSubStage == true)
            return dungeonTotalCount[levelType];

        // Example: a total of 10 with 2 sub-stage dungeons in that level's region gives 8.
        int nearstTotalCount = dungeonTotalCount[levelType];

        int regionid = GameRule.instance.GetInfinityDungoenRegionID(levelType);
        for (int i = 0; i < DungeonDataManager.instance.data.Length; i++)
        {
            DungeonData curDungeonData = DungeonDataManager.instance.data[i];
            if (curDungeonData.regionId != regionid)
                continue;

            if (curDungeonData.dgType == (byte)DungeonType.InfinitySubStage)
                nearstTotalCount--;
        }

        return nearstTotalCount;
    }

    public DungeonInfinityLevelType GetLevelTypePossibleMax()
    {
        // Hard is checked first, so a full Hard clear unlocks Hell without looking at Normal.
        if (IsAllClearLevelType(DungeonInfinityLevelType.Hard))
            return DungeonInfinityLevelType.Hell;

        if (IsAllClearLevelType(DungeonInfinityLevelType.Normal))
            return DungeonInfinityLevelType.Hard;

            return DungeonInfinityLevelType.Normal;
    }

    public void StartGame()
    {
        // A nonzero dungeonKey blocks a new start.
        if (LordUserManager.instance.lordUser.dungeonKey != 0)
            return;

        int selectedDungeonId = DungeonManager.instance.curDungeon.dgId;
        DungeonData dungeonData = DungeonManager.instance.curDungeon;

        // Both inventory checks come before CheckAndChargeStamina, so a full inventory prompts for
        // expansion before any stamina call is made.
        if (InventoryMonsterManager.instance.canReceive == false)
        {
            ShopManager.instance.ProcessAskExpandMonsterInven();
            return;
        }

        if (InventoryEquipmentManager.instance.canReceive == false)
        {
            ShopManager.instance.ProcessAskExpandEquipmentInven();
            return;
        }

        if (DungeonManager.instance.CheckAndChargeStamina(dungeonData, true) == false)
            return;

        SoundManager.PlaySFX(UISoundType.Button_GoDungeon, GUIManager.instance.gameObject);
        bool wantToRecommend = false;

        // A mercenary recommendation is requested only while fewer than three recommended
        // mercenaries are held.
        if (FriendManager.instance.GetCount(FriendType.DungeonRecommendMercenary) < 3)
            wantToRecommend = true;

        NetworkManager.instance.SendInfinityDungeonStartGame(selectedDungeonId, wantToRecommend);
    }

    public void SendGameResult(bool isWin, int monsterKillCount)
    {
        // Sends the current dungeon id with the dungeonKey held by the lord, the kill count, the
        // win flag, the abusing score and the compressed stat trace.
        NetworkManager.instance.SendInfinityDungeonGameResult(DungeonManager.instance.curDungeonId, LordUserManager.instance.lordUser.dungeonKey, 15, monsterKillCount, isWin, AbusingScoreManager.instance.abusingScore, StatChangeTraceLogManager.instance.CompressedTraceLog());
    }

    public void ClearGameFlag()
    {
        canEtnerNextDungeon = true;
    }

    public bool canEnter = true;

    public void UpdateInfinityDungeonSchedule()
    {
        // Sends the saved month and list version, both -1 when nothing has been stored yet.
        NetworkManager.instance.SendInfinityDungeonList(yymm, infinityDungeonSystemListVersion);
    }

    public bool canEtnerNextDungeon = true;

    public void ClearLocalCache()
    {
        string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "InfinityDungeonData");
        // Deletes the same file SaveInfinityDungeonData writes and LoadInfinityDungeonSchedule
        // reads.
        ES2.Delete(path);

        infinityDungeonSystemListVersion = -1;
    }

    public void SaveInfinityDungeonData()
    {
        // Serializes the whole InfinityDungeonData array as JSON so LoadInfinityDungeonSchedule
        // can restore it.
        string serializeStr = UtilFunc.JsonSerialize(InfinityDungeonDataManager.instance.data);
        string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "InfinityDungeonData");
        ES2.Save(serializeStr, path);
    }

    public void LoadInfinityDungeonSchedule()
    {
        // A cached list is used only when the saved version passes Global.IsValidValue;
        // ClearLocalCache resets it to -1.
        if (Global.IsInvalidValue(infinityDungeonSystemListVersion))
            return;

        string path = string.Empty;
        string deserializeStr = string.Empty;

        int index = 0;
        path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "InfinityDungeonData");
        deserializeStr = ES2.Exists(path) ? ES2.Load<string>(path) : string.Empty;

        if (string.IsNullOrEmpty(deserializeStr))
            return;

        InfinityDungeonData[] infinityDungeonData = UtilFunc.JsonDeserialize<InfinityDungeonData[]>(deserializeStr);
        // Copies by position into the existing entries, stopping at the shorter array; extra saved
        // entries are ignored and extra existing entries keep their values.
        foreach (InfinityDungeonData item in InfinityDungeonDataManager.instance.data)
        {
            if (infinityDungeonData.Length <= index)
                break;

            item.stageId = infinityDungeonData[index].stageId;
            item.mapPrefeb = infinityDungeonData[index].mapPrefeb;
            item.miNo = infinityDungeonData[index].miNo;

            index++;
        }

        // Reloads with isAll true, so every infinity region is filled, while
        // currentInfinityLevelType stays as it was.
        Clear();

        DataInitTotalCount();
        DataInit(GetLevelTypePossibleMax(), true);
    }

    //현재 Dungeon 정보가 올바른지 체크
    public bool VerificationInfinityDungeon()
    {
        InfinityDungeonData[] infinityDungeonDatas = InfinityDungeonDataManager.instance.data;
        if (infinityDungeonDatas == null || infinityDungeonDatas.Length == 0)
            return false;

        // Only the first entry's map prefab is checked as a sign that stage data has arrived.
        if (Global.IsInvalidValue(infinityDungeonDatas[0].mapPrefeb) == true)
            return false;

        return true;
    }

    private void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
    {
        switch (dungeonEvent)
        {
            // A new schedule starts a new season: records are dropped so the clear list fetched
            // later rebuilds them.
            case InfinityDungeonEvent.UpdateScheduleData:
                DungeonInfinityManager.instance.isShowNewSeason = true;
                DungeonInfinityManager.instance.ClearInfinityClearRecord();
                break;
            case InfinityDungeonEvent.UpdateInifnityData:
                // Entry is allowed again after EnterPreventByNotUpdate had blocked it.
                canEnter = true;

                DataInitTotalCount();
                currentInfinityLevelType = instance.GetLevelTypePossibleMax();
                DataInit(currentInfinityLevelType);
                
                // In a new season the clear list is requested first, and its UpdateClearList event
                // then raises the region entry event; otherwise the entry event is raised at once.
                if (isShowNewSeason == true)
                {
                    NetworkManager.instance.SendGetClearInfinityDungeon();
                }
                else
                {
                    EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterInfinityDungeonRegion, true);
                }
                break;
            case InfinityDungeonEvent.UpdateClearList:
                EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterInfinityDungeonRegion, true);
                break;
            case InfinityDungeonEvent.EnterPreventByNotUpdate:
                // Entry is blocked and the cache dropped, so the next list request sends version
                // -1.
                canEnter = false;
                ClearLocalCache();
                break;
        }
    }
}
