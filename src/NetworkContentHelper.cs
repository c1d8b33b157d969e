/*
 * Finishes login once every lobby-information packet has arrived, then attaches the loaded items
 * to their creatures and moves from the title screen into the lobby. ProcessLogin may run many
 * times: until PacketLockManager reports the full set, it only advances the title wait text. A
 * failed login or an empty creature inventory sends the player back to a freshly initialised title
 * screen through PostLoginFailProcess. ProcessPutonAllEquipment attaches costumes, soul gear,
 * equipment and runes before the lobby is entered, and is public, so it can also be called on its
 * own.
 */
using UnityEngine;
using GameResource;
using GameMessage;
using GameMessage.Packet;

public class NetworkContentHelper
{
    /// <summary>
    /// Progress step count passed to the title wait text. The shown code never resets it, so it
    /// keeps growing across every call on this instance.
    /// </summary>
    private int loginPacketCount = 0;

    public NetworkContentHelper()
    {
    }

    public void ProcessLogin()
    {
        // Calls made in any scene other than the title return here without touching the counter.
        if (GameApp.instance.gameSceneType != GameSceneType.Title)
            return;

        TitleGUI_CN titleGUI = GUIManager.instance.GetWindow(WindowType.Title) as TitleGUI_CN;
        // The count is incremented before it is passed, so the first call passes 1.
        titleGUI.ChangeWaitText(++loginPacketCount);

        // Until every lobby packet is in, only the progress text moves.
        if (!PacketLockManager.instance.IsHaveAllLobbyInformation())
            return;

        // Sets the timeout read by NetworkRequester's timeout coroutines back to its initial 120
        // seconds, and lifts the global packet lock before either outcome below.
        NetworkDefine.PacketTimeOutSecond = 120.0f;
        PacketLockManager.instance.isAllPacketLock = false;


        // The unlock above happens first, so a failed login still leaves packets unlocked when the
        // title screen is reopened.
        if (PacketLockManager.instance.isErrorLoginPacket)
        {
            PostLoginFailProcess();
            return;
        }

        // The alarm's callback resets to the title only when the player answers OK.
        if (InventoryCreatureManager.instance.count <= 0)
        {

            AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_NOT_FOUND_CREATURE_CODE, OnMessageResultNotHaveCreature);
            return;
        }

        // Marks the lobby-entry phase, which is cleared again once the lobby requests below have
        // been sent.
        PacketLockManager.instance.isWaitforLobbyEnter = true;
        GameConfig.instance.LoadUserConfig();

        // 어택팀 Validate 체크해준다
        for (int team = 0; team < 5; team++)
        {
            for (int slot = 0; slot < 5; slot++)
            {

                // Walks all 5 teams by 5 slots. Slots that are already invalid are skipped, and a
                // slot whose instance ID is no longer in the creature inventory is cleared to -1L.
                // For example, if team 2 slot 4 points at a creature that is gone, it becomes -1L
                // before UpdateAttackTeam fires below.
                long instanceID = AttackTeamManager.instance.GetMember(team, slot);

                if (Global.IsInvalidValue(instanceID) == true)
                    continue;


                if (InventoryCreatureManager.instance.GetItem(instanceID) == null)
                {
                    AttackTeamManager.instance.SetMember(team, slot, -1L);
                }
            }
        }
        NetworkManager.instance.ChattingConnect();
        ChattingManager.instance.Init();

        TutorialManager.instance.ReSendTutorial();

        InventoryCostumeManager.instance.UpdateGUIList();

        // Runs after the costume GUI list update and before the lord-info, creature-kind and
        // attack-team updates and EnterLobby.
        ProcessPutonAllEquipment();

        EventGenerator.instance.UpdateLordInfo(LordFlag.All, LordFlagParameter.None);

        CreatureKindManager.instance.Create();
        DungeonInfinityManager.instance.LoadInfinityDungeonSchedule();

        EventGenerator.instance.UpdateAttackTeam();

        titleGUI.ChangeWaitText(++loginPacketCount);

        GameApp.instance.EnterLobby();



        // Mail and guild requests go out only after EnterLobby has been called.
        NetworkManager.instance.SendGetMailInfoOnLogin();


        // Sends one guild request per membership type: non-members fetch invitations, masters
        // fetch the join-request list with argument 1, and members refresh guild news. Any other
        // type sends nothing.
        if (GuildSystemManager.instance.guildUserType == GuildUserType.NoMember)
        {
            NetworkManager.instance.SendInviteGuildList();
        }
        else if (GuildSystemManager.instance.guildUserType == GuildUserType.Master)
        {
            NetworkManager.instance.SendGetRequestJoinGuildList(1);	// the simple list: only the new mark
        }
        else if (GuildSystemManager.instance.guildUserType == GuildUserType.Member)
        {
            GuildSystemManager.instance.UpdateGuildNewInfo();
        }

        GameStatistics.instance.ReadyToLobby();
        GameScheduler.instance.StartSchduling();

        PVPManager.instance.InitDimensionBreakMatchingCP();
        DimensionBreakManager.instance.InitMyDimensionBreakInfo();
        AchievementManager.instance.CheckAchievePermanentAccount();

        PacketLockManager.instance.isWaitforLobbyEnter = false;

        EquipmentDictionaryManager.instance.LoadEquipmentDictionary();
        titleGUI.ChangeWaitText(++loginPacketCount);


        GUIManager.instance.dungeonGUIManager.DicideFiveStarDirectionWithoutClearRegion();
    }


    /// <summary>
    /// Shared failure path for both error packets and the no-creature message: it reinitialises the
    /// game and reopens the title window.
    /// </summary>
    private void PostLoginFailProcess()
    {
        GameApp.instance.InitializeGame();
        GUIManager.instance.OpenWindow(WindowType.Title);
    }

    /// <summary>
    /// Any result other than OK leaves the current screen as it is.
    /// </summary>
    private void OnMessageResultNotHaveCreature(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
        {
            return;
        }

        PostLoginFailProcess();
    }
    public void ProcessPutonAllEquipment()
    {
        // Dynamic potential updates stay off while items are attached in bulk. They are switched
        // back on at the end, and each creature then recomputes once.
        InventoryCreatureManager.instance.updateDynamicPotentialData = false;

        LordData lordData = LordUserManager.instance.lordData;
        // 코스튬
        for (int i = 0; i < InventoryCostumeManager.instance.count; i++)
        {
            InventoryCostumeData costumeData = InventoryCostumeManager.instance.items[i];

            // Each costume is recorded as owned by the creature with the same creature ID, whether
            // or not anything wears it.
            InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(costumeData.data.creatureId);

            if (creatureData != null)
                creatureData.AddRetentionCostumes(costumeData);

            // if lord
            if (GameRule.instance.IsLordTableID(costumeData.data.creatureId) == true)
            {
                // Lord costumes are always retained on the lord, and are set as worn only when the
                // costume carries a valid instance ID.
                lordData.AddRetentionCostumes(costumeData.data);

                if (costumeData.creatureInstanceID.IsValidValue())
                    lordData.SetCostume(costumeData.data);
            }
            else
            {
                // Other costumes are worn only when the instance ID is valid and names a creature
                // still in the inventory.
                if (Global.IsInvalidValue(costumeData.creatureInstanceID) == true)
                    continue;

                creatureData = InventoryCreatureManager.instance.GetItem(costumeData.creatureInstanceID);
                if (creatureData == null)
                    continue;

                creatureData.SetCostome(costumeData, false);
            }


        }

        for (int i = 0; i < InventorySoulGearManager.instance.count; i++)
        {
            InventorySoulGearData soulGear = InventorySoulGearManager.instance.items[i];

            if (soulGear == null)
                continue;

            if (soulGear.data == null)
                continue;


            // Both retention and wearing go to the creature matched by creature ID, not by
            // instance ID.
            InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(soulGear.data.creatureId);

            if (creatureData == null)
                continue;

            creatureData.AddRetentionSoulGear(soulGear);

            if (soulGear.creatureInstanceID.IsValidValue())
                creatureData.SetSoulGear(soulGear, false);

        }
        // 장비
        foreach (InventoryEquipmentData equipment in InventoryEquipmentManager.instance.usedItems)
        {
            // -1L marks an item that is not attached to any creature.
            if (equipment.creatureInstanceID == -1L)
                continue;

            InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(equipment.creatureInstanceID);
            if (creatureData == null)
                continue;

            creatureData.SetEquipment(equipment.instanceId, false);
            // The model is refreshed after every piece, so a creature with three pieces updates
            // three times.
            creatureData.UpdateModel();
        }

        //룬
        foreach (InventoryRuneData rune in InventoryRuneManager.instance.usedItems)
        {
            if (rune.creatureInstanceID == -1L)
                continue;

            InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(rune.creatureInstanceID);
            if (creatureData == null)
                continue;

            // Runes follow the same rules as equipment: they are skipped at -1L or when the owner
            // is missing.
            creatureData.SetRune(rune.instanceId, false);
            creatureData.UpdateModel();


        }

        InventoryCreatureManager.instance.updateDynamicPotentialData = true;

        // A single recompute pass over all creatures, now that updates are enabled again.
        foreach (InventoryCreatureData creatureData in InventoryCreatureManager.instance.items)
            creatureData.UpdateDynamicData();
    }
}
