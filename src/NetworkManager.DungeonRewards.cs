/*
 * Applies the server's replies for dungeon results, infinity dungeon rankings, creature skill
 * level-up, rebirth and potential rerolls to the client's managers. Each reply handler
 * deserializes the packet it sent and parses the reply against it. On a non-OK error it raises an
 * alarm and stops; otherwise it updates inventories, the lord record, achievements and guide
 * quests and raises EventGenerator events. ExceuteDungeonReward does most of the dungeon work: it
 * finds gains by comparing server values with the ones still held, records clears and unlocks,
 * gathers rewards into the shared dungeonServerReward, and passes that object on to repeat or
 * sweep play. The infinity result handler reads the stored dungeonPostString and
 * dungeonResponseString, which the reward step empties when it finishes.
 */
using System;
using System.Collections.Generic;
using Ionic.Zlib;
using UnityEngine;

public partial class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Turns a game-result reply into client state: lord gains, hero exp, daily counts, clear
    /// records and unlocks, item rewards, event coins and achievements. isWin gates every reward
    /// block. isRecordWin gates clear records and first-clear rewards, while the score-grade
    /// alignment also runs during a sweep. Gains are taken as server value minus held value, so
    /// each comparison has to run before the held value is overwritten.
    /// </summary>
    private void ExceuteDungeonReward(Packet_GAME_RESULT_BASE sendPacket, Result_GAME_RESULT result, bool isWin, bool isRecordWin = true)
    {
        LordUser curUser = LordUserManager.instance.lordUser;
        LordData curLordData = LordUserManager.instance.lordData;

        // rewardData holds client-side reward settings (hero exp bonus percent, event coin code
        // and count). serverReward collects what this reply grants, and it is the object handed to
        // repeat and sweep play at the end.
        DungeonClientReward rewardData = LordUserManager.instance.dungeonClientReward;
        DungeonServerReward serverReward = LordUserManager.instance.dungeonServerReward;

        RegionData curRegion = DungeonManager.instance.CurRegion;
        // The region type drives most branches below: level-up rewards, the exp bonus, clear
        // recording and loss handling.
        RegionType curRegionType = UtilFunc.ConvertEnumType<RegionType>(curRegion.regionType);

        // The dungeon key is zeroed as soon as a result arrives, win or lose.
        curUser.dungeonKey = 0;

        // Clear statistics are sent for every result, including losses; Coocoo regions send one
        // more.
        GameStatistics.instance.DungeonClear();
        if (GameRule.instance.IsCoocooRegion(DungeonManager.instance.curRegionId))
        {
            GameStatistics.instance.CoocooDungeon();          
        }

        // The reward manager is reset before LordLevelUpReward can add to it.
        GUIManager.instance.rewardManager.Init();

        LordInfo lordInfo = result.lord_info;
        if (lordInfo != null)
        {
            // Level-up rewards are shown everywhere except Infinity and Nightmare regions and
            // dungeons that can be cleared only once. The same test decides the hero exp bonus
            // further down.
            if (curRegionType != RegionType.InfinityDungeon && curRegionType != RegionType.NightmareDungeon && !GameRule.IsClearOnceDungeon(curRegionType, DungeonManager.instance.curDungeon))
            {
                GUIManager.instance.rewardManager.LordLevelUpReward(curLordData.lordLevel, lordInfo.lord_level,
                    lordInfo.max_stamina, lordInfo.bt_lord_point, lordInfo.ut_lord_point);
            }

            // Each argument is the server value minus the held one, so a lord going from level 10
            // to 11 passes 1. Exp and gold count only on a win. Gold is measured against held gold
            // less cashGold: 1000 held with 200 cashGold and a server value of 1100 gives 300.
            serverReward.DungeonLordReward(lordInfo.lord_level - curLordData.lordLevel,
                lordInfo.bt_lord_point - curLordData.battlePoint,
                lordInfo.ut_lord_point - curLordData.supportPoint,
                                                                        isWin ? lordInfo.experience - curLordData.exp : 0,
                                                                        isWin ? lordInfo.gold - (curUser.gold - curUser.cashGold) : 0,
                                                                        0,
                                                                        result.return_stamina
                                                                    );

            // Cash is read before UpdateServerData so its change can be measured afterwards. The
            // other currencies are measured before the update, directly from lordInfo.
            int prevCash = curUser.cash;
            // A currency statistic is sent only when the server value passes Global.IsValidValue;
            // each one is the server value minus the held value.
            if (Global.IsValidValue(lordInfo.gold))
            {
                GameStatistics.instance.Gold("던전 보상",
                    lordInfo.gold - curUser.gold);
            }
            if (Global.IsValidValue(lordInfo.manastone))
            {
                GameStatistics.instance.Manastone("던전 보상",
                    lordInfo.manastone - curUser.manaStone);
            }
            if (Global.IsValidValue(lordInfo.coin))
            {
                GameStatistics.instance.Coin("던전 보상",
                    lordInfo.coin - curUser.coin);
            }
            if (Global.IsValidValue(lordInfo.friendship_point))
            {
                GameStatistics.instance.Friendship("던전 보상",
                    lordInfo.friendship_point - curUser.friendShipPoint);
            }

            // After this call the held lord values are the server's. The returned flags tell
            // listeners which parts changed.
            LordFlag lordFlag = LordUserManager.instance.UpdateServerData(lordInfo, true);
            EventGenerator.instance.UpdateLordInfo(lordFlag);

            // A cash statistic is sent only when the update actually moved the cash total.
            if (curUser.cash - prevCash != 0)
            {
                GameStatistics.instance.Cash("던전 보상",
                    curUser.cash - prevCash);
            }
        }

        if (result.crs_exp_result != null)
        {
            // The bonus stays 0 on a loss and in the regions excluded above.
            int bonusExpPercent = 0;
            if (curRegionType != RegionType.InfinityDungeon && curRegionType != RegionType.NightmareDungeon && !GameRule.IsClearOnceDungeon(curRegionType, DungeonManager.instance.curDungeon))
            {
                if (isWin)
                {
                    bonusExpPercent = rewardData.dungeonRewardHeroEXP;
                }
            }

            foreach (GetCreatureExp crs in result.crs_exp_result)
            {
                // A hero whose entry has an error is alarmed with that entry's own code and
                // skipped. The remaining heroes are still applied.
                if (crs.ERROR != ErrorCodes.Error_OK)
                {
                    AlarmManager.instance.AlarmServerMessage(result.CMD, crs.ERROR, string.Empty);
                    continue;
                }

                var item = InventoryCreatureManager.instance.GetItem(crs.crs_idx);
                // RewardCreatureStatus runs while the item still holds its old level and exp,
                // because the assignments come after it.
                serverReward.RewardCreatureStatus(crs.crs_idx, item.grade, crs.now_exp, crs.now_level, bonusExpPercent);
                // The hero takes the level and exp the server gave it.
                item.level = crs.now_level;
                item.exp = crs.now_exp;
            }
        }

        if (result.daily_count != null)
        {
            foreach (var dailyInfo in result.daily_count)
            {
                // RegionClear and DungeonClear entries update clear counts. Any other type goes to
                // LimitCountManager.
                switch (dailyInfo.daily_type)
                {
                    case LimitCountType.RegionClear:
                        // daily_code is hex text, converted here to the region id.
                        int regionId = DataFunc.ConvertHexU32(dailyInfo.daily_code);
                        var rc = DungeonManager.instance.GetRegionClear(regionId);
                        rc.UpdateRegionClearCount(dailyInfo);
                        break;

                    case LimitCountType.DungeonClear:
                        DungeonManager.instance.UpdateDungeonClear(dailyInfo);
                        break;

                    default:
                        var limitCount = dailyInfo;

                        if (limitCount != null)
                        {
                            // A limit is keyed by its type and its 64-bit hex code. An unknown key
                            // is added and a known one is updated in place.
                            var lci = LimitCountManager.instance.GetLimitCountInfo(limitCount.daily_type, DataFunc.ConvertHexU64(limitCount.daily_code));
                            if (lci == null)
                            {
                                LimitCountManager.instance.AddLimitCount(limitCount);
                            }
                            else
                            {
                                lci.UpdateLimitCount(limitCount);
                            }
                        }
                        break;
                }
            }
        }

        // curDungeon and its id are read once here and used by both the win path and the loss
        // path.
        DungeonData curDungeon = DungeonManager.instance.curDungeon;
        int dungeonId = curDungeon.dgId;

        if (isWin)
        {
            // isFirstWin becomes true only through a new Infinity clear record or the server's
            // first_clear_reward flag.
            bool isFirstWin = false;

            if (isRecordWin)
            {
                if (curRegionType == RegionType.InfinityDungeon)
                {
                    // In Infinity, a win on a dungeon with no clear record adds one. dg_code is
                    // the id as uppercase hex text, so 255 becomes "FF".
                    DungeonClear dc = DungeonInfinityManager.instance.GetDungeonClear(dungeonId);
                    if (dc == null)
                    {
                        isFirstWin = true;
                        var stage = new InfinityClear();
                        stage.dg_code = dungeonId.ToString("X");

                        DungeonInfinityManager.instance.AddDungeonClear(stage);
                    }
                }
                else if (curRegionType == RegionType.WorldBossDungeon)
                {
                    // 시나리오
                    if (GameRule.instance.IsScenarioDungeonType((DungeonType)curDungeon.dgType))
                    {
                        // World-boss scenario dungeons get a clear record with no score or grade.
                        var clearStage = new ClearStageInfo(dungeonId);
                        DungeonClear dc = DungeonManager.instance.UpdateDungeonClear(clearStage);
                    }
                }
                else
                {
                    // Score and grade come from the packet this client sent, not from the reply.
                    int score = sendPacket.clear_stage.score;
                    int scoreGrade = sendPacket.clear_stage.score_type;

                    // The grade is narrowed to a byte before the enum cast.
                    LordUserManager.instance.dungeonServerReward.scoreType = (ScoreGradeType)((byte)scoreGrade);

                    bool isGradeUp = false;

                    // For ordinary regions the first-clear flag comes from the server's reward
                    // block, not from the local clear record.
                    if (result.first_clear_reward != null && result.first_clear_reward.is_first_clear)
                    {
                        isFirstWin = true;
                    }
                    {
                        // When an earlier clear exists, the record keeps the higher score and the
                        // numerically lower grade, and a lower new grade counts as a grade-up.
                        // Example: stored 900 with grade 2, new 700 with grade 1, gives saved 900
                        // and 1 with isGradeUp true.
                        DungeonClear dc = DungeonManager.instance.GetDungeonClear(dungeonId);
                        if (dc != null)
                        {
                            score = dc.dungeonScore > score ? dc.dungeonScore : score;

                            // low pass
                            if (scoreGrade < dc.scoreGrade)
                            {
                                isGradeUp = true;
                            }
                            else
                            {
                                scoreGrade = dc.scoreGrade;
                            }
                        }
                        else
                        {
                            // With no clear record yet, the dungeons whose clear opens the Lost
                            // Island, Daily Dungeon and Defense menus are looked up to decide what
                            // to unlock.
                            var lostIslandDungeonId = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.LostIsland);
                            var dailyDungeonId = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.DailyDungeon);
                            var defenseDungeonId = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.Defense);

                            // In these regions the next dungeon on the route is unlocked, but only
                            // when it exists and lies in the same region.
                            if (curRegionType == RegionType.LostIsland || curRegionType == RegionType.DailyDungeon
                                    || curRegionType == RegionType.NightmareDungeon || curRegionType == RegionType.TOGEventDungeon
                                    || curRegionType == RegionType.Defense)
                            {
                                // 루트 던전
                                var route = RouteDataManager.GetRouteAtDungeonId(dungeonId);
                                var nextDungeonId = route.nextdgId;
                                var nextDungeon = DungeonDataManager.GetData(nextDungeonId);

                                // 같은 지역만 열어줍니다.
                                if (nextDungeon != null && nextDungeon.regionId == curDungeon.regionId)
                                {
                                    DungeonManager.instance.SaveNewDungeon(nextDungeonId);
                                }
                            }
                            else if (dungeonId == lostIslandDungeonId)
                            {
                                // 잃어버린 섬 던전
                                var initDgIds = DungeonManager.instance.GetFirstDungeonsAsRegionGroup(RegionType.LostIsland);
                                // Clearing the dungeon that opens the Lost Island menu unlocks the
                                // first dungeon of each Lost Island region group. The Daily
                                // Dungeon and Defense branches do the same for their own groups.
                                for (int i = 0; i < initDgIds.Count; i++)
                                {
                                    DungeonManager.instance.SaveNewDungeon(initDgIds[i]);
                                }

                                // The returned list is emptied once its ids have been saved.
                                initDgIds.Clear();
                            }
                            else if (dungeonId == dailyDungeonId)
                            {
                                var initDgIds = DungeonManager.instance.GetFirstDungeonsAsRegionGroup(RegionType.DailyDungeon);
                                for (int i = 0; i < initDgIds.Count; i++)
                                {
                                    DungeonManager.instance.SaveNewDungeon(initDgIds[i]);
                                }

                                initDgIds.Clear();
                            }
                            else if (dungeonId == defenseDungeonId)
                            {
                                var initialDgIds = DungeonManager.instance.GetFirstDungeonsAsRegionGroup(RegionType.Defense);
                                for (int i = 0; i < initialDgIds.Count; i++)
                                {
                                    DungeonManager.instance.SaveNewDungeon(initialDgIds[i]);
                                }

                                initialDgIds.Clear();
                            }
                        }

                        // The clear record is written on every recorded win, first or not, with
                        // the merged score and grade.
                        var clearStage = new ClearStageInfo(dungeonId);
                        clearStage.score = score;
                        clearStage.score_type = scoreGrade;
                        dc = DungeonManager.instance.UpdateDungeonClear(clearStage);

                        // Region clear data is refreshed only when the grade improved or this is
                        // the first clear.
                        if (isGradeUp || isFirstWin)
                        {
                            DungeonManager.instance.UpdateRegionClearData(DungeonManager.instance.curRegionId);
                        }

                        // 선착순 게임 몸값 보상 일 경우
                        if (result.game_reward != null)
                        {
                            // hasDailyReward is taken from the server only when game_reward is
                            // present; otherwise it keeps its earlier value.
                            LordUserManager.instance.dungeonServerReward.hasDailyReward = result.game_reward.has_daily_reward;
                        }
                    }
                }

                if (isRecordWin)
                {
                    // Listeners are told of every recorded clear, along with whether it was the
                    // first.
                    EventGenerator.instance.UpdateDungeonClear(dungeonId, isFirstWin);

                    FirstClearReward_forResult firstClearReward = result.first_clear_reward;
                    if (firstClearReward != null)
                    {
                        // Runs whenever the reply has a first_clear_reward; is_first_clear is
                        // passed through, so the reward object decides what a repeat clear shows.
                        serverReward.RewardFirstClear(firstClearReward.is_first_clear,
                                                      firstClearReward.reward_gold,
                                                      firstClearReward.reward_jewelry,
                                                      firstClearReward.reward_manastone,
                                                      firstClearReward.reward_lord_exp,
                                                      0,
                                                      (RecruitType)firstClearReward.recruit_type,
                                                      firstClearReward.reward_creature,
                                                      firstClearReward.reward_equipment,
                                                      firstClearReward.reward_rune,
                                                      firstClearReward.reward_monster,
                                                      firstClearReward.reward_item,
                                                      firstClearReward.reward_gacha,
                                                      firstClearReward.reward_gacha_set,
                                                      firstClearReward.reward_costume,
                                                      firstClearReward.reward_equip_selector,
                                                      firstClearReward.reward_gene);

                        // The clear alarm is keyed by the dungeon type and is raised whenever a
                        // first_clear_reward block is present.
                        EventGenerator.instance.UpdateDungeonClearAlram(UtilFunc.ConvertEnumType<DungeonType>(curDungeon.dgType));
                    }
                }
            }

            if (result.mon_reward_result != null)
            {
                foreach (MonsterInfo mon in result.mon_reward_result)
                {
                    // Monsters, equipment and runes each follow the same steps: wrap the server
                    // record, add it to its inventory, mark it newly obtained, add it to
                    // serverReward, then log it.
                    InventoryMonsterData monData = new InventoryMonsterData(mon);
                    InventoryMonsterManager.instance.AddItem(monData);

                    InventoryMonsterManager.instance.SaveNewCreatureOptain(monData.instanceId);

                    serverReward.RewardNewCreature(monData);

                    GameStatistics.instance.OptainMonster("던전 보상", mon);
                }
            }

            if (result.equip_reward_result != null)
            {
                foreach (EquipmentInfo equip in result.equip_reward_result)
                {
                    InventoryEquipmentData equipData = new InventoryEquipmentData(equip);
                    InventoryEquipmentManager.instance.AddItem(equipData);

                    InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipData.instanceId);

                    serverReward.RewardNewEquipment(equipData);

                    GameStatistics.instance.OptainEquipment("던전 보상", equip);
                }
            }

            if (result.rune_reward_result != null)
            {
                foreach (RuneInfo rune in result.rune_reward_result)
                {
                    InventoryRuneData runeData = new InventoryRuneData(rune);
                    InventoryRuneManager.instance.AddItem(runeData);

                    InventoryRuneManager.instance.SaveNewRuneOptain(runeData.instanceId);

                    serverReward.RewardNewRune(runeData);

                    GameStatistics.instance.OptainRune("던전 보상", rune);
                }
            }

            // 도감 정보
            if (result.equip_books != null)
            {
                // Dictionary entries are added one at a time and saved once, after the loop.
                foreach (EquipBook book in result.equip_books)
                {
                    EquipmentDictionaryManager.instance.AddEquipmentDataID(book.equip_code, book.book_idx);
                }

                EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
            }

            if (result.item_reward_result != null)
            {
                foreach (ItemInfo item in result.item_reward_result)
                {
                    {
                        InventoryItemData iid = null;
                        // cache
                        int prevCount = item.item_count;

                        iid = InventoryItemManager.instance.GetItem(item.item_idx);
                        if (iid != null)
                        {
                            prevCount -= iid.count;
                        }

                        iid = InventoryItemManager.instance.UpdateItem(item);
                        serverReward.RewardNewItem(iid, prevCount);
                    }

                    int itemCode = DataFunc.ConvertHexU32(item.item_code);
                    // Only the Battle and CreatureSkillLevel gene codes are marked as newly
                    // obtained.
                    if (itemCode == (int)GeneType.Battle || itemCode == (int)GeneType.CreatureSkillLevel)
                    {
                        InventoryItemManager.instance.SaveNewGeneOptain(itemCode);
                    }
                }
            }

            if (result.gene_reward_result != null)
            {
                foreach (GeneInfo gene in result.gene_reward_result)
                {
                    // Gene rewards are only added to serverReward and logged; no inventory is
                    // touched here.
                    serverReward.RewardGene(gene);
                    GameStatistics.instance.OptainGene(gene.gene_code);
                }
            }
            if (result.gene_reward_creature != null)
            {
                foreach (CreatureInfo creature in result.gene_reward_creature)
                {
                    // Null entries in the list are skipped.
                    if (creature == null)
                    {
                        continue;
                    }

                    // Creatures granted by genes are built with LordType.NONE and added to the
                    // creature inventory.
                    var creatureData = new InventoryCreatureData(creature, LordType.NONE);
                    InventoryCreatureManager.instance.AddItem(creatureData);
                    serverReward.RewardGeneCreature(creatureData);
                    GameStatistics.instance.OptainCreature("던전", creatureData);
                }
            }

            // 보상 등급
            if (isRecordWin || SweepPlayManager.instance.isSweeping)
            {
                // The score-grade reward is aligned for recorded wins and for sweeps.
                serverReward.AlignDungeonScoreGradeReward();
            }

            // A reward type of None means no box was given.
            if (result.coocoobox_reward != null && result.coocoobox_reward.reward_type != ServerResourceType.None)
            {
                serverReward.coocooBoxReward = new ScoreGradeReward(result.coocoobox_reward);
                serverReward.SetRewardAddtionalData(serverReward.coocooBoxReward);

                // A gacha box sets the mail message-box flag and raises the new-mail menu notice.
                if (serverReward.coocooBoxReward.rewardType == RewardType.Gacha)
                {
                    LordUserManager.instance.dungeonServerReward.isNeedShowCheckMailMessageBox = true;
                    // 소환인원이 라는 간주하고 메일 알림
                    EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet, true);
                }
            }


            // The per-run box list is read only while sweeping. None entries are skipped, and one
            // gacha entry is enough to raise the mail notice once.
            if (SweepPlayManager.instance.isSweeping && result.coocoobox_reward_list != null)
            {
                bool isExistGachaRewardInList = false;

                foreach (var rewardObject in result.coocoobox_reward_list)
                {
                    if (rewardObject.reward_type != ServerResourceType.None)
                    {
                        var scoreGradeReward = new ScoreGradeReward(rewardObject);
                        serverReward.SetRewardAddtionalData(scoreGradeReward);
                        serverReward.coocooBoxRewardList.Add(scoreGradeReward);

                        if (scoreGradeReward.rewardType == RewardType.Gacha)
                        {
                            isExistGachaRewardInList = true;
                        }
                    }
                }

                if (isExistGachaRewardInList)
                {
                    LordUserManager.instance.dungeonServerReward.isNeedShowCheckMailMessageBox = true;

                    // 소환인원이 라는 간주하고 메일 알림
                    EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet, true);
                }
            }

            // 이벤트 던전 보상(동전)
            if (curDungeon.dgType == (int)DungeonType.EventCopy)
            {
                // EventCopy dungeons take the coin total from the server. The reward is that total
                // minus the held coins, with a negative held count taken as 0, so 120 with 100
                // held gives 20. A different or invalid coin code passes 0.
                if (result.event_coin_result.ecoin_code > 0 && result.event_coin_result.ecoin_count > 0)
                {
                    int rewardEventCoin = 0;
                    if (Global.IsValidValue(result.event_coin_result.ecoin_code) && curUser.eventCoinCode == result.event_coin_result.ecoin_code)
                    {
                        rewardEventCoin = result.event_coin_result.ecoin_count - Math.Max(curUser.eventCoin, 0);
                    }

                    curUser.AddEventCoin(result.event_coin_result.ecoin_code, rewardEventCoin);
                    serverReward.rewardEventCoin = rewardEventCoin;
                }
            }
            else
            {
                // Other dungeons use the client-side coin settings. The reward starts as the count
                // clamped at 0 and is replaced by the raw count when AddEventCoin returns true.
                if (rewardData.eventCoinCode > 0)
                {
                    int rewardEventCoin = Math.Max(rewardData.eventCoinCount, 0);
                    if (curUser.AddEventCoin(rewardData.eventCoinCode, rewardData.eventCoinCount))
                    {
                        rewardEventCoin = rewardData.eventCoinCount;
                    }

                    serverReward.rewardEventCoin = rewardEventCoin;
                }
            }

            if (RepeatPlayManager.instance.isRepeating)
            {
                // Repeat play counts each win, adds the dungeon's stamina cost, then takes this
                // serverReward.
                RepeatPlayManager.instance.clearCount += 1;
                RepeatPlayManager.instance.accmulateCostStamina += curDungeon.costStamina;

                RepeatPlayManager.instance.AddReward(serverReward);
            }

            // 소탕
            if (SweepPlayManager.instance.isSweeping)
            {
                // A sweep receives serverReward when it completes, after every reward above has
                // been added.
                SweepPlayManager.instance.OnSweepComplete(serverReward);
            }

            if (isFirstWin && isRecordWin)
            {
                // Two fixed dungeon ids send measurement events, and only on their first recorded
                // clear.
                if (dungeonId == 1048640)
                {
                    MATManager.instance.MeasureEvent(MATManager.MATMeasureType.TutorialComplete, new object[] { npaUserCode });
                }
                else if (dungeonId == 1056832)
                {
                    MATManager.instance.MeasureEvent(MATManager.MATMeasureType.ClearedDungeon_2_4, new object[] { npaUserCode, curLordData.lordLevel });
                }
            }

            if (!isFirstWin)
            {
                // Guide quests are checked for the dungeon only when this is not a first clear.
                GuideQuestManager.instance.CheckQuestClear(curDungeon);
            }
        }
        else
        {
            // 실패
            // 단, 첫 클리어의 경우 기록하여야 한다.
            if (curRegionType != RegionType.InfinityDungeon && curRegionType != RegionType.GuildRaid &&
                curRegionType != RegionType.WorldBossDungeon && curRegionType != RegionType.NightmareDungeon)
            {
                // Losses in most regions still leave a fail record when the dungeon has no clear
                // record yet. Infinity, guild raid, world boss and Nightmare losses leave none.
                DungeonClear dc = DungeonManager.instance.GetDungeonClear(dungeonId);
                if (dc == null)
                {
                    DungeonManager.instance.AddDungeonClearFail(new ClearStageInfo(dungeonId));
                }
            }
        }

        // 업적 및 퀘스트 업데이트																
        if (result.daily_achieve_arr != null)
        {
            // This path only queues notices for reached achievements. It does not call Notify or
            // update daily counts the way UpdateAchievements does.
            foreach (DailyAchieve daily in result.daily_achieve_arr)
            {
                if (daily.daily_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(daily.acv_daily_code)));
                }
            }
        }

        // The reset flag is only ever set here, never cleared.
        if (result.is_daily_reset)
        {
            AchievementManager.instance.isDailyAchieveReset = true;
        }

        if (result.permanent_achieve_arr != null)
        {
            foreach (var item in result.permanent_achieve_arr)
            {
                if (item.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(item.acv_permanent_code)));
                }
            }
        }

        if (result.activate_event_achieve != null)
        {
            // Event achievements refresh the UI; process achievements are updated without the
            // refresh flag.
            AchievementEventManager.instance.UpdateAchievementEventList(result.activate_event_achieve, isRefreshUI: true);
        }

        if (result.activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(result.activate_process_achieve);
        }

        if (result.reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(result.reward_info);
        }

        // Auto use is cleared, then listeners are told the result data is ready.
        GameConfig.instance.isUsedAuto = false;
        EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);

        // The stored request and reply strings are emptied once the result has been applied.
        dungeonPostString = string.Empty;
        dungeonResponseString = string.Empty;

        // One fixed dungeon id sends a funnel statistic.
        if (DungeonManager.instance.curDungeonId == 1052688)
        {
            GameStatistics.instance.SendFunnel("21_1-1Stage_Complete");
        }
    }

    /// <summary>
    /// Parses the stored infinity request and reply strings and applies them through
    /// ExceuteDungeonReward. Returns false when the reply has an error and true once it has been
    /// applied.
    /// </summary>
    public bool ExcuteInfinityDungeonGameResult()
    {
        var sendPacket = UtilFunc.JsonDeserialize<Packet_INFINITY_RESULT_GAME>(dungeonPostString);
        var result = ParseRecievePacket<Result_GAME_RESULT>(sendPacket, dungeonResponseString);

        // A not-connected error is alarmed with FallbackSendReqInfinityDungeonResult as the retry
        // callback, and nothing is applied.
        if (result.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result, FallbackSendReqInfinityDungeonResult);
            return false;
        }

        if (result.ERROR != ErrorCodes.Error_OK)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return false;
        }

        // When the dungeon's month differs from the server's, entry to the next dungeon is
        // blocked, but the result is still applied.
        if (result.dungeon_yymm != result.server_yymm)
        {
            // 시간이 Update 되었으니 플레이가 가능한지 체크 후 다음 던전 입장 제어
            DungeonInfinityManager.instance.canEtnerNextDungeon = false;
        }

        // 성공/실패 
        bool isWin = sendPacket.is_win > 0 ? true : false;
        // An is_win above 0 counts as a win; isRecordWin keeps its default of true.
        ExceuteDungeonReward(sendPacket, result, isWin);

        return true;
    }

    /// <summary>
    /// Merges a ranking list into the ranking manager under the level type named in the reply.
    /// </summary>
    private void OnInfinityDungeonRanking(string postString, string responseString)
    {
        var sendPacket = UtilFunc.JsonDeserialize<Packet_INFINITY_RANK_LIST>(postString);
        var result = ParseRecievePacket<Result_INFINITY_RANK_LIST>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.Error_OK)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        if (result.rank_user_list != null)
        {
            DungeonInfinityLevelType reqType = UtilFunc.ConvertEnumType<DungeonInfinityLevelType>(result.req_type);

            foreach (var rankInfo in result.rank_user_list)
            {
                // Server ranks are moved up by one, so a rank of 0 is stored as 1.
                rankInfo.rank += 1;

                // Players already known by friend_idx are updated; others are added.
                var userInfo = DungeonInfinityRankingManager.instance.GetUserRankInfo(reqType, rankInfo.friend_idx);
                if (userInfo != null)
                {
                    userInfo.Update(rankInfo);
                }
                else
                {
                    DungeonInfinityRankingManager.instance.AddUserRankInfo(reqType, new DungeonInfinityRankInfo(rankInfo));
                }
            }

            // The list is sorted once, after every entry has been merged.
            DungeonInfinityRankingManager.instance.SortAndSCR(reqType);
        }

        // The ranking event fires even when the reply carries no list.
        EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.RankingRequest, true);
    }

    private void OnInfinityDungeonMyRanking(string postString, string responseString)
    {
        var sendPacket = UtilFunc.JsonDeserialize<Packet_INFINITY_GET_MY_RANK>(postString);
        var result = ParseRecievePacket<Result_INFINITY_GET_MY_RANK>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.Error_OK)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        // An invalid rank is stored as -1. A valid one is moved up by one, as in the ranking list.
        if (Global.IsInvalidValue(result.rank))
        {
            DungeonInfinityManager.instance.infinityMyRank = -1;
        }
        else
        {
            DungeonInfinityManager.instance.infinityMyRank = result.rank + 1;
        }

        EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.ReceiveMyRank, true);
    }

    /// <summary>
    /// Applies a skill level-up in this order: gene, creature, the consumed item, then inventory
    /// events and guide quest checks.
    /// </summary>
    void OnSkillLevelupCreature(string postString, string responseString)
    {
        var sendPacket = UtilFunc.JsonDeserialize<Packet_SKILL_LEVELUP_CREATURE>(postString);
        var result = ParseRecievePacket<Result_SKILL_LEVELUP_CREATURE>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.Error_OK)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        GeneDataManager.instance.UpdateGene(result.gene_info);

        InventoryCreatureManager.instance.UpdateItem(result.creature.crs_idx, result.creature);

        // 유물 갱신 및 Event 발송
        int itemCode = -1;
        InventoryItemData updatedItem = null;
        // The item is handled only when item_info exists with a valid index. Otherwise itemCode
        // stays -1 and no item event is sent.
        if (result.item_info != null && Global.IsValidValue(result.item_info.item_idx))
        {
            itemCode = DataFunc.ConvertHexU32(result.item_info.item_code);
            updatedItem = InventoryItemManager.instance.UpdateItem(result.item_info);
        }

        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.SkillLevel, result.creature.crs_idx, true);

        if (Global.IsValidValue(itemCode))
        {
            // A null result from UpdateItem is sent as a removal; anything else is sent as an
            // update carrying the item.
            if (updatedItem == null)
            {
                EventGenerator.instance.UpdateItemInventory(ItemInventoryEventType.RemoveItem, itemCode, null);
            }
            else
            {
                EventGenerator.instance.UpdateItemInventory(ItemInventoryEventType.UpdateItem, itemCode, updatedItem);
            }
        }
        
        // Both the level-up action and the creature's resulting skill level are checked against
        // guide quests.
        GuideQuestManager.instance.CheckQuestClear(GuideQuestSubClearType.SkillLevelup, true);
        GuideQuestManager.instance.CheckQuestClear(GuideQuestSubClearType.CheckSkillLevel, result.creature, true);
    }

    /// <summary>
    /// Shared by normal and instant rebirth. It records the creature before and after the server
    /// update into the shared rebirth result, logs the gold spent, rebuilds the team member and
    /// sends events. isQuestDeferredResult is passed on to the guide quest check.
    /// </summary>
    private void PostProcessRebirthCreature(CreatureInfo creature, List<ItemInfo> item_list,
        List<DailyAchieve> daily_achieve_arr, bool is_daily_reset, List<PermanentAchieve> permanent_achieve_arr,
        List<AchievementEventInfo> activate_event_achieve, List<AchievementEventInfo> activate_process_achieve,
        List<AchievementEventRewardInfo> reward_info, CreatrureLevelMaxInfo creature_level_max, LordInfo lord_info,
        bool isQuestDeferredResult = false)
    {
        // 환생 전 캐릭터 정보
        CreatureRebirthResult targetCreatureInfo = ItemTransfromResultContainer.instance.creatureRebirthResult;
        // resultType is set to Good on every call.
        targetCreatureInfo.resultType = ResultType.Good;

        InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(creature.crs_idx);
        // SetPostBaseCreature runs before UpdateItem and SetCurrentBaseCreature runs after it, so
        // the result holds both states of the creature.
        targetCreatureInfo.SetPostBaseCreature(creatureData);

        LordFlag lordFlag = LordFlag.None;
        if (lord_info != null)
        {
            // The gold cost is held gold minus the server's value, e.g. 5000 held and 3000 sent
            // gives 2000. It has to be read before UpdateServerData.
            targetCreatureInfo.costGold = LordUserManager.instance.lordUser.gold - lord_info.gold;

            lordFlag = LordUserManager.instance.UpdateServerData(lord_info, false);
        }

        // The cost is logged as a negative gold change.
        GameStatistics.instance.Gold("환생", -targetCreatureInfo.costGold);

        // 캐릭터 수정
        InventoryCreatureManager.instance.UpdateItem(creature.crs_idx, creature);

        // 환생 후 캐릭터 정보
        targetCreatureInfo.SetCurrentBaseCreature(creatureData);

        // The team member is rebuilt after the creature record changes.
        AttackTeamManager.instance.ReCreateMember(creature.crs_idx);

        // 유물 처리
        if (item_list != null)
        {
            foreach (var item in item_list)
            {
                InventoryItemManager.instance.UpdateItem(item);
            }
        }

        // 최대레벨 처리
        if (creature_level_max != null)
        {
            // The max-level entry names its own creature index; an index not in the inventory is
            // ignored.
            InventoryCreatureData creatureData2 = InventoryCreatureManager.instance.GetItem(creature_level_max.crs_idx);
            if (creatureData2 != null)
            {
                creatureData2.SetMaxLevel(creature_level_max.level_max);
            }
        }

        // Achievement lists go through UpdateAchievements, which shows any queued notices once.
        UpdateAchievements(daily_achieve_arr, is_daily_reset, permanent_achieve_arr, activate_event_achieve,
            activate_process_achieve, reward_info);

        GameStatistics.instance.Rebirth(creatureData);

        // Lord listeners are told only when some flag changed.
        if (lordFlag > LordFlag.None)
        {
            EventGenerator.instance.UpdateLordInfo(lordFlag);
        }

        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.Rebirth, creatureData.instanceId, true);
        EventGenerator.instance.UpdateMonsterInventory(MonsterInventoryEventType.CreatureRebirth);

        // 환생의 제단 메뉴 알림
        if (creatureData.grade == (int)LegendType.Eternal)
        {
            // Creatures that reach Eternal grade raise the rebirth-altar alarm for their data id.
            EventGenerator.instance.UpdateRebirthMaxAlram(creatureData.dataId);
        }
        
        // The old grade and level come from the rebirth result and the new ones from the creature,
        // so NotifyOpenSkill can compare them.
        GameRule.NotifyOpenSkill(creatureData.instanceId, Convert.ToInt32(targetCreatureInfo.pastGrade),
            targetCreatureInfo.pastLevel, creatureData.grade, creatureData.level);

        GuideQuestManager.instance.CheckQuestClear(GuideQuestSubClearType.OwnCharacter, creature, isQuestDeferredResult);
    }

    /// <summary>
    /// Applies the achievement lists that many replies carry: newly reached daily and permanent
    /// achievements are queued as system notices (shown once at the end), daily counts are
    /// updated, and the event achievement lists go to AchievementEventManager. Any list may be null.
    /// </summary>
    private void UpdateAchievements(List<DailyAchieve> daily_achieve_arr, bool is_daily_reset,
        List<PermanentAchieve> permanent_achieve_arr, List<AchievementEventInfo> activate_event_achieve,
        List<AchievementEventInfo> activate_process_achieve, List<AchievementEventRewardInfo> reward_info)
    {
        // Set when any notice is queued, so Notify runs at most once, after all the lists.
        bool hasNewAchievement = false;

        if (daily_achieve_arr != null)
        {
            foreach (var dailyAchieveInfo in daily_achieve_arr)
            {
                if (dailyAchieveInfo.daily_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(dailyAchieveInfo.acv_daily_code)));
                    hasNewAchievement = true;
                }

                // Counts are updated for every daily entry that has a code, whether or not it was
                // reached.
                if (dailyAchieveInfo.acv_daily_code != null)
                {
                    // The first hex digit of the code gives the achievement type, so a code
                    // starting with "2" gives type 2; the full code gives the id.
                    AchievementType type = UtilFunc.ConvertEnumType<AchievementType>(DataFunc.ConvertHexU32(dailyAchieveInfo.acv_daily_code.Substring(0, 1)));
                    int achvID = DataFunc.ConvertHexU32(dailyAchieveInfo.acv_daily_code);

                    Achievement achv = AchievementManager.instance.GetAchievement(type, achvID);
                    if (achv != null)
                    {
                        achv.UpdateSubjectedConditionCount(dailyAchieveInfo.daily_count);
                    }
                }
            }
        }

        if (is_daily_reset)
        {
            AchievementManager.instance.isDailyAchieveReset = true;
        }

        if (permanent_achieve_arr != null)
        {
            foreach (var permanentAchieveInfo in permanent_achieve_arr)
            {
                if (permanentAchieveInfo.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(permanentAchieveInfo.acv_permanent_code)));
                    hasNewAchievement = true;
                }
            }
        }

        // 이벤트 업적 처리
        if (activate_event_achieve != null)
        {
            // Only the activated event list is passed with isRefreshUI set.
            AchievementEventManager.instance.UpdateAchievementEventList(activate_event_achieve, isRefreshUI: true);
        }

        if (activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(activate_process_achieve);
        }

        if (reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(reward_info);
        }

        if (hasNewAchievement)
        {
            SystemNotificationManager.instance.Notify();
        }
    }

    /// <summary>
    /// Replaces the lord record with the server's and tells listeners what changed; a null record
    /// leaves everything as it is.
    /// </summary>
    private void ApplyLordInfo(LordInfo lordInfo)
    {
        // Only a changed flag set raises the lord event.
        if (lordInfo == null) return;

        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(lordInfo, false);
        if (lordFlag > LordFlag.None)
        {
            EventGenerator.instance.UpdateLordInfo(lordFlag);
        }
    }

    /// <summary>
    /// Adds newly unlocked equipment dictionary entries and saves the dictionary once.
    /// </summary>
    private void UpdateEquipBooks(List<EquipBook> equipBooks)
    {
        // A null or empty list returns before the save.
        if (equipBooks == null || equipBooks.Count == 0) return;

        foreach (EquipBook equipmentBook in equipBooks)
        {
            EquipmentDictionaryManager.instance.AddEquipmentDataID(equipmentBook.equip_code, equipmentBook.book_idx);
        }
        EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
    }

    /// <summary>
    /// Fills the potential result for a ten-roll: the slot's current potential as "before" and the
    /// ten rolled ones as "after", so the select window can show them until one is chosen.
    /// </summary>
    private static void SetPotentialMultiResult(InventoryCreatureData creatureData, PotentialMultiInfo potentialInfo)
    {
        CreatureUpgradeResult upgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
        // The shared result is cleared first so entries from an earlier roll don't remain.
        upgradeResult.Clear();

        PotentialData originPotential = new PotentialData();
        // pt_no counts from 1, so slot 1 is index 0. The current potential is deep-copied so it
        // keeps its old values.
        originPotential.DeepCopy(creatureData.potentials[potentialInfo.pt_no - 1]);
        upgradeResult.SetBeforeBaseCreature(creatureData, originPotential);
        upgradeResult.potentialMulitiID = potentialInfo.potential_multi_idx;

        // Exactly ten rolls are copied, by position 0 through 9.
        for (int i = 0; i < 10; ++i)
        {
            PotentialData newPotential = new PotentialData();
            newPotential.CopyPotential(potentialInfo, i);
            upgradeResult.SetAfterBaseCreature(newPotential);
        }
    }

    /// <summary>
    /// 캐릭터 환생
    /// </summary>
    private void OnRebirthCreature(string postString, string responseString)
    {
        var sendPacket = UtilFunc.JsonDeserialize<Packet_REBIRTH_CREATURE>(postString);
        var result = ParseRecievePacket<Result_REBIRTH_CREATURE>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.Error_OK)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        // Passes true to defer the guide quest result. The instant path below passes null
        // level-max and lord info, so there it computes no gold cost, makes no lord update and
        // does not defer the quest check.
        PostProcessRebirthCreature(result.rebirth_creature, result.item_list, result.daily_achieve_arr, result.is_daily_reset,
        result.permanent_achieve_arr, result.activate_event_achieve, result.activate_process_achieve, result.reward_info,
        result.creature_level_max, result.lord_info, true);
    }

    /// <summary>
    /// 캐릭터 환생(즉시)
    /// </summary>
    private void OnInstantlyRebirthCreature(string postString, string responseString)
    {
        var sendPacket = UtilFunc.JsonDeserialize<Packet_REBIRTH_CREATURE_USE_ITEM>(postString);
        var result = ParseRecievePacket<Result_REBIRTH_CREATURE_USE_ITEM>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.Error_OK)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        PostProcessRebirthCreature(result.creature, result.item_list, result.daily_achieve_arr, result.is_daily_reset,
        result.permanent_achieve_arr, result.activate_event_achieve, result.activate_process_achieve, result.reward_info,
        null, null);
    }

    /// <summary>
    /// Applies a single potential reroll. It updates the lord, stores the before and after
    /// potentials and combat power in the shared upgrade result, handles achievements and sends the
    /// upgrade event.
    /// </summary>
    private static void OnPotentialRenovate(string postString, string responseString)
    {
        var sendPacket = UtilFunc.JsonDeserialize<Packet_GRADEUP_CREATURE>(postString);
        var result = ParseRecievePacket<Result_GRADEUP_CREATURE>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.Error_OK)
        {
            // 실패해도 로딩뷰를 종료해야 하므로 여기서 강제 호출.
            EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialFailUpgrade, -1, true);
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        CreatureUpgradeResult targetCreatureInfo = ItemTransfromResultContainer.instance.creatureUpgradeResult;
        targetCreatureInfo.Clear();

        // The manastone spend is logged as server value minus held value. It must run before
        // UpdateServerData, and only when the server value isn't negative.
        if (result.lord_info.manastone >= 0)
        {
            GameStatistics.instance.Manastone("개조", result.lord_info.manastone - LordUserManager.instance.lordUser.manaStone);
        }

        LordFlag lordflag = LordUserManager.instance.UpdateServerData(result.lord_info, false);
        EventGenerator.instance.UpdateLordInfo(lordflag);

        // 재조합 전 캐릭터 정보
        int potentialIndex = (result.potential_info.pt_no - 1);

        // The creature comes from origin_idx in the sent packet; the slot comes from pt_no in the
        // reply, counted from 1.
        InventoryCreatureData characterData = InventoryCreatureManager.instance.GetItem(sendPacket.origin_idx);

        PotentialData originPotential = new PotentialData();
        originPotential.DeepCopy(characterData.potentials[potentialIndex]);
        targetCreatureInfo.SetBeforeBaseCreature(characterData, originPotential);

        // The new total replaces only the potential's share: 5000 total with 800 from the old
        // potential and 1000 from the new one gives 5200.
        var beforeCombatPower = GameRule.GetCombatPower(characterData, false);
        var beforePotentialCombatPower = GameRule.GetCombatPowerOfPotential(originPotential);
        targetCreatureInfo.beforeCombatPower = beforeCombatPower;

        PotentialData newPotential = new PotentialData();
        newPotential.CopyPotential(result.potential_info);
        targetCreatureInfo.SetAfterBaseCreature(newPotential);

        var afterPotentialCombatPower = GameRule.GetCombatPowerOfPotential(newPotential);
        var afterExceptPotentialCombatPower = beforeCombatPower - beforePotentialCombatPower + afterPotentialCombatPower;
        targetCreatureInfo.afterCombatPower.Add(afterExceptPotentialCombatPower);

        // The result type is the grade of the first after-potential, which here is the only one
        // added.
        targetCreatureInfo.resultType = (PotentialGrade)targetCreatureInfo.afterPotentials[0].grade;

        // Achievements follow the same pattern as UpdateAchievements, but the daily part is a
        // single code and flag.
        bool hasNewAchievement = false;

        if (result.daily_achieve)
        {
            SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(result.daily_achieve_code)));
            hasNewAchievement = true;
        }

        if (result.permanent_achieve_arr != null)
        {
            foreach (var permanentAchieveInfo in result.permanent_achieve_arr)
            {
                if (permanentAchieveInfo.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(permanentAchieveInfo.acv_permanent_code)));
                    hasNewAchievement = true;
                }
            }
        }

        if (result.activate_event_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(result.activate_event_achieve, isRefreshUI: true);
        }

        if (result.activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(result.activate_process_achieve);
        }

        if (result.reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(result.reward_info);
        }

        if (hasNewAchievement)
        {
            SystemNotificationManager.instance.Notify();
        }

        // The upgrade event names the creature index from the sent packet.
        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialUpgrade, sendPacket.origin_idx, true);

        GuideQuestManager.instance.CheckQuestClear(GuideQuestSubClearType.ChangePotential, true);
    }
}
