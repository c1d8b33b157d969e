/*
 * Server replies for reading mail, checking dungeon keys and loading finished tutorials are
 * applied to the client singleton managers here. Each handler deserializes the request it sent
 * from postString and parses responseString against that request. On an error code it raises a
 * server alarm and returns early. OnReadMail picks its work from the mail's resource type, while
 * OnReadMailAll applies every non-null list in the response in turn. Both mail handlers then run
 * the same achievement update sequence and finish by raising a mail event so listeners can
 * refresh. The dungeon-key handlers restore the game stage, and the tutorial handler records
 * cleared tutorials before moving on to login.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public partial class NetworkManager : MonoBehaviour
{

    /// <summary>
    /// Handles the reply to a single mail read. The mail identified by sendPacket.read_idx is still
    /// in the local mailbox while the reward is applied, because several cases read its contents
    /// before it is removed at the end.
    /// </summary>
    public void OnReadMail(string postString, string responseString)
    {
        Packet_READ_MAIL sendPacket = UtilFunc.JsonDeserialize<Packet_READ_MAIL>(postString);
        Result_READ_MAIL recievePacket = ParseRecievePacket<Result_READ_MAIL>(sendPacket, responseString);
        // On any error the method returns before the shared removal and achievement steps, so the
        // mail stays in the box unless the expired branch below removes it.
        if (recievePacket.ERROR != ErrorCodes.E_OK)
        {
            AlarmManager.instance.AlarmServerMessage(recievePacket.CMD, recievePacket, null);
            // An expired mail is dropped locally and a GetMail event is raised, so the list no
            // longer shows a mail the server has already rejected.
            if (ErrorCodes.ERROR_MAIL_EXPIRED == recievePacket.ERROR)
            {
                MailManager.instance.GetCurrentMailBox().RemoveMail(sendPacket.read_idx);
                EventGenerator.instance.UpdateMail(MailEventType.GetMail, 0);
            }
            return;
        }

        // The server echoes the received mail's item_type, and that value selects which packet
        // lists this method reads. A type not named in the switch gets no resource handling, but
        // the mail is still removed and achievements are still processed afterwards.
        ServerResourceType resourceType = (ServerResourceType)recievePacket.recv_mail.item_type;

        // The same mailbox reference is used inside the cases and for the removal after the
        // switch.
        MailBox mailBox = MailManager.instance.GetCurrentMailBox();
        switch (resourceType)
        {
            case ServerResourceType.Cash:
            case ServerResourceType.Gold:
            case ServerResourceType.FriendShipPoint:
            case ServerResourceType.Manastone:
            case ServerResourceType.Coin:
            case ServerResourceType.Stamina:
            case ServerResourceType.NightMareStamina:
            case ServerResourceType.Cash_jewelry:
            {
                // Currency statistics are logged as the gap between the server's new lord_info and
                // the local lordUser values. They must be taken before UpdateServerData below
                // overwrites those local values, or every delta would come out as zero.
                if (resourceType == ServerResourceType.FriendShipPoint)
                {
                    MailInfo mailInfo = mailBox.GetMail(sendPacket.read_idx);
                    // Worked example: if the server reports 120 friendship points and the local
                    // value is 100, Friendship records 20 for this mail's send type.
                    int val = recievePacket.lord_info.friendship_point - LordUserManager.instance.lordUser.friendShipPoint;
                    GameStatistics.instance.Friendship(mailInfo.mailSendType, val);
                }
                else if(resourceType == ServerResourceType.Gold)
                {
                    GameStatistics.instance.Gold("이벤트 지급(메일)", recievePacket.lord_info.gold - LordUserManager.instance.lordUser.gold);
                }
                else if (resourceType == ServerResourceType.Cash || resourceType == ServerResourceType.Cash_jewelry)
                {
                    // Cash is compared as jewelry plus cash_jewelry. With jewelry 200,
                    // cash_jewelry 50 and a local cash of 180, the logged amount is 250 - 180 =
                    // 70.
                    int val = recievePacket.lord_info.jewelry;

                    // A negative cash_jewelry is left out of the sum, so for example -1 gives a
                    // total of jewelry alone.
                    if ( recievePacket.lord_info.cash_jewelry >= 0 )
                        val += recievePacket.lord_info.cash_jewelry;

                    GameStatistics.instance.Cash("이벤트 지급(메일)", val - LordUserManager.instance.lordUser.cash);
                }
                else if (resourceType == ServerResourceType.Coin)
                {
                    GameStatistics.instance.Coin("이벤트 지급(메일)", recievePacket.lord_info.coin - LordUserManager.instance.lordUser.coin);
                }
                else if (resourceType == ServerResourceType.Manastone)
                {
                    GameStatistics.instance.Manastone("이벤트 지급(메일)", recievePacket.lord_info.manastone - LordUserManager.instance.lordUser.manaStone);
                }
                // Every type in this group, including Stamina, NightMareStamina and Cash_jewelry,
                // ends up here. The lord data is replaced from the server copy, and the returned
                // flags tell UpdateLordInfo which fields changed.
                LordFlag lordFlags = LordUserManager.instance.UpdateServerData(recievePacket.lord_info, false);
                EventGenerator.instance.UpdateLordInfo(lordFlags);
            }
            break;

            case ServerResourceType.EventCoin:
            {
                LordUser lordUser = LordUserManager.instance.lordUser;
                // Each returned code and count pair is written onto the lord user, and one
                // EventCoin update is then raised for the whole list.
                for (int i = 0; i < recievePacket.event_coins.Count; i++)
                    lordUser.SetEventCoin(recievePacket.event_coins[i].ecoin_code, recievePacket.event_coins[i].ecoin_count);
                EventGenerator.instance.UpdateLordInfo(LordFlag.EventCoin);
            }
            break;

            case ServerResourceType.Equipment:
            {
                for (int i = 0; i < recievePacket.equipments.Count; i++)
                {
                    // Each piece of equipment is wrapped, added to the inventory and marked as
                    // newly obtained by its instance id before it is logged.
                    InventoryEquipmentData equipData = new InventoryEquipmentData(recievePacket.equipments[i]);
                    InventoryEquipmentManager.instance.AddItem(equipData);
                    InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipData.instanceId);
                    GameStatistics.instance.OptainEquipment("이벤트 지급(메일)", recievePacket.equipments[i]);
                }

                // The dictionary is saved only when the server sent book entries, and only once
                // after all of them are added.
                if (recievePacket.equip_books != null)
                {
                    foreach (EquipBook equipmentBook in recievePacket.equip_books)
                    {
                        EquipmentDictionaryManager.instance.AddEquipmentDataID(equipmentBook.equip_code, equipmentBook.book_idx);
                    }
                    EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
                }
            }
            break;

            case ServerResourceType.Rune:
            {
                for (int i = 0; i < recievePacket.runes.Count; i++)
                {
                    // Runes follow the same add, mark-as-new and log sequence as equipment.
                    InventoryRuneData runeData = new InventoryRuneData(recievePacket.runes[i]);
                    InventoryRuneManager.instance.AddItem(runeData);
                    InventoryRuneManager.instance.SaveNewRuneOptain(runeData.instanceId);
                    GameStatistics.instance.OptainRune("이벤트 지급(메일)", recievePacket.runes[i]);
                }
            }
            break;

            case ServerResourceType.Monster:
            {
                for (int i = 0; i < recievePacket.monsters.Count; i++)
                {
                    // Monsters are added and then marked as new through SaveNewCreatureOptain with
                    // the monster's instance id.
                    InventoryMonsterData monsterData = new InventoryMonsterData(recievePacket.monsters[i]);
                    InventoryMonsterManager.instance.AddItem(monsterData);
                    InventoryMonsterManager.instance.SaveNewCreatureOptain(monsterData.instanceId);
                    GameStatistics.instance.OptainMonster("이벤트 지급(메일)", recievePacket.monsters[i]);
                }
            }
            break;

            case ServerResourceType.Costume:
            {
                for (int i = 0; i < recievePacket.costumes.Count; i++)
                {
                    InventoryCostumeData costumeData = new InventoryCostumeData(recievePacket.costumes[i]);
                    InventoryCostumeManager.instance.AddItem(costumeData);

                    // The owning creature is looked up before the branch, but it is used only when
                    // the costume's creature id is not a lord table id. A costume for a creature
                    // the player does not own is added to the inventory without being attached to
                    // anything.
                    InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(costumeData.data.creatureId);
                    if (GameRule.instance.IsLordTableID(costumeData.data.creatureId))
                    {
                        LordUserManager.instance.lordData.AddRetentionCostumes(costumeData.data);
                    }
                    else if (creatureData != null)
                    {
                        creatureData.AddRetentionCostumes(costumeData);
                    }
                }
                // The costume list GUI is refreshed once after the whole batch rather than once
                // per costume.
                InventoryCostumeManager.instance.UpdateGUIList();
            }
            break;

            case ServerResourceType.Item:
            {
                for (int i = 0; i < recievePacket.items.Count; i++)
                {
                    // UpdateItem returns the resulting inventory entry. This case does not use it,
                    // although the gacha case uses it for counts.
                    InventoryItemData itemData = InventoryItemManager.instance.UpdateItem(recievePacket.items[i]);

                    int itemCode = DataFunc.ConvertHexU32(recievePacket.items[i].item_code);
                    // Only item codes 0x30001 and 0x30002 are passed on to SaveNewGeneOptain.
                    // Other item codes only update the inventory.
                    if (itemCode == 0x30001 || itemCode == 0x30002)
                    {
                        InventoryItemManager.instance.SaveNewGeneOptain(itemCode);
                    }
                }
            }
            break;

            case ServerResourceType.SoulGear:
            {
                // A null soulgears list is skipped. Each new soul gear is attached to its matching
                // owned creature, whose dynamic data is then recalculated.
                if (recievePacket.soulgears != null)
                {
                    for (int i = 0; i < recievePacket.soulgears.Count; i++)
                    {
                        InventorySoulGearData soulGearData = new InventorySoulGearData(recievePacket.soulgears[i], true);
                        InventorySoulGearManager.instance.AddItem(soulGearData);

                        InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(soulGearData.data.creatureId);
                        if (creatureData != null)
                        {
                            creatureData.AddRetentionSoulGear(soulGearData);
                            creatureData.UpdateDynamicData();
                        }
                    }
                }
            }
            break;

            case ServerResourceType.Gene:
            {
                for (int i = 0; i < recievePacket.genes.Count; i++)
                {
                    // Each gene is looked up locally before UpdateGene applies the server's copy,
                    // and the gene code is then logged.
                    int geneCode = DataFunc.ConvertHexU32(recievePacket.genes[i].gene_code);
                    GeneData geneData = GeneDataManager.instance.GetGeneData(geneCode);
                    int beforeCnt = geneData.haveCount;

                    GeneDataManager.instance.UpdateGene(recievePacket.genes[i]);
                    GameStatistics.instance.OptainGene(recievePacket.genes[i].gene_code);
                }

                // Creatures returned with genes are handled like newly recruited heroes. Each one
                // is added, linked to matching owned costumes and soul gears, and queued for the
                // reward popup.
                if (recievePacket.creatures.Count > 0)
                {
                    for (int i = 0; i < recievePacket.creatures.Count; i++)
                    {
                        // LordType.NONE marks the new entry as a regular creature rather than a
                        // lord.
                        InventoryCreatureData creatureData = new InventoryCreatureData(recievePacket.creatures[i], LordType.NONE);
                        InventoryCreatureManager.instance.AddItem(creatureData);
                        GameRule.CreatureNumberingInfo creatureNumberingInfo = GameRule.GetCreatureNumbering(creatureData.dataId);

                        // Every owned costume whose creature numbering IsSameCreature as the new
                        // creature is attached to it. This way, gear bought before the creature
                        // arrived shows up on it right away.
                        foreach (InventoryCostumeData costume in InventoryCostumeManager.instance.items)
                        {
                            GameRule.CreatureNumberingInfo costumeCreatureNumberingInfo = GameRule.GetCreatureNumbering(costume.data.creatureId);
                            if (creatureNumberingInfo.IsSameCreature(costumeCreatureNumberingInfo) == false)
                                continue;

                            creatureData.AddRetentionCostumes(costume);
                        }

                        foreach (InventorySoulGearData soulGear in InventorySoulGearManager.instance.items)
                        {
                            GameRule.CreatureNumberingInfo soulGearCreatureNumberingInfo = GameRule.GetCreatureNumbering(soulGear.data.creatureId);
                            if (creatureNumberingInfo.IsSameCreature(soulGearCreatureNumberingInfo) == false)
                                continue;

                            creatureData.AddRetentionSoulGear(soulGear);
                        }

                        // Heroes are only queued here. PlayReward after the loop shows all of them
                        // in one sequence.
                        RewardPopupManager.instance.AddRewardHero(creatureData, RecruitType.DNA);
                        GameStatistics.instance.OptainCreature("메일", creatureData);
                    }
                    RewardPopupManager.instance.PlayReward();
                }
            }
            break;

            case ServerResourceType.Gacha:
            case ServerResourceType.GachaSet:
            case ServerResourceType.GuildGacha:
            case ServerResourceType.GachaRune:
            case ServerResourceType.TicketGacha:
            {
                // The current mileage is copied into preMileage before any gacha rewards from this
                // mail are applied.
                MileageRewardManager.instance.preMileage = MileageRewardManager.instance.currentMileage;

                // For gacha mail the first mail value is converted into the shop code.
                // ShopDataManager may return null for it, and the null is passed on to
                // StartDirection.
                MailInfo mailInfo = mailBox.GetMail(sendPacket.read_idx);
                int shopCode = DataFunc.ConvertHexU32(mailInfo[0]);
                ShopData shopData = ShopDataManager.GetData(shopCode);

                // These arrays are sized exactly to the packet lists. itemDatas and itemCounts
                // share indexes, so itemCounts[i] always describes itemDatas[i].
                InventoryEquipmentData[] equipmetnDatas = new InventoryEquipmentData[recievePacket.equipments.Count];
                InventoryRuneData[] runeDatas = new InventoryRuneData[recievePacket.runes.Count];
                InventoryItemData[] itemDatas = new InventoryItemData[recievePacket.items.Count];
                int[] itemCounts = new int[recievePacket.items.Count];
                for (int i = 0; i < recievePacket.equipments.Count; i++)
                {
                    equipmetnDatas[i] = new InventoryEquipmentData(recievePacket.equipments[i]);
                    InventoryEquipmentManager.instance.AddItem(equipmetnDatas[i]);
                    InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipmetnDatas[i].instanceId);


                    // The gacha equipment event is raised only when all four conditions hold: the
                    // mail is not a Cheat send, a shop was found, the piece is a set item, and its
                    // secretegrade is 2 or more.
                    if (mailInfo.mailSendType != MailSendType.Cheat &&
                        shopData != null &&
                        equipmetnDatas[i].isSetEquip() == true &&
                        equipmetnDatas[i].data.secretegrade >= 2)
                    {
                        EventGenerator.instance.UpdateEquipGoodsGet(EquipGoodsGetType.Gacha, equipmetnDatas[i].instanceId,
                            shopData.shopId);
                    }
                }

                for (int i = 0; i < recievePacket.runes.Count; i++)
                {
                    runeDatas[i] = new InventoryRuneData(recievePacket.runes[i]);
                    InventoryRuneManager.instance.AddItem(runeDatas[i]);
                    InventoryRuneManager.instance.SaveNewRuneOptain(runeDatas[i].instanceId);
                }

                // equip_books may be null when no new dictionary entry was unlocked.
                if (recievePacket.equip_books != null)
                {
                    foreach (EquipBook equipmentBook in recievePacket.equip_books)
                    {
                        EquipmentDictionaryManager.instance.AddEquipmentDataID(equipmentBook.equip_code, equipmentBook.book_idx);
                    }
                    EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
                }

                for (int i = 0; i < recievePacket.items.Count; i++)
                {
                    int itemCode = DataFunc.ConvertHexU32(recievePacket.items[i].item_code);
                    // The count before the update is stored first and then replaced by the
                    // difference. For example, a count of 3 before and 8 after UpdateItem stores
                    // 5, which is what this pull added.
                    itemCounts[i] = InventoryItemManager.instance.GetItemCount(itemCode);

                    itemDatas[i] = InventoryItemManager.instance.UpdateItem(recievePacket.items[i]);

                    itemCounts[i] = itemDatas[i].count - itemCounts[i];
                }

                // ticketDatas stays null when the server sent no ticket list, and StartDirection
                // receives that null.
                TicketData[] ticketDatas = null;
                if (recievePacket.tickets != null)
                {
                    ticketDatas = new TicketData[recievePacket.tickets.Count];
                    for (int i = 0; i < recievePacket.tickets.Count; ++i)
                    {
                        int ticketCode = DataFunc.ConvertHexU32(recievePacket.tickets[i].ticket_id);
                        // Each ticket id is converted to a code and looked up with 0 as the first
                        // argument to GetDataWithValue.
                        ticketDatas[i] = TicketDataManager.GetDataWithValue(0, ticketCode);
                    }
                }

                // GUI direction is switched off before the gacha direction starts. The mail kind
                // is then stored on MailManager, and WindowType.Mail is passed as the window to
                // return to.
                GUIManager.instance.SetActiveForDirect(false);

                MailManager.instance.reserveOpenMailKind = recievePacket.recv_mail.m_kind;
                GachaManager.instance.StartDirection(
                    shopData, null, equipmetnDatas, itemDatas, runeDatas, ticketDatas, itemCounts,
                    WindowType.Mail
                    );
            }
            break;

            case ServerResourceType.String:
            {
                MailInfo mailInfo = mailBox.GetMail(sendPacket.read_idx);
                // A String mail grants nothing. Its first value is shown as a client alarm before
                // the mail is removed.
                AlarmManager.instance.AlarmClientMessage(mailInfo[0], null);
            }
            break;

            case ServerResourceType.Select_Equip:
            {
                // The table data of each granted piece is collected so the selection popup can
                // show the same set of equipment.
                List<EquipTable> equipDataList = new List<EquipTable>();

                for (int i = 0; i < recievePacket.equipments.Count; i++)
                {
                    InventoryEquipmentData equipData = new InventoryEquipmentData(recievePacket.equipments[i]);
                    InventoryEquipmentManager.instance.AddItem(equipData);
                    InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipData.instanceId);
                    equipDataList.Add(equipData.data);

                    GameStatistics.instance.OptainEquipment("이벤트 지급(메일)", recievePacket.equipments[i]);
                }

                if (recievePacket.equip_books != null)
                {
                    foreach (EquipBook equipmentBook in recievePacket.equip_books)
                    {
                        EquipmentDictionaryManager.instance.AddEquipmentDataID(equipmentBook.equip_code, equipmentBook.book_idx);
                    }

                    EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
                }

                // The popup opens only when at least one piece was granted. It is cast to
                // SelectEquipRewardPopupGUI, and the set equipment list is handed to it.
                if (equipDataList.Count > 0)
                {
                    // GUI 오픈
                    SelectEquipRewardPopupGUI gui = GUIManager.instance.OpenAndReturnWindow(WindowType.SelectEquipRewardPopupGUI) as SelectEquipRewardPopupGUI;
                    gui.SetGroupEquipIconBySetEquip(equipDataList);
                }
            }
            break;

            case ServerResourceType.SpecialRebirth:
            case ServerResourceType.SpecialAwakening:
            {
                // 연출하기 때문에 꼭 this.PostProcessRebirthCreature 를 전처리 한 후에 GetItem을 해줘야 합니다.
                CreatureInfo serverCreatureInfo = recievePacket.creatures[0];
                // Only the first returned creature is used. Its instance id stays the same across
                // rebirth or awakening, so it is used to look up the entry both before and after
                // processing.
                long creatureInstanceId = serverCreatureInfo.crs_idx;

                // srcDataId keeps -1 when the creature is not found in the inventory. The value is
                // read before PostProcessRebirthCreature changes the entry's data id.
                int srcDataId = -1;
                InventoryCreatureData srcInventoryCreatureData = InventoryCreatureManager.instance.GetItem(creatureInstanceId);
                if (srcInventoryCreatureData != null)
                {
                    srcDataId = srcInventoryCreatureData.dataId;
                }

                // Items, achievement arrays, reward info, level cap and lord info all go to
                // PostProcessRebirthCreature for this case. The shared achievement block after the
                // switch then runs over the same arrays again.
                this.PostProcessRebirthCreature(
                    recievePacket.creatures[0],
                    recievePacket.items,
                    recievePacket.daily_achieve_arr,
                    recievePacket.is_daily_reset,
                    recievePacket.permanent_achieve_arr,
                    recievePacket.activate_event_achieve,
                    recievePacket.activate_process_achieve,
                    recievePacket.reward_info,
                    recievePacket.creature_level_max,
                    recievePacket.lord_info
                );

                // Read after the post-processing, this gives the creature's new data id, or -1 if
                // no entry is found. The direction then plays the change from srcDataId to
                // dstDataId.
                int dstDataId = -1;
                InventoryCreatureData dstInventoryCreatureData = InventoryCreatureManager.instance.GetItem(creatureInstanceId);
                if (dstInventoryCreatureData != null)
                {
                    dstDataId = dstInventoryCreatureData.dataId;
                }

                // The game background is disabled through a Gacha-window GUI event before either
                // compose direction plays.
                EventGenerator.instance.UpdateGUI(GUIEventType.DisableGameBackground, WindowType.Gacha);

                if (resourceType == ServerResourceType.SpecialRebirth)
                {
                    GUIManager.instance.composeDirectManager.PlayComposeDirectRebirth(creatureInstanceId, srcDataId, dstDataId);
                }
                else if (resourceType == ServerResourceType.SpecialAwakening)
                {
                    GUIManager.instance.composeDirectManager.PlayComposeDirectAwakening(creatureInstanceId, srcDataId, dstDataId);
                }
            }
            break;
            case ServerResourceType.HeroPackage:
            {
                // Hero package creatures get the same setup as creatures from genes: they are
                // linked with matching costumes and soul gears, queued, and the reward is played
                // once.
                if (recievePacket.creatures.Count > 0)
                {
                    for (int i = 0; i < recievePacket.creatures.Count; i++)
                    {
                        InventoryCreatureData creatureData = new InventoryCreatureData(recievePacket.creatures[i], LordType.NONE);
                        InventoryCreatureManager.instance.AddItem(creatureData);
                        GameRule.CreatureNumberingInfo creatureNumberingInfo = GameRule.GetCreatureNumbering(creatureData.dataId);

                        foreach (InventoryCostumeData costume in InventoryCostumeManager.instance.items)
                        {
                            GameRule.CreatureNumberingInfo costumeCreatureNumberingInfo = GameRule.GetCreatureNumbering(costume.data.creatureId);
                            if (creatureNumberingInfo.IsSameCreature(costumeCreatureNumberingInfo) == false)
                                continue;

                            creatureData.AddRetentionCostumes(costume);
                        }

                        foreach (InventorySoulGearData soulGear in InventorySoulGearManager.instance.items)
                        {
                            GameRule.CreatureNumberingInfo soulGearCreatureNumberingInfo = GameRule.GetCreatureNumbering(soulGear.data.creatureId);
                            if (creatureNumberingInfo.IsSameCreature(soulGearCreatureNumberingInfo) == false)
                                continue;

                            creatureData.AddRetentionSoulGear(soulGear);
                        }

                        RewardPopupManager.instance.AddRewardHero(creatureData, RecruitType.DNA);
                        GameStatistics.instance.OptainCreature("메일", creatureData);
                    }

                    RewardPopupManager.instance.PlayReward();
                }

                for (int i = 0; i < recievePacket.equipments.Count; i++)
                {
                    InventoryEquipmentData equipData = new InventoryEquipmentData(recievePacket.equipments[i]);
                    InventoryEquipmentManager.instance.AddItem(equipData);
                    // After AddItem, the packet entry is also passed to UpdateItem. The
                    // SetEquipment event then carries the equipment's creatureInstanceID, so the
                    // creature it is equipped on can be refreshed.
                    InventoryEquipmentManager.instance.UpdateItem(recievePacket.equipments[i]);

                    InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipData.instanceId);
                    EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.SetEquipment, equipData.instanceId, true,
                                            equipData.creatureInstanceID);

                    GameStatistics.instance.OptainEquipment("이벤트 지급(메일)", recievePacket.equipments[i]);
                }

                if (recievePacket.equip_books != null)
                {
                    foreach (EquipBook equipmentBook in recievePacket.equip_books)
                    {
                        EquipmentDictionaryManager.instance.AddEquipmentDataID(equipmentBook.equip_code, equipmentBook.book_idx);
                    }

                    EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
                }

                // When the package raises a creature's level cap, the new maximum is applied to
                // the matching owned creature if it is found.
                if (recievePacket.creature_level_max != null)
                {
                    InventoryCreatureData actorData = InventoryCreatureManager.instance.GetItem(recievePacket.creature_level_max.crs_idx);
                    if (actorData != null)
                    {
                        actorData.SetMaxLevel(recievePacket.creature_level_max.level_max);
                    }
                }
            }
            break;
        }
        // Removal happens only after the switch, because the Gacha, String and FriendShipPoint
        // cases read the mail's contents by read_idx first.
        mailBox.RemoveMail(sendPacket.read_idx);

        // isNewAchievement collects whether any daily or permanent achievement was newly
        // completed, so Notify and the menu badge fire at most once per reply.
        bool isNewAchievement = false;

        if (recievePacket.daily_achieve_arr != null)
        {
            foreach (DailyAchieve subjectedAchieve in recievePacket.daily_achieve_arr)
            {
                // Each newly completed daily achievement is marked through
                // SetAchievementToSubjected, and the result is queued for notification.
                if (subjectedAchieve.daily_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(
                        AchievementManager.instance.SetAchievementToSubjected(
                        DataFunc.ConvertHexU32(subjectedAchieve.acv_daily_code))
                        );

                    isNewAchievement = true;
                }

                // Any daily entry with a code has its condition count refreshed, whether or not it
                // was completed. The first character of the code is converted on its own to get
                // the achievement type, and the whole code gives the table id.
                if (subjectedAchieve.acv_daily_code != null)
                {
                    AchievementType acvType = (AchievementType)DataFunc.ConvertHexU32(subjectedAchieve.acv_daily_code.Substring(0, 1));
                    int achievementTableId = DataFunc.ConvertHexU32(subjectedAchieve.acv_daily_code);

                    Achievement achievement = AchievementManager.instance.GetAchievement(acvType, achievementTableId);
                    if (achievement != null)
                    {
                        achievement.UpdateSubjectedConditionCount(subjectedAchieve.daily_count);
                    }
                }
            }
        }

        // The reset flag is only ever set to true here and never cleared.
        if (recievePacket.is_daily_reset)
        {
            AchievementManager.instance.isDailyAchieveReset = true;
        }
        // Permanent achievements are only queued for notification when completed; their counts are
        // not updated here.
        if (recievePacket.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve subjectedAchieve in recievePacket.permanent_achieve_arr)
            {
                if (subjectedAchieve.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(
                        AchievementManager.instance.SetAchievementToSubjected(
                        DataFunc.ConvertHexU32(subjectedAchieve.acv_permanent_code))
                        );

                    isNewAchievement = true;
                }
            }
        }

        // The event achievement list is applied with true and the process list with false. Each is
        // skipped when null.
        if (recievePacket.activate_event_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(
             recievePacket.activate_event_achieve, true);
        }
        if (recievePacket.activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(
             recievePacket.activate_process_achieve, false);
        }
        if (recievePacket.reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(recievePacket.reward_info);
        }

        // Queued notifications are shown and the new-achievement menu badge is turned on only if
        // at least one completion was found above.
        if (isNewAchievement)
        {
            SystemNotificationManager.instance.Notify();
            EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewAchieve, true);
        }

        // The GetMail event is raised last, after the mailbox and lord data already reflect this
        // read.
        EventGenerator.instance.UpdateMail(MailEventType.GetMail, 0);
    }

    /// <summary>
    /// Handles the reply to a batch read. Every id in the request's read_list is counted and
    /// removed unless error_list names it. The reward lists in the response are merged across all
    /// the mails, so they are applied once each after the loop.
    /// </summary>
    public void OnReadMailAll(string postString, string responseString)
    {
        Packet_READ_MAIL_ALL sendPacket = UtilFunc.JsonDeserialize<Packet_READ_MAIL_ALL>(postString);
        Result_READ_MAIL_ALL recievePacket = ParseRecievePacket<Result_READ_MAIL_ALL>(sendPacket, responseString);

        if (recievePacket.ERROR != ErrorCodes.E_OK)
        {
            AlarmManager.instance.AlarmServerMessage(recievePacket.CMD, recievePacket, null);
            return;
        }

        // getItemCount counts only the mails that were processed successfully, and it is the
        // number shown in the result message.
        int getItemCount = 0;

        MailBox mailBox = MailManager.instance.GetCurrentMailBox();
        // The mailbox size is taken before any removal so it can later be compared with the
        // request size.
        int totalMailCount = mailBox.mailContainer.Count;
        for (int i = 0; i < sendPacket.read_list.Count; i++)
        {
            long mailIdx = sendPacket.read_list[i];

            // A mail whose index appears in error_list is skipped. It stays in the box, is not
            // counted, and raises its own error alarm only while the mail window is open.
            if (recievePacket.error_list != null &&
                recievePacket.error_list.Length > 0)
            {
                bool skipResult = false;
                for (int j = 0; j < recievePacket.error_list.Length; j++)
                {
                    if (mailIdx == recievePacket.error_list[j].mail_idx)
                    {
                        skipResult = true;

                        if (GUIManager.instance.IsOpen(WindowType.Mail))
                        {
                            AlarmManager.instance.AlarmServerMessage(recievePacket.CMD, recievePacket.error_list[j].error_code, string.Empty);
                        }

                        break;
                    }
                }

                if (skipResult == true)
                {
                    continue;
                }
            }

            getItemCount++;

            // The batch reply carries no per-mail lord delta, so statistics are taken from each
            // mail's own first value. For example, a gold mail whose first value is "500" logs
            // 500.
            MailInfo mailInfo = mailBox.GetMail(mailIdx);
            if (mailInfo.serverResourceType == ServerResourceType.FriendShipPoint)
            {
                // int.Parse throws if the first value is not a plain integer.
                int val = int.Parse(mailInfo[0]);
                GameStatistics.instance.Friendship(mailInfo.mailSendType, val);
            }
            else if (mailInfo.serverResourceType == ServerResourceType.Gold)
            {
                int val = int.Parse(mailInfo[0]);
                GameStatistics.instance.Gold("이벤트 지급(메일)", val);
            }
            else if (mailInfo.serverResourceType == ServerResourceType.Cash || mailInfo.serverResourceType == ServerResourceType.Cash_jewelry)
            {
                int val = int.Parse(mailInfo[0]);
                GameStatistics.instance.Cash("이벤트 지급(메일)", val);
            }
            else if (mailInfo.serverResourceType == ServerResourceType.Coin)
            {
                int val = int.Parse(mailInfo[0]);
                GameStatistics.instance.Coin("이벤트 지급(메일)", val);
            }
            else if (mailInfo.serverResourceType == ServerResourceType.Manastone)
            {
                int val = int.Parse(mailInfo[0]);
                GameStatistics.instance.Manastone("이벤트 지급(메일)", val);
            }

            // Removal happens after the mail has been read for statistics, and only for mails not
            // named in error_list.
            mailBox.RemoveMail(mailIdx);
        }

        // Unlike OnReadMail, every response list here is checked for null before use, since a
        // batch may contain no mail of a given type.
        if (recievePacket.event_coins != null)
        {
            LordUser lordUser = LordUserManager.instance.lordUser;
            for (int i = 0; i < recievePacket.event_coins.Count; i++)
                lordUser.SetEventCoin(recievePacket.event_coins[i].ecoin_code, recievePacket.event_coins[i].ecoin_count);
            EventGenerator.instance.UpdateLordInfo(LordFlag.EventCoin);
        }
        if (recievePacket.monsters != null && recievePacket.monsters.Count > 0)
        {
            for (int i = 0; i < recievePacket.monsters.Count; i++)
            {
                InventoryMonsterData monsterData = new InventoryMonsterData(recievePacket.monsters[i]);
                InventoryMonsterManager.instance.AddItem(monsterData);
                InventoryMonsterManager.instance.SaveNewCreatureOptain(monsterData.instanceId);
                GameStatistics.instance.OptainMonster("이벤트 지급(메일)", recievePacket.monsters[i]);
            }
        }
        if (recievePacket.equipments != null && recievePacket.equipments.Count > 0)
        {
            for (int i = 0; i < recievePacket.equipments.Count; i++)
            {
                InventoryEquipmentData equipData = new InventoryEquipmentData(recievePacket.equipments[i]);
                InventoryEquipmentManager.instance.AddItem(equipData);

                InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipData.instanceId);
                GameStatistics.instance.OptainEquipment("이벤트 지급(메일)", recievePacket.equipments[i]);
            }
        }
        if (recievePacket.runes != null && recievePacket.runes.Count > 0)
        {
            for (int i = 0; i < recievePacket.runes.Count; i++)
            {
                InventoryRuneData runeData = new InventoryRuneData(recievePacket.runes[i]);
                InventoryRuneManager.instance.AddItem(runeData);

                InventoryRuneManager.instance.SaveNewRuneOptain(runeData.instanceId);
                GameStatistics.instance.OptainRune("이벤트 지급(메일)", recievePacket.runes[i]);
            }
        }

        // Book entries from the whole batch are added, and the dictionary is saved once.
        if (recievePacket.equip_books != null)
        {
            foreach (EquipBook equipmentBook in recievePacket.equip_books)
            {
                EquipmentDictionaryManager.instance.AddEquipmentDataID(equipmentBook.equip_code, equipmentBook.book_idx);
            }
            EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
        }

        // Item and gene handling mirror the single-read cases, including the SaveNewGeneOptain
        // call for item codes 0x30001 and 0x30002.
        if (recievePacket.items != null && recievePacket.items.Count > 0)
        {
            for (int i = 0; i < recievePacket.items.Count; i++)
            {
                InventoryItemManager.instance.UpdateItem(recievePacket.items[i]);
                int itemCode = DataFunc.ConvertHexU32(recievePacket.items[i].item_code);
                if (itemCode == 0x30001 || itemCode == 0x30002)
                {
                    InventoryItemManager.instance.SaveNewGeneOptain(itemCode);
                }
            }
        }

        if (recievePacket.genes != null && recievePacket.genes.Count > 0)
        {
            for (int i = 0; i < recievePacket.genes.Count; i++)
            {
                int geneCode = DataFunc.ConvertHexU32(recievePacket.genes[i].gene_code);
                GeneData geneData = GeneDataManager.instance.GetGeneData(geneCode);
                int beforeCnt = geneData.haveCount;

                GeneDataManager.instance.UpdateGene(recievePacket.genes[i]);
                GameStatistics.instance.OptainGene(recievePacket.genes[i].gene_code);
            }
        }

        // Creatures are queued for the reward popup here but not played. Playback happens in
        // OnResultPlayMailReward once the result message is confirmed.
        if (recievePacket.creatures != null && recievePacket.creatures.Count > 0)
        {
            for (int i = 0; i < recievePacket.creatures.Count; i++)
            {
                InventoryCreatureData creatureData = new InventoryCreatureData(recievePacket.creatures[i], LordType.NONE);
                InventoryCreatureManager.instance.AddItem(creatureData);
                GameRule.CreatureNumberingInfo creatureNumberingInfo = GameRule.GetCreatureNumbering(creatureData.dataId);

                // Each new creature is linked to already owned costumes and soul gears whose
                // numbering IsSameCreature as its own.
                foreach (InventoryCostumeData costume in InventoryCostumeManager.instance.items)
                {
                    GameRule.CreatureNumberingInfo costumeCreatureNumberingInfo = GameRule.GetCreatureNumbering(costume.data.creatureId);
                    if (creatureNumberingInfo.IsSameCreature(costumeCreatureNumberingInfo) == false)
                        continue;

                    creatureData.AddRetentionCostumes(costume);
                }

                foreach (InventorySoulGearData soulGear in InventorySoulGearManager.instance.items)
                {
                    GameRule.CreatureNumberingInfo soulGearCreatureNumberingInfo = GameRule.GetCreatureNumbering(soulGear.data.creatureId);
                    if (creatureNumberingInfo.IsSameCreature(soulGearCreatureNumberingInfo) == false)
                        continue;

                    creatureData.AddRetentionSoulGear(soulGear);
                }

                RewardPopupManager.instance.AddRewardHero(creatureData, RecruitType.DNA);
                GameStatistics.instance.OptainCreature("메일", creatureData);
            }
        }
        // Costumes are processed after creatures, so a costume arriving in the same batch as its
        // creature can attach through GetItemAsSameCreature.
        if (recievePacket.costumes != null && recievePacket.costumes.Count > 0)
        {
            for (int i = 0; i < recievePacket.costumes.Count; i++)
            {
                InventoryCostumeData costumeData = new InventoryCostumeData(recievePacket.costumes[i]);
                InventoryCostumeManager.instance.AddItem(costumeData);

                InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(costumeData.data.creatureId);
                if (GameRule.instance.IsLordTableID(costumeData.data.creatureId))
                {
                    LordUserManager.instance.lordData.AddRetentionCostumes(costumeData.data);
                }
                else if (creatureData != null)
                {
                    creatureData.AddRetentionCostumes(costumeData);
                }
            }
            InventoryCostumeManager.instance.UpdateGUIList();
        }

        // Soul gears are likewise attached to matching owned creatures, and the creature's dynamic
        // data is recalculated.
        if (recievePacket.soulgears != null)
        {
            foreach (SoulGearInfo soulGear in recievePacket.soulgears)
            {
                InventorySoulGearData soulGearData = new InventorySoulGearData(soulGear, true);
                InventorySoulGearManager.instance.AddItem(soulGearData);
                InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(soulGearData.data.creatureId);
                if(creatureData != null)
                {
                    creatureData.AddRetentionSoulGear(soulGearData);
                    creatureData.UpdateDynamicData();
                }
            }
        }
        // 가이드 퀘스트가 열려있을 때는 메일 읽음을 알려주지 않는다.
        if (GUIManager.instance.IsOpen(WindowType.GuideQuestPopupGUI) == false)
        {
            // The message reports getItemCount. It uses the all-mail text only when the request
            // covered every mail in the box.
            string message = default(string);

            // Example: with 10 mails in the box, a read_list of 10 and 2 errors, the all-mail text
            // is shown with 8. A read_list of 7 would select the other text.
            if (sendPacket.read_list.Count == totalMailCount)
            {
                message = string.Format(StringTableManager.GetString(UIText.MailResultGetAllMail), getItemCount.ToString());
            }
            else
            {
                message = string.Format(StringTableManager.GetString(UIText.MailResultGetAllMailWithoutExceptionMail), getItemCount.ToString());
            }

            // When creatures were received, OnResultPlayMailReward is passed as the callback so
            // the queued hero rewards play after the player answers the message. Otherwise the
            // message has no callback.
            if (recievePacket.creatures != null && recievePacket.creatures.Count > 0)
            {
                AlarmManager.instance.AlarmClientMessage(message, OnResultPlayMailReward, false);
            }
            else
            {
                AlarmManager.instance.AlarmClientMessage(message, null);
            }
        }

        // The achievement processing below matches OnReadMail step for step.
        bool isNewAchievement = false;

        if (recievePacket.daily_achieve_arr != null)
        {
            foreach (DailyAchieve subjectedAchieve in recievePacket.daily_achieve_arr)
            {
                if (subjectedAchieve.daily_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(
                        AchievementManager.instance.SetAchievementToSubjected(
                        DataFunc.ConvertHexU32(subjectedAchieve.acv_daily_code))
                        );

                    isNewAchievement = true;
                }

                if (subjectedAchieve.acv_daily_code != null)
                {
                    AchievementType acvType = (AchievementType)DataFunc.ConvertHexU32(subjectedAchieve.acv_daily_code.Substring(0, 1));
                    int achievementTableId = DataFunc.ConvertHexU32(subjectedAchieve.acv_daily_code);

                    Achievement achievement = AchievementManager.instance.GetAchievement(acvType, achievementTableId);
                    if (achievement != null)
                    {
                        achievement.UpdateSubjectedConditionCount(subjectedAchieve.daily_count);
                    }
                }
            }
        }

        if (recievePacket.is_daily_reset)
        {
            AchievementManager.instance.isDailyAchieveReset = true;
        }
        if (recievePacket.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve subjectedAchieve in recievePacket.permanent_achieve_arr)
            {
                if (subjectedAchieve.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(
                        AchievementManager.instance.SetAchievementToSubjected(
                        DataFunc.ConvertHexU32(subjectedAchieve.acv_permanent_code))
                        );

                    isNewAchievement = true;
                }
            }
        }


        if (recievePacket.activate_event_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(
             recievePacket.activate_event_achieve, true);
        }
        if (recievePacket.activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(
             recievePacket.activate_process_achieve, false);
        }
        if (recievePacket.reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(recievePacket.reward_info);
        }

        if (isNewAchievement)
        {
            SystemNotificationManager.instance.Notify();
            EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewAchieve, true);
        }

        // The GetAllMail event is raised before the lord data is updated below.
        EventGenerator.instance.UpdateMail(MailEventType.GetAllMail, 0);

        // A missing lord_info ends the method here, leaving the lord data unchanged.
        if (recievePacket.lord_info == null)
            return;

        // UpdateServerData replaces the local lord values, and the returned flags decide which
        // listeners UpdateLordInfo notifies.
        LordFlag lordFlags = LordUserManager.instance.UpdateServerData(recievePacket.lord_info, false);
        EventGenerator.instance.UpdateLordInfo(lordFlags);

    }

    /// <summary>
    /// Callback for the batch-read result message. Only an OK answer plays the hero rewards queued
    /// by OnReadMailAll; any other answer leaves them unplayed.
    /// </summary>
    private void OnResultPlayMailReward(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
            return;

        RewardPopupManager.instance.PlayReward();
    }

    /// <summary>
    /// Handles the dungeon key check. On success the saved stage is restored with the server's
    /// use_reborn flag.
    /// </summary>
    public void OnCheckDungeonKey(string postString, string responseString)
    {
        Packet_CHECK_DUNGEON_KEY sendPacket = UtilFunc.JsonDeserialize<Packet_CHECK_DUNGEON_KEY>(postString);
        Result_CHECK_DUNGEON_KEY recievePacket = ParseRecievePacket<Result_CHECK_DUNGEON_KEY>(sendPacket, responseString);

        // On failure the saved snapshot is destroyed before the alarm, so the stage cannot be
        // restored from it afterwards.
        if (recievePacket.ERROR != ErrorCodes.E_OK)
        {
            GameSnapShotSystem.instance.DestroySnapShot();
            AlarmManager.instance.AlarmServerMessage(recievePacket.CMD, recievePacket, null);
            return;
        }

        GameApp.instance.RestoreGameStage(recievePacket.use_reborn);
    }

    /// <summary>
    /// Same flow as OnCheckDungeonKey, but for the infinity dungeon key request and response types.
    /// </summary>
    public void OnCheckInfinityDungeonKey(string postString, string responseString)
    {
        Packet_INFINITY_CHECK_DUNGEON_KEY sendPacket = UtilFunc.JsonDeserialize<Packet_INFINITY_CHECK_DUNGEON_KEY>(postString);
        Result_INFINITY_CHECK_DUNGEON_KEY recievePacket = ParseRecievePacket<Result_INFINITY_CHECK_DUNGEON_KEY>(sendPacket, responseString);

        if (recievePacket.ERROR != ErrorCodes.E_OK)
        {
            // A failed check discards the snapshot before raising the alarm, as in the regular
            // dungeon handler.
            GameSnapShotSystem.instance.DestroySnapShot();
            AlarmManager.instance.AlarmServerMessage(recievePacket.CMD, recievePacket, null);
            return;
        }

        // The infinity dungeon never passes use_reborn.
        GameApp.instance.RestoreGameStage(false);
    }

    //////////////////////////////////////////////////////////////////////////
    #region 튜토리얼 완료 확인
    private void OnGetClearTutorial(string postString, string responseString)
    {
        // Loads the tutorials the server lists as cleared, then continues to login. ProcessLogin
        // is called on the error path as well.
        Packet_GET_CLEAR_TUTORIAL sendPacket = UtilFunc.JsonDeserialize<Packet_GET_CLEAR_TUTORIAL>(postString);
        Result_GET_CLEAR_TUTORIAL recievePacket = ParseRecievePacket<Result_GET_CLEAR_TUTORIAL>(sendPacket, responseString);

        // 튜토리얼 완료 처리 에러. 로그인은 해야 하기 때문에 로그인 시도한다.
        if (recievePacket.ERROR != ErrorCodes.E_OK)
        {
            AlarmManager.instance.AlarmServerMessage(recievePacket.CMD, recievePacket, null);
            networkContentHelper.ProcessLogin();
            return;
        }

            
        // Each clear code is parsed as a decimal integer and cast to TutorialNumbering. int.Parse
        // throws on a non-numeric code, and the loop stops there.
        foreach (string clearcode in recievePacket.clear_tutorials)
        {
            TutorialNumbering tutorialNumber = (TutorialNumbering)(int.Parse(clearcode));
            TutorialManager.instance.SetTutorialClear(tutorialNumber);
        }

        // Login starts only after every listed tutorial has been marked cleared.
        networkContentHelper.ProcessLogin();
    }
    #endregion
    //////////////////////////////////////////////////////////////////////////
}
