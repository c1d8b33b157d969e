/*
 * Decides whether the player may enter regions, dungeons and their sub missions, and finds which
 * dungeon to point the player to for a monster, mission type or sub scenario. Entry checks run in
 * layers: CanRegionEnter handles menu locks and route order, and CanPlayDungeon handles stamina,
 * clear-count limits and mission order. When a check fails with isShowAlarm set, it opens a
 * message box whose callback finishes the action, such as a recharge purchase, a paid guild raid
 * entry or a jump to the dungeon list. Mission variants of a dungeon are separate ids made by
 * GetDungeonIDAsMissionNo, which most mission lookups here go through.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameRule : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Callback for the missing-target-creature box from CanRegionEnter; expandParams holds the
	/// region id and then the dungeon id, in the order they were added there.
	/// </summary>
	private static void OnEnterRegionWithTargetCreature(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}
		int regionID = (int)result.expandParams[0];
		int dungeonID = (int)result.expandParams[1];
		// The region is checked again without an alarm, and nothing opens if it is still locked.
		if (!GameRule.CanRegionEnter(regionID, false))
		{
			return;
		}
		// Opens the dungeon's detail view if the player has reached that dungeon, and the region's
		// dungeon list otherwise.
		if (!PossibleEnterDungeon(dungeonID))
		{
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(regionID);
		}
		else
		{
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(dungeonID);
		}
	}

	/// <summary>
	/// Finds a dungeon for obtaining the given creature, or returns -1 if none is found. A creature
	/// whose utilization is 0 is mapped by job type to a fixed region, and the first route of that
	/// region is used. Otherwise the scan returns the highest cleared dungeon that has a monster of
	/// this creature. If the first matching dungeon is not cleared yet, the scan returns the main
	/// mission (number 0) variant of that dungeon and stops.
	/// </summary>
	public static int GetDungeonIDAsGetMonster(int monsterCreatureID)
	{
		int MaxDungeonID = -1;
		CreatureData creatureData = CreatureDataManager.GetData(monsterCreatureID);
		if (creatureData.utilization == 0)
		{
			GameRule.CreatureNumberingInfo creatureNumbering = GameRule.GetCreatureNumbering(monsterCreatureID);
			JobType group = creatureNumbering.jobType;
			int regionID = -1;
			// A job type other than the three listed leaves regionID at -1, and the route lookup
			// then decides the result.
			switch (group)
			{
			case JobType.Rock:
				regionID = GameDefs.RegionRock;
				break;
			case JobType.Scissors:
				regionID = GameDefs.RegionScissor;
				break;
			case JobType.Paper:
				regionID = GameDefs.RegionPaper;
				break;
			}
			List<RouteData> routesInRegion = RouteDataManager.GetRoutesInRegion(regionID, true, true);
			if (routesInRegion != null && routesInRegion.Count > 0)
			{
				MaxDungeonID = routesInRegion[0].dgId;
			}
		}
		else
		{
			for (int i = 0; i < MonsterDataManager.instance.data.Length; i++)
			{
				MonsterData monsterData = MonsterDataManager.instance.data[i];
				if (monsterData.creatureid == monsterCreatureID)
				{
					GameRule.MonsterNumberingInfo monsterNumbering = GameRule.GetMonsterNumbering(monsterData.monsterId);
					if (DungeonManager.instance.isClearDungeon(monsterNumbering.dungeonID, false))
					{
						if (MaxDungeonID < monsterNumbering.dungeonID)
						{
							MaxDungeonID = monsterNumbering.dungeonID;
						}
					}
					else
					{
						// The scan stops here, so uncleared dungeons that come later are never
						// looked at. A dungeon is substituted only if nothing cleared was found
						// earlier in the data order.
						if (Global.IsInvalidValue(MaxDungeonID))
						{
							int dungeonIDAsMissionNo = GameRule.GetDungeonIDAsMissionNo(monsterNumbering.dungeonID, 0);
							MaxDungeonID = dungeonIDAsMissionNo;
						}
						break;
					}
				}
			}
		}
		return MaxDungeonID;
	}

	/// <summary>
	/// Returns the base dungeon id of the last route, in route-data order, whose mission variant of
	/// the given type is cleared or can be entered. Because the order is route order, this is not
	/// the largest id. Returns -1 if no route qualifies. Only regions 257 to 288 are considered,
	/// scenario dungeons are skipped, and with isBoss only boss types count.
	/// </summary>
	public static int GetDungeonPossibleEnter(DungeonMissionType type, bool isBoss = false)
	{
		int MaxDungeonID = -1;
		for (int i = 0; i < RouteDataManager.instance.data.Length; i++)
		{
			RouteData routeData = RouteDataManager.instance.data[i];
			DungeonData data = DungeonDataManager.GetData(routeData.dgId);
			if (data == null)
			{
				continue;
			}
			int regionId = data.regionId;
			if (regionId < 257 || regionId > 288)
			{
				continue;
			}
			if (GameRule.instance.IsScenarioDungeonType((DungeonType)data.dgType))
			{
				continue;
			}
			if (isBoss && !GameRule.instance.IsBossDungeonType((DungeonType)data.dgType))
			{
				continue;
			}
			// Moves to the variant of this dungeon for the requested mission type. For example,
			// type 0 gives the variant whose last hex digit is 0.
			int dungeonIDAsMissionNo = GameRule.GetDungeonIDAsMissionNo(data.dgId, (byte)type);
			if (DungeonManager.instance.isClearDungeon(dungeonIDAsMissionNo, true))
			{
				MaxDungeonID = data.dgId;
			}
			else if ((byte)type != 0 && GameRule.CanMissionDungeonEnter(dungeonIDAsMissionNo, false))
			{
				MaxDungeonID = data.dgId;
			}
		}
		return MaxDungeonID;
	}

	/// <summary>
	/// Lists one creature id for each creature numbering whose rebirth uses the material in any of
	/// its three slots. Duplicates that share a numbering are merged, first appearance wins, and
	/// each numbering is converted with GetCreatureID(info, 1).
	/// </summary>
	public static List<int> GetCreaturesNeedMaterialThis(int materialID)
	{
		List<GameRule.CreatureNumberingInfo> numberings = new List<GameRule.CreatureNumberingInfo>();
		CreatureRebirth[] data = CreatureRebirthManager.instance.data;
		for (int i = 0; i < data.Length; i++)
		{
			CreatureRebirth creatureRebirth = data[i];
			int slotMaterialID = -1;
			for (int j = 0; j < 3; j++)
			{
				slotMaterialID = CreatureRebirthManager.GetMaterialIDAtIndex(creatureRebirth, j);
				// Slots are filled from the front, so the first invalid slot ends that creature's
				// material list.
				if (Global.IsInvalidValue(slotMaterialID))
				{
					break;
				}
				if (slotMaterialID == materialID)
				{
					GameRule.CreatureNumberingInfo creatureNumbering = GameRule.GetCreatureNumbering(creatureRebirth.creatureId);
					bool isListed = false;
					using (List<GameRule.CreatureNumberingInfo>.Enumerator enumerator = numberings.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							GameRule.CreatureNumberingInfo current = enumerator.Current;
							// Duplicates are found by numbering and not by creature id, so several
							// rebirth rows that share a numbering give one entry.
							if (current.numbering == creatureNumbering.numbering)
							{
								isListed = true;
								break;
							}
						}
					}
					if (!isListed)
					{
						numberings.Add(creatureNumbering);
					}
				}
			}
		}
		List<int> creatureIDs = new List<int>();
		for (int j = 0; j < numberings.Count; j++)
		{
			GameRule.CreatureNumberingInfo creatureInfoInGetList = numberings[j];
			int creatureID = GameRule.GetCreatureID(creatureInfoInGetList, 1);
			creatureIDs.Add(creatureID);
		}
		return creatureIDs;
	}

	/// <summary>
	/// Scenario types are skipped by GetDungeonPossibleEnter and always pass the final checks in
	/// CanPlayDungeon.
	/// </summary>
	public bool IsScenarioDungeonType(DungeonType dungeonType)
	{
		return dungeonType == DungeonType.RecruitScenario || dungeonType == DungeonType.Scenario || dungeonType == DungeonType.HideScenario || dungeonType == DungeonType.InfinityScenario;
	}

	public bool IsBossDungeonType(DungeonType dungeonType)
	{
		return dungeonType == DungeonType.Boss || dungeonType == DungeonType.InfinityBoss || dungeonType == DungeonType.InfinityMiddleBoss || dungeonType == DungeonType.InfinityNormalBoss || dungeonType == DungeonType.InfinityHardBoss || dungeonType == DungeonType.InfinityHellBoss;
	}

	/// <summary>
	/// Picks the sub scenario index to show first. The first scene with a reward to collect wins.
	/// Next comes the first scene entered but not cleared, then the saved read index if it is
	/// valid, and otherwise 0.
	/// </summary>
	public static int GetSubScenarioConvenientIndex()
	{
		for (int i = 0; i < SubSceneDataManager.instance.data.Length; i++)
		{
			SubSceneData subSceneData = SubSceneDataManager.instance.data[i];
			if (SubScenarioClearManager.instance.IsGetSubScenarioReward(subSceneData))
			{
				return i;
			}
		}
		for (int i = 0; i < SubSceneDataManager.instance.data.Length; i++)
		{
			SubSceneData subSceneData = SubSceneDataManager.instance.data[i];
			if (SubScenarioClearManager.instance.IsEnterSubScnenario(subSceneData) && !SubScenarioClearManager.instance.IsSubScenarioClear(subSceneData.subsceneId))
			{
				return i;
			}
		}
		if (Global.IsValidValue(GameConfig.instance.subScenarioReadInde))
		{
			return GameConfig.instance.subScenarioReadInde;
		}
		return 0;
	}

	/// <summary>
	/// Display name for a creature id: 0 gives "???", and -1 or an id with no data gives an empty
	/// string.
	/// </summary>
	public static string GetNameLineData(int creatureID)
	{
		string result = string.Empty;
		if (creatureID == 0)
		{
			result = "???";
		}
		else if (creatureID == -1)
		{
			result = string.Empty;
		}
		else
		{
			CreatureData data = CreatureDataManager.GetData(creatureID);
			if (data != null)
			{
				result = data.name;
			}
		}
		return result;
	}

	/// <summary>
	/// Builds the illustration name from a sprite name split on '_'; the name needs at least three
	/// parts, and four for costumes. For example, "A_Foo_Cos_03" gives "Illust_Foo_Cos_03", and
	/// "A_Foo_B" with index 1 gives "Illust_Foo_01".
	/// </summary>
	public static string GetCreatureIllustSpriteName(string spriteName, int index = 1)
	{
		if (Global.IsInvalidValue(spriteName))
		{
			return string.Empty;
		}
		string[] parts = spriteName.Split(new char[]
		{
			'_'
		});
		string illustName;
		if (parts[2].CompareTo("Cos") == 0)
		{
			illustName = string.Format("Illust_{0}_Cos_{1:D2}", parts[1], parts[3]);
		}
		else
		{
			illustName = string.Format("Illust_{0}_{1:D2}", parts[1], index);
		}
		return GameRule.GetCreatureIllust(illustName);
	}

	/// <summary>
	/// Replaces the text after the last '_' with "_0" plus the index. For example, "A_Foo_01" with
	/// index 2 gives "A_Foo_02".
	/// </summary>
	public static string ChangeCreatureSpriteName(string spriteName, int index)
	{
		string[] parts = spriteName.Split(new char[]
		{
			'_'
		});
		string result = string.Join("_", parts, 0, parts.Length - 1);
		result += string.Format("{0}{1}", "_0", index);
		return result;
	}

	/// <summary>
	/// Joins title and name with a space, and returns only the name when the title is not valid.
	/// </summary>
	public static string GetCreatureFullName(string title, string name)
	{
		if (Global.IsValidValue(title))
		{
			return string.Format("{0} {1}", title, name);
		}
		return name;
	}

	/// <summary>
	/// Makes a mission variant id by replacing the last hex digit of dungeonID with the first
	/// decimal character of missionNo, and returns -1 for an invalid id. For example, 0x1230 with
	/// mission 2 becomes "1232", which is read back as 0x1232. Only missionNo values 0 to 9 give
	/// distinct variants.
	/// </summary>
	public static int GetDungeonIDAsMissionNo(int dungeonID, int missionNo)
	{
		if (Global.IsInvalidValue(dungeonID))
		{
			return -1;
		}
		string dungeonHex = dungeonID.ToString("X");
		string missionHex = string.Format("{0}{1}", dungeonHex.Substring(0, dungeonHex.Length - 1), missionNo.ToString()[0]);
		return DataFunc.ConvertHexU32(missionHex);
	}

	/// <summary>
	/// The mission type comes from the dungeon row's miNo, so it is only known for ids that have a
	/// row; others give None.
	/// </summary>
	public static DungeonMissionType GetDungeonMissionType(int dungeonID)
	{
		DungeonData data = DungeonDataManager.GetData(dungeonID);
		if (data == null)
		{
			return DungeonMissionType.None;
		}
		return (DungeonMissionType)data.miNo;
	}

	/// <summary>
	/// The next-dungeon button shows only when the next dungeon exists and lies in the current
	/// region. Region 256 has one dungeon id for which it stays hidden.
	/// </summary>
	public static bool CanNextDungeonButton(int dungeonID)
	{
		int nextDungeon = DungeonManager.instance.GetNextDungeon();
		if (Global.IsInvalidValue(nextDungeon))
		{
			return false;
		}
		DungeonData data = DungeonDataManager.GetData(nextDungeon);
		if (data == null)
		{
			return false;
		}
		if (data.regionId != DungeonManager.instance.curRegionId)
		{
			return false;
		}
		DungeonData currentData = DungeonDataManager.GetData(dungeonID);
		if (currentData.regionId == 256)
		{
			if (dungeonID == 1048640)
			{
				return false;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Stamina is checked first. Nightmare regions use nightmare stamina, world boss regions skip
	/// the energy check, and all others need energy. Ticket, scenario and infinity dungeons then
	/// pass at once, and region 1024 goes through the guild raid rules.
	/// </summary>
	public static bool CanPlayDungeon(int dungeonID, bool isShowAlarm = false)
	{
		DungeonData data = DungeonDataManager.GetData(dungeonID);
		LordUser lordUser = LordUserManager.instance.lordUser;
		int dungeonCost = GameRule.GetDungeonCost(data);
		if (GameRule.instance.IsNightmareDungeon(data.regionId))
		{
			if (!GameRule.hasEnoughNightmareStamina(lordUser, dungeonCost))
			{
				return false;
			}
		}
		else if (!GameRule.IsWorldBossDungeon(data.regionId) && !GameRule.hasEnoughEnergyStamina(lordUser, dungeonCost))
		{
			return false;
		}
		if (GameRule.instance.IsTicketDungeon(data.regionId))
		{
			return true;
		}
		if (GameRule.instance.IsScenarioDungeonType((DungeonType)data.dgType))
		{
			return true;
		}
		if (GameRule.instance.IsInfinityDungeon(data.regionId))
		{
			return true;
		}
		if (data.regionId == 1024)
		{
			return GameRule.CanPlayGuildRaid(data, isShowAlarm);
		}
		// The three checks short-circuit, so only the first failing one can show its alarm or
		// purchase box.
		return GameRule.instance.IsEnableEnterDungeonWithRegionClearCount(data.regionId, isShowAlarm) && GameRule.instance.IsEnableEnterDungeonWithDungeonClearCount(data.dgId, isShowAlarm) && GameRule.CanMissionDungeonEnter(dungeonID, isShowAlarm);
	}

	/// <summary>
	/// Returns true when stamina covers the cost. When it does not, the result is still true unless
	/// current stamina is above the maximum or the cost is above the maximum. For example, current
	/// 5, max 50 and cost 10 passes, while max 8 with cost 10 fails.
	/// </summary>
	private static bool hasEnoughNightmareStamina(LordUser lordUser, int costStamina)
	{
		if (lordUser.nightmareStamina < costStamina)
		{
			if (lordUser.maxNightmareStamina < lordUser.nightmareStamina)
			{
				return false;
			}
			if (lordUser.maxNightmareStamina < costStamina)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Same rule as hasEnoughNightmareStamina, applied to regular stamina and maxStamina.
	/// </summary>
	private static bool hasEnoughEnergyStamina(LordUser lordUser, int costStamina)
	{
		if (lordUser.stamina < costStamina)
		{
			if (lordUser.maxStamina < lordUser.stamina)
			{
				return false;
			}
			if (lordUser.maxStamina < costStamina)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Type-2 raid dungeons and raids still under their clear limit can be entered. Past the limit
	/// the result is always false, even when an extra join is offered, and entry happens later
	/// through OnConfirmGuildRaidEnterByOtherCost.
	/// </summary>
	private static bool CanPlayGuildRaid(DungeonData dungeonData, bool isShowAlarm)
	{
		if (dungeonData.dgType == 2)
		{
			return true;
		}
		RegionClear regionClear = DungeonManager.instance.GetRegionClear(dungeonData.regionId);
		if (regionClear == null || regionClear.clearCount < regionClear.maxClearCount)
		{
			return true;
		}
		// The icon message box window is created and fetched before any limit check, whether or
		// not isShowAlarm is set.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIIcon);
		MessageBoxGUIIcon messageBoxGUIIcon = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;
		int usedCount = 0;
		LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.GuildRaidExtraJoin, -1L);
		if (limitCountInfo == null)
		{
			usedCount = 0;
		}
		else
		{
			if (limitCountInfo.IsLimit())
			{
				if (isShowAlarm)
				{
					AlarmManager.instance.AlarmClientMessage(ClientMessage.GuildRaidDontUseExtrajoin, null, false);
				}
				return false;
			}
			usedCount = limitCountInfo.usedCount;
		}
		// The price is for the next extra join, usedCount + 1. A null cost means no price tier
		// exists for it, and the extra join is refused.
		Raidcost cost = RaidcostManager.GetCost(usedCount + 1);
		if (cost == null)
		{
			if (isShowAlarm)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.GuildRaidDontUseExtrajoin, null, false);
			}
			return false;
		}
		string costText = string.Empty;
		int costAmount = 0;
		RewardType rewardType = RewardType.None;
		string message = string.Empty;
		int maxCount = RaidcostManager.MaxCount();
		InventoryItemData item = InventoryItemManager.instance.GetItem(ItemFunctionType.GuildRaidKey);
		// Guild raid keys are used when the player holds enough of them; otherwise the price
		// switches to cash (RedRuby).
		if (item == null || item.count < cost.keyCost)
		{
			costText = string.Format(StringTableManager.GetString(UIText.StatInteger), cost.cashCost);
			costAmount = cost.cashCost;
			rewardType = RewardType.RedRuby;
			message = string.Format(StringTableManager.GetString(UIText.GuildRaidKeyCnaYouUseCash), costText, usedCount, maxCount);
		}
		else
		{
			string heldKeysText = string.Format(StringTableManager.GetString(UIText.StatInteger), item.count);
			string leftKeysText = string.Format(StringTableManager.GetString(UIText.StatInteger), item.count - cost.keyCost);
			// Shows the key count before and after paying, for example "5 → 3" for 5 held keys and
			// a key cost of 2.
			costText = string.Format("{0} → {1}", heldKeysText, leftKeysText);
			costAmount = cost.keyCost;
			rewardType = RewardType.GuildRaidKey;
			message = string.Format(StringTableManager.GetString(UIText.GuildRaidKeyCnaYouUseKey), usedCount, maxCount);
		}
		if (isShowAlarm)
		{
			MessageBoxIconData messageBoxIconData = new MessageBoxIconData();
			string title = StringTableManager.GetString(UIText.ShopPurchasePopupTitle);
			// The callback reads the amount at index 0 and the reward type at index 1, so this
			// order must be kept.
			messageBoxIconData.AddExpandParam(costAmount);
			messageBoxIconData.AddExpandParam(rewardType);
			messageBoxIconData.SetMessageBoxData(title, message, costText, string.Empty, SpriteManager.GetShopMoneyIconName(rewardType), new MessageBoxData.DelegateResultHanlder(GameRule.OnConfirmGuildRaidEnterByOtherCost));
			messageBoxGUIIcon.Show(messageBoxIconData);
		}
		return false;
	}

	private static void OnConfirmGuildRaidEnterByOtherCost(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}
		int amount = (int)result.expandParams[0];
		// The boxed RewardType is unboxed as byte, so the value must be added as a RewardType, as
		// it is above.
		RewardType rewardType = (RewardType)((byte)result.expandParams[1]);
		ServerResourceType payType = ServerResourceType.None;
		if (rewardType == RewardType.GuildRaidKey)
		{
			payType = ServerResourceType.Item;
		}
		else if (rewardType == RewardType.RedRuby)
		{
			payType = ServerResourceType.Cash;
		}
		// A cash payment goes through the shop cost check, which may guide the player to the shop
		// instead. A key payment starts the raid directly.
		if (rewardType == RewardType.RedRuby)
		{
			if (ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, amount, ShopPopupMessage.None))
			{
				DungeonManager.instance.StartGuildRaid(payType);
			}
		}
		else
		{
			DungeonManager.instance.StartGuildRaid(payType);
		}
	}

	/// <summary>
	/// The new-dungeon mark is only given in daily and lost-island regions.
	/// </summary>
	public static bool isNewDungeon(RegionType regionType, int dungeonID)
	{
		return (regionType == RegionType.DailyDungeon || regionType == RegionType.LostIsland) && DungeonManager.instance.IsNewOpenDungeon(dungeonID);
	}

	/// <summary>
	/// The new-region mark also covers both defense region types.
	/// </summary>
	public static bool isNewRegion(RegionType regionType, int regionID)
	{
		return (regionType == RegionType.DailyDungeon || regionType == RegionType.LostIsland || regionType == RegionType.Defense || regionType == RegionType.DefenseNormal) && DungeonManager.instance.IsNewOpenRegion(regionID);
	}

	/// <summary>
	/// Maps the ratio of mission power to team power to a 1 to 15 gauge in steps of 0.05 above
	/// 0.65, and 0.95 to 1.05 forms one wider step (8). Gauges 1 to 4 are Easy, 5 to 10 Normal and
	/// 11 to 15 Hard. For example, 900 over 1000 is 0.9, which gives gauge 6, Normal.
	/// </summary>
	public void GetMissionCombat(int teamCombat, int missionCombat, out int gaugeCount, out MissionLevel missionLevel)
	{
		float ratio = (float)missionCombat / (float)teamCombat;
		if (ratio <= 0.65f)
		{
			gaugeCount = 1;
			missionLevel = MissionLevel.Easy;
		}
		else if (ratio > 0.65f & ratio <= 0.7f)
		{
			gaugeCount = 2;
			missionLevel = MissionLevel.Easy;
		}
		else if (ratio > 0.7f && ratio <= 0.75f)
		{
			gaugeCount = 3;
			missionLevel = MissionLevel.Easy;
		}
		else if (ratio > 0.75f && ratio <= 0.8f)
		{
			gaugeCount = 4;
			missionLevel = MissionLevel.Easy;
		}
		else if (ratio > 0.8f && ratio <= 0.85f)
		{
			gaugeCount = 5;
			missionLevel = MissionLevel.Normal;
		}
		else if (ratio > 0.85f && ratio <= 0.9f)
		{
			gaugeCount = 6;
			missionLevel = MissionLevel.Normal;
		}
		else if (ratio > 0.9f && ratio <= 0.95f)
		{
			gaugeCount = 7;
			missionLevel = MissionLevel.Normal;
		}
		else if (ratio > 0.95f && ratio <= 1.05f)
		{
			gaugeCount = 8;
			missionLevel = MissionLevel.Normal;
		}
		else if (ratio > 1.05f && ratio <= 1.1f)
		{
			gaugeCount = 9;
			missionLevel = MissionLevel.Normal;
		}
		else if (ratio > 1.1f && ratio <= 1.15f)
		{
			gaugeCount = 10;
			missionLevel = MissionLevel.Normal;
		}
		else if (ratio > 1.15f && ratio <= 1.2f)
		{
			gaugeCount = 11;
			missionLevel = MissionLevel.Hard;
		}
		else if (ratio > 1.2f && ratio <= 1.25f)
		{
			gaugeCount = 12;
			missionLevel = MissionLevel.Hard;
		}
		else if (ratio > 1.25f && ratio <= 1.3f)
		{
			gaugeCount = 13;
			missionLevel = MissionLevel.Hard;
		}
		else if (ratio > 1.3f && ratio <= 1.35f)
		{
			gaugeCount = 14;
			missionLevel = MissionLevel.Hard;
		}
		else if (ratio > 1.35f)
		{
			gaugeCount = 15;
			missionLevel = MissionLevel.Hard;
		}
		else
		{
			gaugeCount = 15;
			missionLevel = MissionLevel.Hard;
		}
	}

	/// <summary>
	/// Returns true while the region has unlimited clears or clears left. When none are left, false
	/// is returned, and with isShowAlarm a reason or a recharge offer is shown. The region id is
	/// kept in DungeonManager.regionRefill for the purchase callback.
	/// </summary>
	public bool IsEnableEnterDungeonWithRegionClearCount(int regionID, bool isShowAlarm = false)
	{
		RegionClear regionClear = DungeonManager.instance.GetRegionClear(regionID);
		if (!regionClear.IsLimitedClearCountRegion())
		{
			return true;
		}
		if (regionClear.maxClearCount - regionClear.clearCount > 0)
		{
			return true;
		}
		if (isShowAlarm)
		{
			if (regionClear.regionData.regionType == (int)RegionType.Defense || regionClear.regionData.regionType == (int)RegionType.DefenseNormal)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.CannnotPlayDefenseAnymore, null, false);
				return false;
			}
			if (regionClear.regionData.regionType == (int)RegionType.TOGEventDungeon)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.CannotPlayTOGTestroomAnymore, null, false);
				return false;
			}
			// Region 1810 can be recharged once, and other regions up to 5 times. The recharge
			// count also indexes the price table below, so it stays within 0 to 4 here.
			if (regionID == 1810 && regionClear.rechargeClearCount >= 1)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonCannotRechargeAnymore, null, false);
				return false;
			}
			if (regionClear.rechargeClearCount >= 5)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonCannotRechargeAnymore, null, false);
				return false;
			}
			int shopID = GameDefs.RegionLeftCountRechargeCost[regionClear.rechargeClearCount];
			if (regionID == 1810)
			{
				shopID = 2621446;
			}
			ShopData data = ShopDataManager.GetData(shopID);
			// Stored because the message box callback receives only the result and has to find out
			// which region to recharge.
			DungeonManager.instance.regionRefill = regionID;
			string message = string.Format(StringTableManager.GetString(ClientMessage.DungeonNeedRechargeLeftEnterCount), data.gamecashPrice);
			ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, new MessageBoxData.DelegateResultHanlder(this.OnMessageBoxResultRechargeRegionClearCount), message, data.gamecashPrice.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), 0, string.Empty, MessageBoxShowType.OK, null, null, null, null);
		}
		return false;
	}

	/// <summary>
	/// Purchase callback for a region recharge. The shop id is worked out again from the current
	/// recharge count, with the same region-1810 exception as in the check.
	/// </summary>
	private void OnMessageBoxResultRechargeRegionClearCount(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}
		int regionRefill = DungeonManager.instance.regionRefill;
		RegionClear regionClear = DungeonManager.instance.GetRegionClear(regionRefill);
		int shopID = GameDefs.RegionLeftCountRechargeCost[regionClear.rechargeClearCount];
		if (regionRefill == 1810)
		{
			shopID = 2621446;
		}
		ShopData data = ShopDataManager.GetData(shopID);
		if (ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, data.gamecashPrice, ShopPopupMessage.None))
		{
			NetworkManager.instance.SendShopBuyRechageRegionClearCount(data.shopId.ToString("X"), regionClear.regionID);
		}
	}

	/// <summary>
	/// Dungeon version of the region clear-count check. A dungeon with no clear record is
	/// unlimited, and a dungeon can be recharged up to 5 times.
	/// </summary>
	public bool IsEnableEnterDungeonWithDungeonClearCount(int dungeonID, bool isShowAlarm = false)
	{
		DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(dungeonID);
		if (dungeonClear == null)
		{
			return true;
		}
		if (!dungeonClear.IsLimitedClearCountDungeon())
		{
			return true;
		}
		if (dungeonClear.maxClearCount - dungeonClear.clearCount > 0)
		{
			return true;
		}
		if (isShowAlarm)
		{
			RegionData data = RegionDataManager.GetData(dungeonClear.dungeonData.regionId);
			if (data != null)
			{
				if (data.regionType == (int)RegionType.Defense || data.regionType == (int)RegionType.DefenseNormal)
				{
					AlarmManager.instance.AlarmClientMessage(ClientMessage.CannnotPlayDefenseAnymore, null, false);
					return false;
				}
				if (data.regionType == (int)RegionType.TOGEventDungeon)
				{
					AlarmManager.instance.AlarmClientMessage(ClientMessage.CannotPlayTOGTestroomAnymore, null, false);
					return false;
				}
			}
			if (dungeonClear.rechargeClearCount >= 5)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonCannotRechargeAnymore, null, false);
				return false;
			}
			int shopID = GameDefs.DungeonLeftCountRechargeCost[dungeonClear.rechargeClearCount];
			ShopData shopData = ShopDataManager.GetData(shopID);
			string message = string.Format(StringTableManager.GetString(ClientMessage.DungeonNeedRechargeLeftEnterCount), shopData.gamecashPrice);
			ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, new MessageBoxData.DelegateResultHanlder(this.OnMessageBoxResultRechargeDungeonClearCount), message, shopData.gamecashPrice.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), 0, string.Empty, MessageBoxShowType.OK, null, null, null, null);
		}
		return false;
	}

	/// <summary>
	/// Purchase callback for a dungeon recharge. It recharges DungeonManager.curDungeonId, not an
	/// id carried from the check, so the check is meant for the current dungeon.
	/// </summary>
	private void OnMessageBoxResultRechargeDungeonClearCount(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}
		DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(DungeonManager.instance.curDungeonId);
		int shopID = GameDefs.DungeonLeftCountRechargeCost[dungeonClear.rechargeClearCount];
		ShopData data = ShopDataManager.GetData(shopID);
		if (ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, data.gamecashPrice, ShopPopupMessage.None))
		{
			NetworkManager.instance.SendShopBuyRechageDungeonClearCount(data.shopId.ToString("X"), dungeonClear.dungeonID);
		}
	}

	/// <summary>
	/// Main missions can always be entered. A sub mission needs the mission one step before it, in
	/// the same dungeon, to be cleared; for example, Sub01 needs its Sub00 variant cleared, and
	/// Sub00 needs its Main variant. Ids with no dungeon row give false.
	/// </summary>
	public static bool CanMissionDungeonEnter(int dungeonID, bool isShowAlarm = false)
	{
		DungeonMissionType dungeonMissionType = GameRule.GetDungeonMissionType(dungeonID);
		if (dungeonMissionType == DungeonMissionType.Main)
		{
			return true;
		}
		DungeonData data = DungeonDataManager.GetData(dungeonID);
		if (data == null)
		{
			return false;
		}
		// The value is cast through byte, so the step down happens in the enum's byte range.
		DungeonMissionType missionNo = (DungeonMissionType)((byte)((byte)dungeonMissionType - 1));
		int dungeonIDAsMissionNo = GameRule.GetDungeonIDAsMissionNo(dungeonID, (byte)missionNo);
		if (!DungeonManager.instance.isClearDungeon(dungeonIDAsMissionNo, false))
		{
			if (isShowAlarm)
			{
				string message = string.Empty;
				switch (missionNo)
				{
				case DungeonMissionType.Main:
					message = string.Format(StringTableManager.GetString(ClientMessage.NotClearMainMission), data.dgName);
					break;
				case DungeonMissionType.Sub00:
					message = string.Format(StringTableManager.GetString(ClientMessage.NotClearMission1), data.dgName);
					break;
				case DungeonMissionType.Sub01:
					message = string.Format(StringTableManager.GetString(ClientMessage.NotClearMission2), data.dgName);
					break;
				}
				AlarmManager.instance.AlarmClientMessage(message, null, false);
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Gives the same "not cleared" text as CanMissionDungeonEnter, naming the preceding mission.
	/// It gives an empty string for main missions and for types other than Sub00 to Sub02.
	/// </summary>
	public static string GetReasonNotEnterMission(int dungeonID)
	{
		DungeonMissionType dungeonMissionType = GameRule.GetDungeonMissionType(dungeonID);
		if (dungeonMissionType == DungeonMissionType.Main)
		{
			return string.Empty;
		}
		DungeonData data = DungeonDataManager.GetData(dungeonID);
		string result = string.Empty;
		if (dungeonMissionType == DungeonMissionType.Sub00)
		{
			result = string.Format(StringTableManager.GetString(ClientMessage.NotClearMainMission), data.dgName);
		}
		if (dungeonMissionType == DungeonMissionType.Sub01)
		{
			result = string.Format(StringTableManager.GetString(ClientMessage.NotClearMission1), data.dgName);
		}
		else if (dungeonMissionType == DungeonMissionType.Sub02)
		{
			result = string.Format(StringTableManager.GetString(ClientMessage.NotClearMission2), data.dgName);
		}
		return result;
	}

	/// <summary>
	/// Checks run in order: menu locks for region ranges and event regions, then whether the first
	/// dungeon has been reached, then whether the first route's preceding dungeon is cleared. Last,
	/// if the region holding that preceding dungeon names a target creature, the player must own
	/// it.
	/// </summary>
	public static bool CanRegionEnter(int regionID, bool isShowAlarm = false)
	{
		// Regions 2048 to 2303 share one menu lock.
		if (regionID >= 2048 && regionID < 2304 && !GameRule.CanOpenMenuByDungeonClear(MenuLockType.LostIsland))
		{
			if (isShowAlarm)
			{
				string messageText = StringTableManager.GetString(MenuLockType.LostIsland);
				AlarmManager.instance.AlarmClientMessage(messageText, null, false);
			}
			return false;
		}
		if (regionID == 1280 && !GameRule.CanOpenMenuByDungeonClear(MenuLockType.DimensionBreak))
		{
			if (isShowAlarm)
			{
				string messageText = StringTableManager.GetString(MenuLockType.DimensionBreak);
				AlarmManager.instance.AlarmClientMessage(messageText, null, false);
			}
			return false;
		}
		if (GameRule.IsPopupDungeonListRegiond(regionID))
		{
			if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.DailyDungeon))
			{
				if (isShowAlarm)
				{
					AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.DailyDungeon), null, false);
				}
				return false;
			}
			GameEventInfo gameEventInfo;
			// Daily and lost-island regions also need an active event for this region.
			if (!EventManager.instance.IsValidEventRegion(regionID, out gameEventInfo))
			{
				if (isShowAlarm)
				{
					string messageText = StringTableManager.GetString(MenuLockType.DailyDungeonEventTime);
					AlarmManager.instance.AlarmClientMessage(messageText, null, false);
				}
				return false;
			}
		}
		if (GameRule.instance.IsDefenseDungeon(regionID) || GameRule.instance.IsDefenseNormalDungeon(regionID))
		{
			if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.Defense))
			{
				if (isShowAlarm)
				{
					string messageText = StringTableManager.GetString(MenuLockType.Defense);
					AlarmManager.instance.AlarmClientMessage(messageText, null, false);
				}
				return false;
			}
		}
		if (regionID == 2304 && !GameRule.CanOpenMenuByDungeonClear(MenuLockType.PVP))
		{
			if (isShowAlarm)
			{
				string messageText = StringTableManager.GetString(MenuLockType.PVP);
				AlarmManager.instance.AlarmClientMessage(messageText, null, false);
			}
			return false;
		}
		if (regionID == 1536 && !GameRule.CanOpenMenuByDungeonClear(MenuLockType.InfinityDungeon))
		{
			if (isShowAlarm)
			{
				string messageText = StringTableManager.GetString(MenuLockType.InfinityDungeon);
				AlarmManager.instance.AlarmClientMessage(messageText, null, false);
			}
			return false;
		}
		if (!GameRule.PossibleEnterRegion(regionID, false))
		{
			return false;
		}
		List<RouteData> routesInRegion = RouteDataManager.GetRoutesInRegion(regionID, true, true);
		if (routesInRegion.Count > 0 && Global.IsValidValue(routesInRegion[0].predgId) && !DungeonManager.instance.isClearDungeon(routesInRegion[0].predgId, false))
		{
			return false;
		}
		if (routesInRegion != null && routesInRegion.Count > 0)
		{
			if (Global.IsValidValue(routesInRegion[0].predgId))
			{
				int regionIdFromDungeonId = GameRule.GetRegionIdFromDungeonId(routesInRegion[0].predgId);
				RegionData data = RegionDataManager.GetData(regionIdFromDungeonId);
				if (data != null && Global.IsValidValue(data.targetCreature))
				{
					// The stored number's decimal digits are read as hex. For example, 1234
					// becomes "1234", which is read as 0x1234.
					int targetCreature = DataFunc.ConvertHexU32(data.targetCreature.ToString());
					InventoryCreatureData itemAsSameCreature = InventoryCreatureManager.instance.GetItemAsSameCreature(targetCreature);
					bool hasTargetCreature = itemAsSameCreature != null;
					if (!hasTargetCreature)
					{
						if (isShowAlarm)
						{
							// Searches the preceding region's routes for a dungeon whose mission
							// gene is the target creature, so the box can send the player there.
							List<RouteData> preRegionRoutes = RouteDataManager.GetRoutesInRegion(regionIdFromDungeonId, true, true);
							int targetDungeonID = -1;
							for (int i = 0; i < preRegionRoutes.Count; i++)
							{
								int missionIdx;
								int geneID = GameRule.GetGeneIDInDungeonAllMission(preRegionRoutes[i].dgId, out missionIdx);
								if (!Global.IsInvalidValue(geneID))
								{
									CreatureData creatureData = CreatureDataManager.GetData(geneID);
									if (creatureData.creatureId == targetCreature)
									{
										targetDungeonID = preRegionRoutes[i].dgId;
										break;
									}
								}
							}
							// If no dungeon gives the creature, an error is logged and no box
							// opens.
							if (Global.IsInvalidValue(targetDungeonID))
							{
								Debug.LogError("Target Creature dungeonID is not correct. CreatureID : " + data.targetCreature.ToString());
								return false;
							}
							MessageBoxData messageBoxData = new MessageBoxData();
							messageBoxData.messageText = StringTableManager.GetString(ClientMessage.DungeonEnterNoTargetCreature);
							messageBoxData.OKButtonText = StringTableManager.GetString(UIText.SoulGearMoveHeroList);
							messageBoxData.cancelButtonText = StringTableManager.GetString(UIText.Close);
							messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
							messageBoxData.messageBoxIconType = MessageBoxIconType.Creature;
							messageBoxData.creatureInstanceID = targetCreature;
							messageBoxData.AddExpandParam(regionIdFromDungeonId);
							messageBoxData.AddExpandParam(targetDungeonID);
							// On OK the callback receives the preceding region and the found
							// dungeon, in that order, and opens that dungeon or the region's list.
							messageBoxData.OnResultHandler += new MessageBoxData.DelegateResultHanlder(GameRule.OnEnterRegionWithTargetCreature);
							MessageBoxManager.instance.RequestOpen(ref messageBoxData);
						}
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Whether the player has reached the dungeon: cleared it, or cleared the dungeon its route
	/// comes from (the first dungeon of a route has none to clear).
	/// </summary>
	public static bool PossibleEnterDungeon(int dungeonID)
	{
		if (DungeonManager.instance.isClearDungeon(dungeonID, true))
		{
			return true;
		}
		RouteData route = RouteDataManager.GetRouteAtDungeonId(dungeonID);
		if (route == null)
		{
			return false;
		}
		return Global.IsInvalidValue(route.predgId) || DungeonManager.instance.isClearDungeon(route.predgId, false);
	}

	/// <summary>Whether the player has reached the first dungeon of the region.</summary>
	public static bool PossibleEnterRegion(int regionID, bool isShowAlarm = false)
	{
		List<RouteData> routes = RouteDataManager.GetRoutesInRegion(regionID, true, true);
		// An empty route list counts as not reached and shows the alarm if asked.
		if (routes.Count > 0 && PossibleEnterDungeon(routes[0].dgId))
		{
			return true;
		}
		if (isShowAlarm)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.PreventRegionEnter, null, false);
		}
		return false;
	}

	/// <summary>
	/// Daily and lost-island regions, the region types that open a dungeon list popup; unknown ids
	/// give false.
	/// </summary>
	public static bool IsPopupDungeonListRegiond(int regionID)
	{
		RegionData data = RegionDataManager.GetData(regionID);
		if (data == null)
		{
			return false;
		}
		RegionType regionType = (RegionType)data.regionType;
		return regionType == RegionType.DailyDungeon || regionType == RegionType.LostIsland;
	}

	/// <summary>
	/// Only lost-island regions; unknown ids give false.
	/// </summary>
	public static bool IsChallangeIsland(int regionID)
	{
		RegionData data = RegionDataManager.GetData(regionID);
		if (data == null)
		{
			return false;
		}
		RegionType regionType = (RegionType)data.regionType;
		return regionType == RegionType.LostIsland;
	}

	/// <summary>
	/// The gene (creature id) a dungeon rewards in any of its missions, looked up from the main
	/// mission up through the sub missions (GetDungeonIDAsMissionNo); missionIdx gets the mission
	/// number. -1 for both when no mission rewards a gene.
	/// </summary>
	public static int GetGeneIDInDungeonAllMission(int dungeonID, out int missionIdx)
	{
		for (int missionNo = (int)DungeonMissionType.Main; missionNo <= (int)DungeonMissionType.Sub08; missionNo++)
		{
			// Mission variants with no dungeon row are skipped, so gaps in the mission range are
			// allowed.
			DungeonData data = DungeonDataManager.GetData(GetDungeonIDAsMissionNo(dungeonID, missionNo));
			if (data != null && Global.IsValidValue(data.dungeonGeneId))
			{
				missionIdx = missionNo;
				return data.dungeonGeneId;
			}
		}
		missionIdx = -1;
		return -1;
	}
}
