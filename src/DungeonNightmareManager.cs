/*
 * Holds the client-side state and checks for nightmare dungeon play through one lazily created
 * instance. StartGame runs IsEnableStartGame, which checks the pending dungeon key, region and
 * dungeon rules, three inventories and stamina in turn, then sends the start request and makes
 * sure the scenario effect object exists. SendGameResult later reports the outcome. The lamp
 * notify methods share one ES2 saved flag, and the region list, sorted once at construction, backs
 * the creature lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DungeonNightmareManager
{
    private int selectedCreatureId = -1;
    private int selectedRouteTab;
    /// <summary>
    /// ES2 key for the saved flag that SetNightmareLampNotify reads and writes; true suppresses the
    /// notification.
    /// </summary>
    private string notifySettingPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "nightmareLampNotify");
    private List<RegionData> listNightmareRegions = null;
    private NightmareScenarioEffectManager _nightmareScenarioEffectManager;

    public DungeonNightmareManager()
    {
        // Reads DungeonManager.instance, so that manager must exist before the first access to
        // instance.
        listNightmareRegions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.NightmareDungeon, false);
        // Sorted ascending by regionId so ListNightmareRegions and GetCreatureIDWithDungeonID walk
        // regions in id order, e.g. 3, 1, 2 becomes 1, 2, 3.
        listNightmareRegions.Sort((RegionData e1, RegionData e2) =>
        {
            return e1.regionId.CompareTo(e2.regionId);
        });
    }

    public int SelectedRouteTab { get { return selectedRouteTab; } }
    public void SetSelectedRouteTab(int tabIndex) { selectedRouteTab = tabIndex; }
    public int SelectedCreatureId { get { return selectedCreatureId; } }
    public void SetSelectedCreatureId(int id) { selectedCreatureId = id; }
    public List<RegionData> ListNightmareRegions { get { return listNightmareRegions; } }

    [HideInInspector] public NightmareScenarioEffectManager nightmareScenarioEffectManager { get { return _nightmareScenarioEffectManager; } }



    #region Singletone
    static DungeonNightmareManager _instance = null;
    public static DungeonNightmareManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DungeonNightmareManager();
            }
            return _instance;
        }
    }
    #endregion


    #region 악몽 던전 시작/결과 전송
    public void StartGame()
    {
        // A failed check also stops repeat play with a system error reason before anything is
        // sent.
        if (IsEnableStartGame(true) == false)
        {
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.SystemError);
            return;
        }

        DungeonData dungeonData = DungeonManager.instance.curDungeon;
        if (dungeonData == null)
        {
            return;
        }

        SoundManager.PlaySFX(UISoundType.Button_GoDungeon, GUIManager.instance.gameObject);
        // send to server
        NetworkManager.instance.SendNightmareDungeonStartGame(dungeonData.dgId);

        // Runs after the request is sent; the call creates the effect object only once.
        InitNightmareScenarioEffectManager();
    }

    /// <summary>
    /// Checks run in a fixed order and return at the first failure, so later checks and their
    /// prompts are skipped; isShowAlarm false makes it a silent test.
    /// </summary>
    bool IsEnableStartGame(bool isShowAlarm)
    {
        // 드롭을 다 받은상태가 아니라면 게임을 할 수 없음.
        if (LordUserManager.instance.lordUser.dungeonKey != 0)
        {
            return false;
        }

        var curDungeonData = DungeonManager.instance.curDungeon;
        if (curDungeonData == null)
        {
            return false;
        }

        if (GameRule.PossibleEnterRegion(curDungeonData.regionId, isShowAlarm) == false)
        {
            return false;
        }

        if (GameRule.CanPlayDungeon(curDungeonData.dgId, isShowAlarm) == false)
        {
            return false;
        }

        // A full inventory blocks the start and, with alarms on, asks the shop to offer expansion
        // for that inventory.
        if (InventoryMonsterManager.instance.canReceive == false)
        {
            if (isShowAlarm == true)
            {
                ShopManager.instance.ProcessAskExpandMonsterInven();
            }
            return false;
        }

        if (InventoryEquipmentManager.instance.canReceive == false)
        {
            if (isShowAlarm == true)
            {
                ShopManager.instance.ProcessAskExpandEquipmentInven();
            }
            return false;
        }

        if (InventoryRuneManager.instance.canReceive == false)
        {
            if (isShowAlarm == true)
            {
                ShopManager.instance.ProcessAskExpandRuneInven();
            }
            return false;
        }

        if (CheckAndChargeBurner(curDungeonData, isShowAlarm) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Scenario dungeon types pass without a cost check; others pass when the dungeon cost is at
    /// most the current nightmare stamina, e.g. cost 10 passes with stamina 10 and fails with 9.
    /// Stamina is only compared here, not changed.
    /// </summary>
    public bool CheckAndChargeBurner(DungeonData curDungeonData, bool isShowAlarm = true)
    {
        if (GameRule.instance.IsScenarioDungeonType((DungeonType)curDungeonData.dgType) == true)
        {
            return true;
        }

        var dungeonCost = GameRule.GetDungeonCost(curDungeonData);
        if (dungeonCost <= LordUserManager.instance.lordUser.nightmareStamina)
        {
            return true;
        }

        if (isShowAlarm == true)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetStringAtValue(91172), null, false);
        }
        return false;
    }

    /// <summary>
    /// Sends the current dungeon id and the lordUser dungeon key together with the abuse score and
    /// the compressed stat trace log.
    /// </summary>
    public void SendGameResult(bool isWin)
    {
        NetworkManager.instance.SendNightmareDungeonGameResult(DungeonManager.instance.curDungeonId, LordUserManager.instance.lordUser.dungeonKey, isWin, AbusingScoreManager.instance.abusingScore, StatChangeTraceLogManager.instance.CompressedTraceLog());
    }
    #endregion // 악몽 던전 시작/결과 전송


	#region 기타 key_id 로컬세이브


    public string GetNightmareLampString()
    {
        LordUser lordUser = LordUserManager.instance.lordUser;
        var stringInt = lordUser.nightmareStamina.ToString();
        // Below the maximum the count is wrapped in one color tag, at or above it in another, each
        // closed with the ffffff tag; e.g. 3 of 5 gives the first form.
        if (lordUser.nightmareStamina < lordUser.maxNightmareStamina)
        {
            stringInt = "[f7636A]" + stringInt + "[ffffff]";
        }
        else
        {
            stringInt = "[fafa85]" + stringInt + "[ffffff]";
        }
        return stringInt;
    }

    public void SetNightmareLampNotify(bool isEnqueue)
    {
        // 로비에 도착하자마자 알람을 받는것이 아니라 악몽 메뉴가 개방이 되었을때 처리한다.
        if (GameConfig.instance.openNightmareSystem == false)
        {
            return;
        }

        // Enqueue only goes ahead when the menu is unlocked by dungeon clears and the saved flag
        // is false.
        if (isEnqueue == true)
        {
            if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.NightmareDungeon) == false)
            {
                return;
            }

            // A missing save counts as disabled, so nothing is queued until
            // InitNightmareLampNotify has stored false.
            bool isDisable = (ES2.Exists(notifySettingPath) == true) ? ES2.Load<bool>(notifySettingPath) : true;
            if (isDisable == true)
            {
                return;
            }

            string title = StringTableManager.GetStringAtValue(91144);
            string body = StringTableManager.GetStringAtValue(91170);
            SystemNotificationManager.instance.Enqueue(title, body, SystemNotificationIcon.Nightmare);
        }
        else // Dequeue
        {
            // Dequeue stores true, which blocks later enqueues until InitNightmareLampNotify
            // resets it.
            ES2.Save(true, notifySettingPath);
        }
    }

    public void InitNightmareLampNotify()
    {
        ES2.Save(false, notifySettingPath);
    }

    public void InitNightmareScenarioEffectManager()
    {
        // Unity's null check also treats a destroyed component as null, so the object is rebuilt
        // after destruction.
        if (instance._nightmareScenarioEffectManager == null)
        {
            _nightmareScenarioEffectManager = new GameObject("NightmareScenarioEffectManager").AddComponent<NightmareScenarioEffectManager>();
            Transform _transform = _nightmareScenarioEffectManager.transform;
            _transform.parent = GUIManager.anchorTransform;

            // If no anchor is set, the GUI manager's uiAnchor becomes the shared anchor and the
            // object is parented to it.
            if (_transform.parent == null)
            {
                GUIManager.anchorTransform = GUIManager.instance.uiAnchor.transform;
                _transform.parent = GUIManager.anchorTransform;
            }

            _transform.localPosition = Vector3.zero;
            _transform.localScale = Vector3.one;
            _transform.localRotation = Quaternion.identity;

            UIPanel panel = _nightmareScenarioEffectManager.gameObject.AddComponent<UIPanel>();
            panel.depth = 5; // PopupUI랑 같은 Track에 배치되어야 함.
        }
    }

    public int GetCreatureIDWithDungeonID(int dungeonID)
    {
        foreach (RegionData regionData in ListNightmareRegions)
        {
            // The region id is derived from the dungeon id on each pass; the first matching region
            // wins.
            if (regionData.regionId != GameRule.GetRegionIdFromDungeonId(dungeonID))
                continue;

            int creatureID = regionData.targetCreature;
            // The decimal text of targetCreature is passed through DataFunc.ConvertHexU32 to get
            // the returned id.
            return DataFunc.ConvertHexU32(creatureID.ToString());
        }

        // No matching region, or an empty list, gives -1.
        return -1;
    }

    public int GetDifficultyWithDungeonID(int dungeonID)
    {
        // Returns the dungeon's miNo, or -1 when DungeonDataManager has no data for the id.
        DungeonData data = DungeonDataManager.GetData(dungeonID);
        
        if(data != null)
        {
            return data.miNo;
        }

        return -1;
    }
    #endregion // 기타 key_id 로컬세이브
}
