/*
 * Static and instance helpers of the game's rule object, used by both battle and lobby code. On a
 * death, CheckKillPrecondition passes one kill on to the killer and to the victim's allies as
 * condition counts and timed skill casts. The cooldown helpers turn a skill's table cooldown, the
 * current turn and any reductions into turns left. MoveToMenuFromMainLobby routes a menu request
 * from the lobby: it checks the unlock, plays a sound, closes or keeps the lobby, opens the target
 * and returns false when it refuses. The other helpers format times, map menu and window enums,
 * look up change tables and check nicknames, and the two screen-sleep methods share one coroutine
 * field.
 */
using UnityEngine;
using System.Collections.Generic;
using Ea;
using System.Collections;
using MaskCollection;

public partial class GameRule : MonoBehaviour {
    /// <summary>
    /// Fires the on-kill and on-ally-killed triggers for a character that has just died. Only the
    /// Player, NightmareNPCPlayer and Monster types take part, as victim and as killer. The killer
    /// is the caster stored in the victim's stats. A null, destroyed or dropped-out victim fires
    /// nothing at all.
    /// </summary>
    public static void CheckKillPrecondition(Character killedCharacter)
    {
        if (killedCharacter == null)
            return;
        // A character already removed from the fight is skipped, so it fires no kill or ally
        // trigger a second time.
        if (killedCharacter.Destroyed || killedCharacter.DropOut)
            return;

        if (killedCharacter.characterType == CharacterType.Player || killedCharacter.characterType == CharacterType.NightmareNPCPlayer || killedCharacter.characterType == CharacterType.Monster)
        {
            // The death voice is narrower than the type check above: it plays only for Player and
            // PVPMonster instances, keyed by the victim's data id.
            if(killedCharacter is Player || killedCharacter is PVPMonster)
                JPVoiceTableManager.instance.PlayJPVoice(killedCharacter.data.id, JPVoiceType.Death);

            // The caster may be null when nothing was recorded. The null, drop-out and destroyed
            // checks below then skip the killer part, and the ally part still runs.
            Character killer = killedCharacter.stats.tsi.caster;

            if(killer != null && !killer.DropOut && !killer.Destroyed)
            {
                if(killer.characterType == CharacterType.Player || killer.characterType == CharacterType.NightmareNPCPlayer || killer.characterType == CharacterType.Monster)
                {

                    // Only a kill across different camp types counts, and both camps must be set.
                    // Killing a character of one's own camp type adds nothing to the killer.
                    if (killer.camp != null && killedCharacter.camp != null && killer.camp.campType != killedCharacter.camp.campType)
                    {

                        // The killer's PerKillEnemy count goes up by one before its
                        // KillEnemy-timed skills are cast from the tile it stands on.
                        killer.effects.IncreaseConditionCount(EffectConditionType.PerKillEnemy, 1);
                        killer.CastOtherTimingSkill(killer.assets.tile, CastOtherSkillTiming.KillEnemy);
                    }
                }
            }

            // The ally step runs whether or not a valid killer was found. A victim with no camp
            // has no one to notify.
            if (killedCharacter.camp == null)
                return;
            foreach(Character each in killedCharacter.camp)
            {
                if (each == null)
                    continue;
                if (each.Destroyed || each.DropOut)
                    continue;
                // The victim is left out of its own camp's notice. For example, a camp of four
                // where one dies gives each of the three living, present allies +1 PerAllyKilled
                // and an AllyIsKilled cast.
                if (each != killedCharacter)
                {
                    each.effects.IncreaseConditionCount(EffectConditionType.PerAllyKilled, 1);
                    each.CastOtherTimingSkill(each.assets.tile, CastOtherSkillTiming.AllyIsKilled);
                }
            }
        }
    }

    /// <summary>
    /// Collects the effects of a skill whose precondition equals the given condition type. With
    /// clearEffectList false, matches are appended, so calls made for several skills can build one
    /// combined list. A null list or null skill data returns early and leaves the list as it was.
    /// </summary>
    public static void GetEffectListWithPrecondition(SkillData skillData, EffectConditionType partyMemberIdOnlyPlayerParty, List<SkillEffectTable> effectListWithPrecondition, bool clearEffectList = true)
    {
        if (effectListWithPrecondition == null)
            return;

        if (skillData == null)
            return;

        if (clearEffectList)
            effectListWithPrecondition.Clear();

        // A skill is read through four effect slots, indices 0 to 3. Empty slots come back null
        // and are skipped.
        for (int i = 0; i < 4; i++)
        {
            SkillEffectTable effect = SkillDataManager.GetEffectWithIndex(skillData, i);

            if (effect == null)
                continue;

            // The precondition is stored as a byte, so the condition enum is cast to byte for the
            // comparison.
            if (effect.precondition == (byte)partyMemberIdOnlyPlayerParty)
                effectListWithPrecondition.Add(effect);

        }
    }

    /// <summary>
    /// Rock-paper-scissors between job types: it returns the type that beats the given one. Paper
    /// gives Scissors, Rock gives Paper and Scissors gives Rock. Any other value, None included,
    /// falls through to None.
    /// </summary>
    public static JobType GetAdvantageJopType(JobType jobType)
    {
        JobType retType = JobType.None;

        switch(jobType)
        {
            case JobType.Paper:
                retType = JobType.Scissors;
                break;
            case JobType.Rock:
                retType = JobType.Paper;
                break;
            case JobType.Scissors:
                retType = JobType.Rock;
                break;
        }
        return retType;
    }

    /// <summary>
    /// Linear scan for the highest GetCombatPower. The first entry is always taken because bestData
    /// starts null, so a list whose powers are all zero still returns its first creature. Ties keep
    /// the earlier entry because the comparison is strict. An empty list returns null.
    /// </summary>
    public static InventoryCreatureData GetBestCombatPowerCreature(List<InventoryCreatureData> creatureList)
    {
        int bestCombatPower = 0;
        InventoryCreatureData bestData = null;
        for(int i = 0; i < creatureList.Count; i++)
        {
            int temp = GetCombatPower(creatureList[i]);
            if (bestData == null || bestCombatPower < temp)
            {
                bestCombatPower = temp;
                bestData = creatureList[i];
            }
        }
        return bestData;
    }

    /// <summary>Seconds the screen stays awake after control goes back to the system setting.</summary>
    public float revertSleepTime = 60f;
    /// <summary>
    /// Handle of a pending deferred revert, set by option -2 without immediate. Only option -1
    /// stops it and clears it.
    /// </summary>
    private Coroutine revertToSystemSetting;

    /// <summary>
    /// Option -1 keeps the screen always awake. Option -2 hands sleep back to the system setting,
    /// either at once or after revertSleepTime real seconds. Any other option changes nothing.
    /// </summary>
    public void SetScreenSleepTimeOut(int option, bool immediate = false)
    {
        if (option == -1)
        {
            // A pending revert is cancelled first. Otherwise it would switch sleep back on after
            // this call had asked for never-sleep.
            if (revertToSystemSetting != null)
            {
                StopCoroutine(revertToSystemSetting);
                revertToSystemSetting = null;
            }
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        else if (option == -2)
        {
            if (immediate)
            {
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            }
            else
            {
                // The revert is deferred. If a -1 call arrives during the wait, the coroutine is
                // stopped and never-sleep stays in force.
                revertToSystemSetting = StartCoroutine(RevertToSystemSetting());
            }
        }
    }
    /// <summary>
    /// Waits on realtimeSinceStartup, so pausing or scaling game time does not stretch the wait.
    /// With revertSleepTime 60 started at 100 s, the setting changes on the first frame at or after
    /// 160 s.
    /// </summary>
    IEnumerator RevertToSystemSetting()
    {
        float waitUntil = Time.realtimeSinceStartup + revertSleepTime;

        while (Time.realtimeSinceStartup < waitUntil)
        {
            yield return null;
        }

        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// Swaps a base illustration for the change table's photo once that row's condition dungeon is
    /// cleared. If several rows match, the one with the highest order wins. With no match, or if
    /// the lookup throws, baseIllust comes back unchanged; the exception is logged and not
    /// rethrown.
    /// </summary>
    public static string GetCreatureIllust(string baseIllust)
    {
        string illust = baseIllust;
        #region creature data change table
        try
        {
            List<CreatureChangeData> resultDatas = new List<CreatureChangeData>();
            for (int i = 0; i < CreatureChangeDataManager.instance.data.Length; i++)
            {
                CreatureChangeData data = CreatureChangeDataManager.instance.data[i];
                // A row matches when it is non-null, has a valid base photo equal to baseIllust,
                // and its condition dungeon is cleared.
                if (data != null && Global.IsValidValue(data.creatureBasephoto) && data.creatureBasephoto.Equals(baseIllust) && DungeonManager.instance.isClearDungeon(data.condition))
                    resultDatas.Add(data);
            }

            if (resultDatas.Count > 0)
            {
                if (resultDatas.Count > 1)
                {
                    // The comparison is reversed (e2 against e1), so the sort is descending.
                    // Orders 1, 3 and 2 sort as 3, 2, 1, and the row with order 3 supplies the
                    // photo.
                    resultDatas.Sort((CreatureChangeData e1, CreatureChangeData e2) =>
                    {
                        return e2.order.CompareTo(e1.order);
                    });
                }
                illust = resultDatas[0].creaturePhoto;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
        #endregion
        return illust;
    }

    /// <summary>
    /// The same lookup as GetCreatureIllust, but for prefabs: rows are matched on
    /// creatureBaseprefeb and the result is creaturePrefeb. Rows are sorted by descending order,
    /// and basePrefab is the fallback on no match or on a logged exception.
    /// </summary>
    public static string GetCreaturePrefab(string basePrefab)
    {
        string prefab = basePrefab;
        #region creature data change table
        try
        {
            List<CreatureChangeData> resultDatas = new List<CreatureChangeData>();
            for (int i = 0; i < CreatureChangeDataManager.instance.data.Length; i++)
            {
                CreatureChangeData data = CreatureChangeDataManager.instance.data[i];
                if ( Global.IsValidValue(data.creatureBaseprefeb) && data.creatureBaseprefeb.Equals(basePrefab) && DungeonManager.instance.isClearDungeon(data.condition))
                    resultDatas.Add(data);
            }

            if (resultDatas.Count > 0)
            {
                if (resultDatas.Count > 1)
                {
                    resultDatas.Sort((CreatureChangeData e1, CreatureChangeData e2) =>
                    {
                        return e2.order.CompareTo(e1.order);
                    });
                }
                prefab = resultDatas[0].creaturePrefeb;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
        #endregion
        return prefab;
    }

    /// <summary>
    /// Returns -1 as the marker for a skill that is not an awakening skill. Otherwise it returns
    /// the live count from GetReaminTurnCount, which is 0 or more.
    /// </summary>
    public static int GetAwakeningSkillRemainTurn(Skill skill)
    {
        if (!skill.IsAwakeningSkill)
            return -1;

        return GetReaminTurnCount(skill);
    }

    /// <summary>
    /// Turns left from table data alone, with no live reductions: cooltime minus the current turn,
    /// floored at 0, with invalid values read as 0. Cooltime 5 at turn 2 gives 3, and at turn 7
    /// gives 0. Defense stages always give 0.
    /// </summary>
    public static int GetReaminTurnCountByData(SkillData skillData)
    {
        int stdCooltime = Global.IsInvalidValue(skillData.cooltime) ? 0 : skillData.cooltime;
        int currentTurn = Global.IsInvalidValue(GameStage.instance.currentTurnNo) ? 0 : GameStage.instance.currentTurnNo;

        int remainCooltime = Mathf.Max(stdCooltime - currentTurn, 0);

        if (GameStage.instance.stageType == GameStageType.Defense)
            remainCooltime = 0;

        return remainCooltime;
    }

    /// <summary>
    /// The live count. It subtracts the current turn and a reduction total from the table cooldown.
    /// The reduction total is the skill's remainCooltime, plus the owner's CoolTimeReduce effects,
    /// plus the world-boss parts mastery bonus for player owners. For example, cooltime 6, turn 2,
    /// remainCooltime 1 and one effect worth 1 give 6 - 2 - 2 = 2.
    /// </summary>
    public static int GetReaminTurnCount(Skill skill)
    {
        int stdCooltime = Global.IsInvalidValue(skill.data.cooltime) ? 0 : skill.data.cooltime;
        // The skill's own remainCooltime value is the starting amount of the reduction, not a
        // count of turns left.
        int effectReduce = Global.IsInvalidValue(skill.remainCooltime) ? 0 : skill.remainCooltime;

        if (skill.owner != null && !skill.owner.DropOut)
        {
            // An owner that has dropped out contributes no reductions. The effects are gathered
            // only while the owner is present.
            List<StatusEffect> effects = skill.owner.effects.GetAllTakableEffects(SkillEffectType.CoolTimeReduce);

            foreach(StatusEffect each in effects)
                effectReduce += (int)each.finalEffectValue(SkillEffectType.CoolTimeReduce, -1);
        }

        if (GameStage.instance.stageType == GameStageType.WorldBoss && skill.owner != null && skill.owner.characterType == CharacterType.Player)
        {
            // The mastery bonus is a float and is also truncated when added. It applies only in
            // world boss stages and only to Player owners.
            float partsMasteryPowerValue = WorldBossRaidManager.instance.worldBossShipInfo.partsMasteryPower.awakeningSkillCooltimeDown;

            if (partsMasteryPowerValue != 0)
                effectReduce += (int)partsMasteryPowerValue;
        }

        int currentTurn = Global.IsInvalidValue(GameStage.instance.currentTurnNo) ? 0 : GameStage.instance.currentTurnNo;

        // The floor at 0 keeps reductions that exceed the cooldown from producing a negative
        // count.
        int remainCooltime = Mathf.Max(stdCooltime - currentTurn - effectReduce, 0);

        // Defense stages override everything, so their skills always report as ready.
        if (GameStage.instance.stageType == GameStageType.Defense)
            remainCooltime = 0;

        return remainCooltime;
    }

    /// <summary>
    /// Opens the menu chosen from the lobby. It returns true when the target was opened or its
    /// request was sent, and false when the lobby window is missing, the menu is locked or the type
    /// has no case. go is the object handed to PlaySFX as the sound's source.
    /// </summary>
    public static bool MoveToMenuFromMainLobby(MoveToMenuType moveMenuType, GameObject go, SideMenuControl sideMenuControlData = null )
    {
        MainLobbyGUI mainGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
        // Without a lobby window nothing is played or opened.
        if( mainGUI == null )
            return false;

        switch (moveMenuType)
        {
            case MoveToMenuType.AttendanceCheck:
                {
                    // The attendance popup opens on demand only outside visit mode. In visit mode
                    // the click gets a cancel sound and a false result.
                    if( GUIManager.instance.visitMode == VisitMode.None )
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
                        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.AttendanceCheckPopupGUI);
                        AttendanceCheckPopupGUI attendanceCheckGUI = GUIManager.instance.GetWindow(WindowType.AttendanceCheckPopupGUI) as AttendanceCheckPopupGUI;
                        attendanceCheckGUI.SetOnDemand(true);
                        attendanceCheckGUI.OpenWindow();
                    }
                    else
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        return false;
                    }
                }
                break;
            case MoveToMenuType.FriendMenu:
                {
                    // The locked-menu pattern that several cases below repeat: cancel sound, the
                    // lock message for that MenuLockType from the string table, and a false
                    // result, with no window closed or opened.
                    if (CanOpenMenuByDungeonClear(MenuLockType.Friend) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Friend));
                        return false;
                    }

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    // The lobby is closed before the friend window opens. The friend window's back
                    // target is set so that leaving it returns to the lobby.
                    mainGUI.CloseWindow();
                    FriendGUI friendGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.FriendInfo) as FriendGUI;
                    friendGUI.SetBackMenu(FriendMenuTransferType.FriendMenuToLobby);
                }
                break;
            case MoveToMenuType.LaboratoryMenu:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.Laboratory) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Laboratory));
                        return false;
                    }

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    mainGUI.CloseWindow();
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
                    GUIManager.instance.OpenWindow(WindowType.LaboratoryGUI);
                }
                break;
            case MoveToMenuType.ExpeditionMenu:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.Expedition) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Expedition));
                        return false;
                    }

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    mainGUI.CloseWindow();
                    // The expedition window is opened first and then fetched to set its back
                    // target. The expedition tutorial request is sent after that.
                    GUIManager.instance.OpenWindow(WindowType.Expedetion);
                    ExpeditionGUI gui = GUIManager.instance.GetWindow(WindowType.Expedetion) as ExpeditionGUI;
                    if (gui != null)
                    {
                        gui.SetBackMenu(ExpeditionMenuTransferType.FromExpeditionToMainLobby);
                    }
                    TutorialManager.instance.SendServerRequestTutorial(TutorialFileList.Expedition);
                }
                break;
            case MoveToMenuType.LordMenu:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.LordMenu) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.LordMenu));
                        return false;
                    }

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    // Here the lobby is closed through GUIManager by window type, not through
                    // mainGUI, before the lord menu is created and opened.
                    GUIManager.instance.CloseWindow(WindowType.MainLobby);
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMenu);
                    GUIManager.instance.OpenWindow(WindowType.LordMenu);
                }
                break;
            // Both option types share one case. It opens the option window without closing the
            // lobby.
            case MoveToMenuType.OptionETC:
            case MoveToMenuType.Option:
                {
                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Option);
                    GUIManager.instance.OpenWindow(WindowType.Option);
                }
                break;


            case MoveToMenuType.MonsterInventory:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.EquipSet) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.EquipSet));
                        return false;
                    }
                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    mainGUI.CloseWindow();

                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryUnified);
                    InventoryUnifiedGUI gui = GUIManager.instance.GetWindow(WindowType.InventoryUnified) as InventoryUnifiedGUI;
                    // The unified inventory is initialised on its monster kind, told to return to
                    // the lobby, and then opened.
                    gui.Init( InventoryKind.Monster, 1 );
                    gui.SetBackMenu(MonsterInventoryTransferMenuType.MonsterInventoryToLobby);
                    gui.OpenInventory();
                }
                break;
            case MoveToMenuType.MailFriend:
                {
                    // The four mail cases keep the lobby open and differ only in which mail kind
                    // is reserved in MailManager before the mail window opens.
                    mainGUI.OpenWindow();

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Mail);
                    // The kind is reserved before OpenWindow is called.
                    MailManager.instance.reserveOpenMailKind = MailKind.Friendpoint;
                    GUIManager.instance.OpenWindow(WindowType.Mail);
                }
                break;

            case MoveToMenuType.MailShop:
                {
                    mainGUI.OpenWindow();

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Mail);
                    MailManager.instance.reserveOpenMailKind = MailKind.Mail;
                    GUIManager.instance.OpenWindow(WindowType.Mail);
                }
                break;

            case MoveToMenuType.MailEvent:
                {
                    mainGUI.OpenWindow();

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Mail);
                    MailManager.instance.reserveOpenMailKind = MailKind.Event;
                    GUIManager.instance.OpenWindow(WindowType.Mail);
                }
                break;
            case MoveToMenuType.MailReward:
                {
                    mainGUI.OpenWindow();

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Mail);
                    MailManager.instance.reserveOpenMailKind = MailKind.Rward;
                    GUIManager.instance.OpenWindow(WindowType.Mail);
                }
                break;
            case MoveToMenuType.LordInfoMasteryBattle:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.LordMenu) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.LordMenu));
                        return false;
                    }

                    // The lord menu is opened and its battle mastery button is pressed in code
                    // with a null sender, so the player lands straight on that view.
                    GUIManager.instance.CloseWindow(WindowType.MainLobby);
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMenu);
                    LordMenuGUI gui = GUIManager.instance.OpenAndReturnWindow(WindowType.LordMenu) as LordMenuGUI;
                    gui.OnBattleMasteryButtonsPressed(null);
                }
                break;
            case MoveToMenuType.ExpeditionMenuLevelup:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.Expedition) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Expedition));
                        return false;
                    }

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    mainGUI.CloseWindow();
                    // Opens the expedition window directly on its level tab. Unlike
                    // ExpeditionMenu, no back target or tutorial is set.
                    ExpeditionGUI gui = GUIManager.instance.OpenAndReturnWindow(WindowType.Expedetion) as ExpeditionGUI;
                    gui.OnClickTab(ExpeditionTabType.ExpeditionLevel);
                }
                break;
            case MoveToMenuType.SubScenario:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.SubScenario) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.SubScenario));
                        return false;
                    }

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    mainGUI.CloseWindow();

                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.SubScenario);
                    // The sub-scenario window is created by event and shown through UpdateDisplay
                    // instead of OpenWindow.
                    SubScenarioMenuGUI gui = GUIManager.instance.GetWindow(WindowType.SubScenario) as SubScenarioMenuGUI;
                    gui.UpdateDisplay();
                }
                break;
            case MoveToMenuType.EquipmentDictionary:
                {
                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    mainGUI.CloseWindow();
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentDictionary);
                    GUIManager.instance.OpenWindow(WindowType.EquipmentDictionary);
                }
                break;
            case MoveToMenuType.StrongerTip:
                {
                    // This tip is gated by a region-clear check instead of a menu lock, and its
                    // refusal message is read by string id.
                    if(DungeonManager.instance.IsClearRegion(256, DungeonMissionType.Main) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.instance.GetDataId(37513));
                        return false;
                    }

                    // OK sound, then the tip page for the main lobby opens through TipURLManager.
                    // Nothing in the lobby is closed.
                    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
                    TipURLManager.instance.OpenWebByTipURL(TipURLType.MainLobby);
                }
                break;
            case MoveToMenuType.GuildLobby:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.Guild) == false)
                    {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Guild));
                        return false;
                    }

                    mainGUI.OpenWindow();

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    // Removing the handler before adding it leaves exactly one subscription, even
                    // if this case runs several times. The handler removes itself and closes the
                    // lobby when the event fires.
                    EventGenerator.instance.OnMainLobbyCloseGuildButtonEvent -= OnCloseMainLobbyGuildButtonEvent;
                    EventGenerator.instance.OnMainLobbyCloseGuildButtonEvent += OnCloseMainLobbyGuildButtonEvent;
                    GuildSystemManager.instance.OpenGuildMenu(GuildMenuOpenType.GuildOpen);
                }
                break;
            case MoveToMenuType.AchieveMenu:
                {
                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);
                    mainGUI.CloseWindow();
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Achievement);
                    GUIManager.instance.OpenWindow(WindowType.Achievement);
                }
                break;
            case MoveToMenuType.CooCooPresent:
                {
                    // Consumable purchases are restored automatically before the daily popup
                    // opens.
                    InAppPurchaseManager.instance.RestorationConsume(RestorationPurchaseType.Auto);
                    SoundManager.PlayTouchSound(UITouchSoundType.Popup);
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DailyCoocooPopupGUI);
                    GUIManager.instance.OpenWindow(WindowType.DailyCoocooPopupGUI);
                }
                break;
            case MoveToMenuType.NewbieShop:
                {
                    SoundManager.PlayTouchSound(UITouchSoundType.Popup);
                    GUIManager.instance.OpenWindow(WindowType.NewbieEvent);
                }
                break;
            case MoveToMenuType.PayEventVIP:
                {
                    // The VIP window needs either the first-payment or the accumulate payment
                    // event to be enabled. Otherwise it returns false with no sound or message.
                    if (EventManager.instance.GetEnablePaymentEvent(PaymentEventType.FirstPayment) == null && EventManager.instance.GetEnablePaymentEvent(PaymentEventType.Accumlate) == null)
                        return false;

                    SoundManager.PlayTouchSound(UITouchSoundType.Popup);
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PayEventVIP);
                    GUIManager.instance.OpenWindow(WindowType.PayEventVIP);
                }
                break;
            case MoveToMenuType.EquipmentInventory:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.EquipSet) == false)
                    {
                        // This lock uses the generic move-refused message and plays no cancel
                        // sound, unlike the MenuLockType messages above.
                        AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
                        return false;
                    }

                    mainGUI.CloseWindow();


                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);

                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
                    EquipmentMenuGUI gui = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
                    gui.UpdateDisplay(EquipmentMenuTransferType.FromLobbyToEquipMenu);
                }
                break;
            case MoveToMenuType.EquipmentGacha:
                {
                    // The gacha and world-map cases have no lock check and no sound. They close
                    // the lobby and hand over to the target.
                    mainGUI.CloseWindow();
                    GUIManager.instance.OpenWindow(WindowType.GachaShop);
                }
                break;
            case MoveToMenuType.DungeonWorldMapSeason1:
                {
                    mainGUI.CloseWindow();
                    GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
                }
                break;
            case MoveToMenuType.DungeonWorldMapBridge:
                {
                    mainGUI.CloseWindow();
                    GUIManager.instance.dungeonGUIManager.OnEnterWorldMapBridge(WindowType.MainLobby);
                }
                break;
            case MoveToMenuType.DungeonWorldMapSeason2:
                {
                    mainGUI.CloseWindow();
                    GUIManager.instance.dungeonGUIManager.OnEnterWorldMapS2();
                }
                break;
            case MoveToMenuType.InfinityDungeon:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.InfinityDungeon) == false)
                    {
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.InfinityDungeon));
                        return false;
                    }

                    // The lobby stays open. The lobby's infinity-dungeon handler is subscribed
                    // once, with the same remove-then-add as the guild case, and then a schedule
                    // update is requested.
                    mainGUI.OpenWindow();

                    EventGenerator.instance.OnInfinityDungeonEvent -= mainGUI.OnInfinityDungeonEvent;
                    EventGenerator.instance.OnInfinityDungeonEvent += mainGUI.OnInfinityDungeonEvent;
                    DungeonInfinityManager.instance.UpdateInfinityDungeonSchedule();
                }
                break;
            case MoveToMenuType.WorldLobby:
                {
                    mainGUI.CloseWindow();
                    GUIManager.instance.OpenWindow(WindowType.WorldLobby);
                }
                break;
            case MoveToMenuType.EventTowerDungeonLobby:
                {
                    // The list of the event tower's first region the lord may enter; none, and the tower is refused.
                    List<RegionData> towers = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.TOGEventDungeon, true);
                    if (towers.Count == 0)
                    {
                        AlarmManager.instance.AlarmClientMessage(ClientMessage.NonePossibleDungeonInEventTower);
                        return false;
                    }

                    mainGUI.CloseWindow();
                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);
                    // Enters the dungeon list of the first region in the list.
                    GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(towers[0].regionId);
                    // Its back button comes back to the lobby.
                    (GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI).reservedReturnMenu = WindowType.MainLobby;
                }
                break;

            case MoveToMenuType.GuildRaidLobby:
                {
                    // The guild raid needs both the guild unlock and a joined guild state.
                    // Otherwise the generic move-refused message is shown.
                    if (CanOpenMenuByDungeonClear(MenuLockType.Guild) == false || GuildSystemManager.instance.guilduserinfo.guildState != GuildStateType.JOINED)
                    {
                        AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
                        return false;
                    }


                    mainGUI.CloseWindow();
                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);
                    // When the guild time check passes, the guild menu opens. Otherwise the
                    // dungeon list opens.
                    if (true == GuildSystemManager.instance.VesrifyTime(GuildPathType.AttendGuild))
                        GuildSystemManager.instance.OpenGuildMenu(GuildMenuOpenType.GuildOpen);
                    else
                        GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1024);	// the guild raid region
                }
                break;
            case MoveToMenuType.DefenseLobby:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.Guild) == false)
                    {
                        AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
                        return false;
                    }

                    mainGUI.CloseWindow();

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);
                    GUIManager.instance.OpenWindow(WindowType.DefenseList);
                    // Its back button comes back to the lobby (the world lobby reserves itself after this).
                    (GUIManager.instance.GetWindow(WindowType.DefenseList) as DefenseListGUI).reservedReturnMenu = WindowType.MainLobby;
                }
                break;
                
            case MoveToMenuType.PVPMenu:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.PVP) == false)
                    {
                        AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
                        return false;
                    }

                    mainGUI.CloseWindow();

                    SoundManager.PlaySFX(UISoundType.Button_MainMenu, go);
                    GUIManager.instance.OpenWindow(WindowType.PVP);
                }
                break;
            case MoveToMenuType.ShopCoin:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.Shop) == false)
                    {
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.NotShopOpen));
                        return false;
                    }

                    // The coin and library shops differ only in the shop list table id. Both set
                    // the normal shop type and send a shop list request. No window opens here, and
                    // the method returns true once the request is sent.
                    ShopSuggestionTableManager.instance.ShopType = ShopType.NormalShop;
                    ShopManager.instance.ShopListTableID = 1302;
                    NetworkManager.instance.SendShopDataList();
                }
                break;
            case MoveToMenuType.ShopLibrary:
                {
                    if (CanOpenMenuByDungeonClear(MenuLockType.Shop) == false)
                    {
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.NotShopOpen));
                        return false;
                    }

                    ShopSuggestionTableManager.instance.ShopType = ShopType.NormalShop;
                    ShopManager.instance.ShopListTableID = 1304;
                    NetworkManager.instance.SendShopDataList();
                }
                break;

            case MoveToMenuType.LordMenu_CostumeTab:
                {
                    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
                    // Creates the shop top menu, swaps the lobby for the costume window, and fills
                    // that window with the lord's creature and costume data.
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ShopTopMenu);

                    mainGUI.CloseWindow();
                    GUIManager.instance.OpenWindow(WindowType.CostumeGUI);

                    LordData lordData = LordUserManager.instance.lordData;
                    CostumeGUI costumeGUI = GUIManager.instance.GetWindow(WindowType.CostumeGUI) as CostumeGUI;
                    costumeGUI.SetCreatureCostume(lordData.creatureData, lordData.costumeData, false, true);
                }
                break;

            default:
                // Any type without a case ends here with a cancel sound, a logged error and false.
                // This includes MainLobby, HeroInfo, NormalDungeon and None, which
                // ConvertWindowTypeToMenuType can return.
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                Debug.LogError(string.Format("사이드 메뉴에서 이동할 메뉴가 없습니다. moveMenuType : {0}", moveMenuType));
                return false;
        }

        return true;
    }

    /// <summary>
    /// A one-shot handler: it unsubscribes itself before acting, so each subscription closes the
    /// lobby only once.
    /// </summary>
    private static void OnCloseMainLobbyGuildButtonEvent()
    {
        if (EventGenerator.instance != null)
            EventGenerator.instance.OnMainLobbyCloseGuildButtonEvent -= OnCloseMainLobbyGuildButtonEvent;

        MainLobbyGUI mainGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
        mainGUI.CloseWindow();
    }

    /// <summary>
    /// Maps a window back to the menu type that reopens it. None and DungeonInfo both map to
    /// NormalDungeon, and any unlisted window maps to None.
    /// </summary>
    public static MoveToMenuType ConvertWindowTypeToMenuType(WindowType windowType)
    {
        switch (windowType)
        {
            case WindowType.None:
                return MoveToMenuType.NormalDungeon;
            case WindowType.EquipmentMenu:
                return MoveToMenuType.EquipmentInventory;
            case WindowType.MainLobby:
                return MoveToMenuType.MainLobby;
            case WindowType.HeroInfo:
                return MoveToMenuType.HeroInfo;
            case WindowType.LordMenu:
                return MoveToMenuType.LordMenu;
            case WindowType.DungeonInfo:
                return MoveToMenuType.NormalDungeon;
            case WindowType.SubScenario:
                return MoveToMenuType.SubScenario;
            case WindowType.GachaShop:
                return MoveToMenuType.EquipmentGacha;
            case WindowType.Expedetion:
                return MoveToMenuType.ExpeditionMenu;
            case WindowType.GuildLobbyGUI:
                return MoveToMenuType.GuildLobby;
            case WindowType.LaboratoryGUI:
                return MoveToMenuType.LaboratoryMenu;
            case WindowType.WorldLobby:
                return MoveToMenuType.WorldLobby;
        }

        return MoveToMenuType.None;
    }

    public static void PlayCommentVoice(CreatureData iCreatureData)
    {
        // The creature's numbering is written as hexadecimal text and turned into the comment
        // table key by DataFunc.ConvertHexU32.
        var getInfo = GetCreatureNumbering(iCreatureData.creatureId);
        var voiceDataKey = DataFunc.ConvertHexU32(getInfo.numbering.ToString("X"));

        var creatureCommentList = CommentManager.GetDataListAdId(voiceDataKey,1);
        // A creature with no comment rows plays nothing.
        if (creatureCommentList.Count <= 0)
        {
            return;
        }

        // Picks one of the creature's comment rows at random and plays its voice.
        var get_random = UtilFunc.RandomRange(0, creatureCommentList.Count - 1);
        SoundManager.instance.PlayVoice(creatureCommentList[get_random].commentVoice);

    }

    /// <summary>
    /// The same random comment voice, for a caller that already holds the comment key.
    /// </summary>
    public static void PlayCommentVoice(int voiceCreatureNo)
    {
        var creatureCommentList = CommentManager.GetDataListAdId(voiceCreatureNo,1);

        if (creatureCommentList.Count <= 0)
        {
            return;
        }

        var get_random = UtilFunc.RandomRange(0, creatureCommentList.Count - 1);
        SoundManager.instance.PlayVoice(creatureCommentList[get_random].commentVoice);
    }

    public static void CheckSendEnterDungeonFunnel()
    {
        // The funnel is sent only on entry to a dungeon that is not yet cleared, so replays of a
        // cleared dungeon send nothing. Dungeon ids without a case also send nothing.
        if (DungeonManager.instance.isClearDungeon(DungeonManager.instance.curDungeonId) == false)
        {
            switch (DungeonManager.instance.curDungeonId)
            {
                case 1048608:
                    GameStatistics.instance.SendFunnel("11_Island1_Start");
                    break;
                case 1048624:
                    GameStatistics.instance.SendFunnel("14_Island2_Start");
                    break;
                case 1048640:
                    GameStatistics.instance.SendFunnel("17_Island3_Start");
                    break;



                case 1052688:
                    GameStatistics.instance.SendFunnel("20_1-1Stage_Start");
                    break;
                case 1052976:
                    GameStatistics.instance.SendFunnel("22_1-2Stage_Start");
                    break;
                case 1052704:
                    GameStatistics.instance.SendFunnel("24_1-3Stage_Start");
                    break;
                case 1052720:
                    GameStatistics.instance.SendFunnel("26_1-4Stage_Start");
                    break;
                case 1052736:
                    GameStatistics.instance.SendFunnel("28_1-5Stage_Start");
                    break;
            }
        }
    }


    /// <summary>
    /// The window a lobby menu opens, for closing it again from a top info bar. Menus without a
    /// window of their own give None.
    /// </summary>
    public static WindowType GetWindowTypeAsMenuType(MenuType menuType)
    {
        switch (menuType)
        {
            case MenuType.Lobby:
                return WindowType.MainLobby;
            case MenuType.WorldMap:
                return WindowType.DungeonWorldMap;
            case MenuType.Shop:
                return WindowType.PackageShop;
            case MenuType.NormalShop:
                return WindowType.NormalShop;
            case MenuType.GachaShop:
                return WindowType.GachaShop;
            case MenuType.PVPLobby:
                return WindowType.PVPLobby;
            case MenuType.PVPMain:
                return WindowType.PVP;
            case MenuType.BattleArena:
                return WindowType.Arena;
            case MenuType.DailyDungeon:
                return WindowType.DungeonDaily;
            case MenuType.DefenseList:
                return WindowType.DefenseList;
            case MenuType.GuildLobby:
                return WindowType.GuildLobbyGUI;
            case MenuType.GuildManager:
                return WindowType.GuildManagerGUI;
            case MenuType.Laboratory:
                return WindowType.LaboratoryGUI;
            case MenuType.GrowStrongWayMenu:
                return WindowType.GrowStrongPopupGUI;
        }

        return WindowType.None;
    }

    /// <summary>
    /// A battle window holds one anchor object per DungeonUIMode (Left, Right); the one of the
    /// chosen option shows and the others hide.
    /// </summary>
    public static void ChangeDungeonUIMode(GameObject[] anchorObjects)
    {
        if (anchorObjects == null)
        {
            return;
        }

        // The UI mode option is an index into the anchors. With mode 1 and two anchors, index 0
        // hides and index 1 shows. A mode outside the array hides them all, and null entries are
        // skipped.
        int mode = GameConfig.instance.optionDungeonUI;
        for (int i = 0; i < anchorObjects.Length; i++)
        {
            if (anchorObjects[i] != null)
            {
                anchorObjects[i].SetActive(i == mode);
            }
        }
    }

    /// <summary>
    /// Heavy-hit feedback. Vibration is the device's work, which this build has none of.
    /// </summary>
    public void Vibrate()
    {
    }

    /// <summary>
    /// The frame cap of the graphics option (0..2). Frame pacing is the device's work; the engine
    /// here steps a fixed time each frame, so there is nothing to set.
    /// </summary>
    public static void ChangeMaxFrameRate(int optionGraphicFrame)
    {
    }

    /// <summary>
    /// Turns the outline of every model template under go on or off, with the outline widths of
    /// the given material mode. False when go holds no template yet, so the caller tries again.
    /// </summary>
    public static bool CharacterOutlineOnOff(GameObject go, bool isOn, ResourceTemplate.MaterialMode materialMode = ResourceTemplate.MaterialMode.GUI)
    {
        if (go == null)
        {
            return false;
        }

        // Inactive children are included, so hidden models change too. The width is 1 when on and
        // 0 when off.
        ResourceTemplate[] templates = go.GetComponentsInChildren<ResourceTemplate>(true);
        foreach (ResourceTemplate template in templates)
        {
            template.ChangeOutlineWidthWithMode(materialMode, isOn ? 1f : 0f);
        }
        return templates.Length > 0;
    }

    /// <summary>
    /// The tab that common chat goes to: lords put in the newbie channel chat under the newbie tab.
    /// </summary>
    public static ChatTabType GetChattingCommonTabType()
    {
        // Any channel number at or above the newbie channel's value maps to the Newbie tab.
        return (GameConfig.instance.chattingChannel >= (int)ChattingChannel.NewbieChannel) ? ChatTabType.Newbie : ChatTabType.Common;
    }

    /// <summary>
    /// A countdown of the scheduler: expired once leftTime seconds have passed since elapsedBase
    /// (a negative leftTime is not counting); elapsedTime gets the time it expired at, the new base.
    /// </summary>
    public bool IsExpiredUpdateTime(double currentTotalSeconds, double leftTime, double elapsedBase, out double elapsedTime)
    {
        // elapsedTime is set to the current time even when the countdown has not expired. For
        // example, current 130, base 100 and leftTime 30 give true, with 130 as the new base.
        elapsedTime = currentTotalSeconds;
        return leftTime >= 0 && currentTotalSeconds - elapsedBase >= leftTime;
    }

    /// <summary>
    /// Time left as the largest two units ("n days m hours", "n hours m minutes") down to "n
    /// minutes" or "n seconds"; withLeft words it as time left.
    /// </summary>
    public string GetRemainingTimeString(float seconds, bool withLeft)
    {
        // Negative input is clamped to zero and so reads as 0 seconds. 90061 s is 1 day 1 hour 1
        // minute 1 second. With withLeft the day branch formats days and hours (1, 1); without it,
        // days only.
        System.TimeSpan span = System.TimeSpan.FromSeconds(Mathf.Max(0f, seconds));
        if (span.Days > 0)
        {
            return withLeft ? string.Format(StringTableManager.GetString(UIText.CommonDayHourLeft), span.Days, span.Hours)
                            : string.Format(StringTableManager.GetString(UIText.CommonDay), span.Days);
        }
        if (span.Hours > 0)
        {
            return string.Format(StringTableManager.GetString(withLeft ? UIText.CommonHourMinuteLeft : UIText.CommonHourMinute), span.Hours, span.Minutes);
        }
        if (span.Minutes > 0)
        {
            return string.Format(StringTableManager.GetString(withLeft ? UIText.CommonMinuteLeft : UIText.CommonMinute), span.Minutes);
        }
        // Under a minute the seconds are shown, for example 45 for 45 s.
        return string.Format(StringTableManager.GetString(withLeft ? UIText.CommonSecondLeft : UIText.CommonSecond), span.Seconds);
    }

    /// <summary>
    /// A countdown to a moment as a clock (hh:mm:ss); isExpired once nothing is left.
    /// </summary>
    public string GetDestTimeString(float leftTime, out bool isExpired)
    {
        // A left time of zero or below is expired and shows 00:00:00.
        isExpired = leftTime <= 0f;
        System.TimeSpan span = System.TimeSpan.FromSeconds(Mathf.Max(0f, leftTime));
        // Hours come from TotalHours, so the clock runs past 24: 90061 s formats as 25:01:01.
        return string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
    }

    /// <summary>
    /// How long ago a local time was: minutes, hours or days earlier, or "long ago" past a month.
    /// </summary>
    public string GetElapsedTimeString(System.DateTime localTime)
    {
        // The local now is UTC now plus the UTC offset, added as minutes. Ninety minutes ago
        // reaches the hour branch and shows 1.
        System.TimeSpan span = UtilFunc.GetUtcNow().AddMinutes(UtilFunc.GetUtcOffset()) - localTime;
        if (span.TotalDays >= 30)
        {
            return StringTableManager.GetString(UIText.CommonLongTimeAgo);
        }
        if (span.TotalDays >= 1)
        {
            return string.Format(StringTableManager.GetString(UIText.CommonDayEarlier), span.Days);
        }
        if (span.TotalHours >= 1)
        {
            return string.Format(StringTableManager.GetString(UIText.CommonHourEarlier), span.Hours);
        }
        // Less than a minute, or a time in the future, still shows at least 1 minute because of
        // the Max.
        return string.Format(StringTableManager.GetString(UIText.CommonMinuteEarlier), Mathf.Max(1, span.Minutes));
    }

    /// <summary>
    /// A saved team deck names its items by slot: the creature's 15 equipment slots (0..14), then
    /// its 3 rune slots (15..17).
    /// </summary>
    public SavedSlotType GetSaveSlotType(int slotNo)
    {
        // Slot 14 is equipment, 15 is a rune, and 18 or -1 is None.
        if (slotNo >= 0 && slotNo < 15)
        {
            return SavedSlotType.Equipment;
        }
        if (slotNo >= 15 && slotNo < 18)
        {
            return SavedSlotType.Rune;
        }
        return SavedSlotType.None;
    }

    /// <summary>
    /// The starter package tab of the newbie shop shows to new accounts (a week from sign-up).
    /// </summary>
    public bool IsShowNewbieTabStarterPackageTab()
    {
        return LordUserManager.instance.lordUser.isNewbieUser;
    }

    /// <summary>
    /// The level-up package tab shows while some level reward of the package is not yet received.
    /// </summary>
    public bool IsShowNewbieTabLevelupPackageTab()
    {
        LordUser lordUser = LordUserManager.instance.lordUser;
        // Walks the level-up reward table from index 0 until a lookup returns null. The first
        // level whose reward has not been received makes the tab show. An empty table gives false.
        for (int i = 0; LvUpRewardManager.GetDataAtIndex(i) != null; i++)
        {
            if (!lordUser.IsLevelupPackageRewardReceived(LvUpRewardManager.GetDataAtIndex(i).levelAchieve))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The newbie shop's lobby button shows while either of its tabs does.
    /// </summary>
    public bool IsShowNewbieIcon()
    {
        return IsShowNewbieTabStarterPackageTab() || IsShowNewbieTabLevelupPackageTab();
    }

    /// <summary>
    /// Whether a saved deck item is equipment that is gone from the inventory (spent in alchemy).
    /// </summary>
    public bool isAlchemySavedEquipment(HiredSoldierEquip savedItem)
    {
        // The slot check comes first, so rune slots never count, whatever the inventory holds.
        return GetSaveSlotType(savedItem.slot_no) == SavedSlotType.Equipment
            && InventoryEquipmentManager.instance.GetItem(savedItem.equip_idx) == null;
    }

    /// <summary>
    /// Equipment sets the hide table keeps off the loading screen (its row for the set group, the
    /// group id read as decimal, has loading 1).
    /// </summary>
    public static bool isLoadingHideEquipmentSet(int setGroupID)
    {
        // The set group id is converted with DataFunc.ConverHexToDec before the hide table lookup.
        // A missing row keeps the set visible.
        EquipHideTable row = EquipHideTableManager.GetDataWithValue(0, DataFunc.ConverHexToDec(setGroupID));
        return row != null && row.loading == 1;
    }

    /// <summary>
    /// Lord skills work once the lord reaches the lowest level the lord skill table opens one at.
    /// </summary>
    public static bool IsOverMinLevelLearnableLordSkill()
    {
        int lordLevel = LordUserManager.instance.lordData.lordLevel;
        // Order does not matter: any row whose userLevel is at or below the lord's level returns
        // true. An empty table gives false.
        foreach (ActiveSkillValue skillValue in ActiveSkillValueManager.instance.data)
        {
            if (lordLevel >= skillValue.userLevel)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The nickname rule: 2 to 12 characters, letters and digits only (any script), and none of the
    /// banned strings of the common table or of the game's language, in any case. With showAlarm
    /// the player is told what is wrong.
    /// </summary>
    public bool VerifyNickName(string nickName, bool showAlarm = false)
    {
        // Null is read as empty. The name is trimmed before every check, so outer spaces neither
        // count toward the length nor fail the character check.
        string name = (nickName == null) ? string.Empty : nickName.Trim();
        if (name.Length < 2)
        {
            return RefuseNickName(showAlarm, string.Format(StringTableManager.GetString(ClientMessage.MinNickNameLength), 2));
        }
        if (name.Length > 12)
        {
            return RefuseNickName(showAlarm, string.Format(StringTableManager.GetString(ClientMessage.MaxNickNameLength), 12));
        }
        // Each UTF-16 char must be a letter or digit. Inner spaces, underscores and punctuation
        // are refused, and so are characters stored as surrogate pairs, such as emoji, because
        // neither half counts as a letter.
        foreach (char c in name)
        {
            if (!char.IsLetterOrDigit(c))
            {
                return RefuseNickName(showAlarm, StringTableManager.GetString(ClientMessage.InvalidUserText));
            }
        }

        // Both sides are lowercased with the invariant culture, so a banned entry matches as a
        // substring in any letter case. Null and empty entries are skipped.
        string lowerName = name.ToLowerInvariant();
        foreach (string banned in GetBannedStrings())
        {
            if (!string.IsNullOrEmpty(banned) && lowerName.Contains(banned.ToLowerInvariant()))
            {
                return RefuseNickName(showAlarm, StringTableManager.GetString(ClientMessage.UsedBannedText));
            }
        }
        return true;
    }

    /// <summary>
    /// Always returns false, so each refusal above can return its result directly. The message is
    /// shown only when showAlarm is set.
    /// </summary>
    private static bool RefuseNickName(bool showAlarm, string message)
    {
        if (showAlarm)
        {
            AlarmManager.instance.AlarmClientMessage(message);
        }
        return false;
    }

    /// <summary>
    /// The banned strings of the common table and of the table of the game's language.
    /// </summary>
    private static List<string> GetBannedStrings()
    {
        // Common table rows come first, then the rows for the configured language. Languages
        // without a case get the common rows only.
        List<string> banned = new List<string>();
        foreach (BannedStringTable row in BannedStringTableManager.instance.data)
        {
            banned.Add(row.text);
        }

        switch (GameConfig.instance.language)
        {
            case VALRITOLanguage.English:
                foreach (BannedStringTableEnglish row in BannedStringTableEnglishManager.instance.data)
                {
                    banned.Add(row.text);
                }
                break;
            case VALRITOLanguage.Japanese:
                foreach (BannedStringTableese row in BannedStringTableeseManager.instance.data)
                {
                    banned.Add(row.text);
                }
                break;
            case VALRITOLanguage.Chinese:
            case VALRITOLanguage.Chinese_CN:
                foreach (BannedStringTableChinese row in BannedStringTableChineseManager.instance.data)
                {
                    banned.Add(row.text);
                }
                break;
        }
        return banned;
    }
}
