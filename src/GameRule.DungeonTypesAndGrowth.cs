/*
 * Rules for dungeons, teams and creature growth live here as mostly static checks that read the
 * game's manager singletons and data tables and return a yes/no, a cost or an id. Dungeon ids
 * carry their region in all but the last three hex digits. GetRegionIdFromDungeonId recovers that
 * region, and GetGameStageTypeFromRegionId turns it into a stage type for checks such as auto
 * play. Entry checks read the played attack team's five slots, and when a check fails, an alarm is
 * raised only if the caller asks for one. Creature checks look up the inventory creature by
 * instance id first and report failure when it is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using CreatureAction;

public partial class GameRule : MonoBehaviour
{
	/// <summary>
	/// Runs the dungeon's mission rules against the played attack team: a required creature must be
	/// present, a forbidden creature absent, the member count reached, every member of the required
	/// job, and the selected lord skill of damage type. The first rule that fails returns false,
	/// with an alarm if isShowAlarm is set. A dungeon whose mission info needs no comparison always
	/// passes.
	/// </summary>
	public static bool CanChallengeDungeonEnter(int dungeonID, DungeonMissionType questType, bool isShowAlarm = true)
	{
		DungeonData dungeonData = DungeonDataManager.GetData(dungeonID);
		// A LoadSubDataManager is created only to fill completeInfo from the dungeon's map prefab
		// and quest type; it is not kept.
		LoadSubDataManager ins = new LoadSubDataManager();
		completedMissonInfo completeInfo;
		ins.CheckIntoEnterDungeonClear(dungeonData.mapPrefeb, questType, out completeInfo);
		ins = null;

		// Check to team setting.
		if(!completeInfo.IsNotCompareMissionInfo)
		{
			long instanceID = -1;
			int dataID = -1;

			InventoryCreatureData teamInvenData = null;

			// character count and same creature select.
			if(Global.IsValidValue(completeInfo.characterID))
			{
				bool isChallenge = false;

				// Scans all five slots of the played team and skips empty ones, so the required
				// creature may sit in any slot.
				for(int i=0; i<5; i++)
				{
					instanceID = AttackTeamManager.instance.GetMember(
						AttackTeamManager.instance.playedTeamIndex, i);

					if(Global.IsInvalidValue(instanceID))
						continue;

					teamInvenData = InventoryCreatureManager.instance.GetItem(instanceID);

					dataID = teamInvenData.dataId;

					if(IsSameCreature(completeInfo.characterID, dataID))
					{
						isChallenge = true;
					}
				}

				if(!isChallenge)
				{
					CreatureData challengeCreatureData = CreatureDataManager.GetData(completeInfo.characterID);

					if(isShowAlarm)
					{
						string setMessage = string.Format(StringTableManager.GetString(ClientMessage.ChallengeDungeonTryAsSpecialCreature), challengeCreatureData.name);
						AlarmManager.instance.AlarmClientMessage(setMessage);
					}

					return false;
				}

			}

			// limit creature count and same creature select.
			if(Global.IsValidValue(completeInfo.limitCharacterID))
			{
				bool isNotEnterUnson = false;

				for(int i=0; i<5; i++)
				{
					instanceID = AttackTeamManager.instance.GetMember(
						AttackTeamManager.instance.playedTeamIndex, i);

					if(Global.IsInvalidValue(instanceID))
						continue;

					teamInvenData = InventoryCreatureManager.instance.GetItem(instanceID);
					
					dataID = teamInvenData.dataId;

					if(IsSameCreature(completeInfo.limitCharacterID, dataID))
					{
						isNotEnterUnson = true;
					}
				}

				if(isNotEnterUnson)
				{
					CreatureData challengeCreatureData = CreatureDataManager.GetData(completeInfo.limitCharacterID);

					if(isShowAlarm)
					{
						// Same message flow as the required-creature case, but the text comes from
						// a string-table value instead of a ClientMessage key.
						string setMessage = string.Format(StringTableManager.GetStringAtValue(9762), challengeCreatureData.name);
						AlarmManager.instance.AlarmClientMessage(setMessage);
					}

					return false;
				}
				
			}

			// little character count check.
			if(Global.IsValidValue(completeInfo.needMinimumCharacters))
			{
				int memberCount = AttackTeamManager.instance.GetMemberCount(
					AttackTeamManager.instance.playedTeamIndex);

				// Counts members rather than slots: a rule of 3 against a team with two filled
				// slots fails.
				if(completeInfo.needMinimumCharacters > memberCount)
				{
					if(isShowAlarm)
					{
						string setMessage = string.Format(StringTableManager.GetString(BattleString.NeedMoreMembers), completeInfo.needMinimumCharacters);
						AlarmManager.instance.AlarmClientMessage(setMessage);
					}

					return false;
				}
				
			}

			// Empty slots are skipped, so only filled slots must match; a team with no members
			// passes this rule.
			if(completeInfo.jobType != JobType.NONE)
			{
				bool isEnterDungeon = true;
				
				for(int i=0; i<5; i++)
				{
					instanceID = AttackTeamManager.instance.GetMember(
						AttackTeamManager.instance.playedTeamIndex, i);

					if(Global.IsInvalidValue(instanceID))
						continue;
					
					teamInvenData = InventoryCreatureManager.instance.GetItem(instanceID);

					if(completeInfo.jobType != teamInvenData.jobType)
					{
						isEnterDungeon = false;
						break;
					}
				}

				if(!isEnterDungeon)
				{
					if(isShowAlarm)
					{
						string setMessage = string.Format(StringTableManager.GetString(ClientMessage.ChallengeDungeonTryAsAllJobType),
						                                  StringTableManager.GetString(completeInfo.jobType));
						AlarmManager.instance.AlarmClientMessage(setMessage);
					}
					
					return false;
				}
			}

			// lord skill is attack type?
			if(completeInfo.IsUsingLordSkill)
			{				
				// A missing skill entry fails the same way as a skill whose effect is not damage.
				ActiveData activeData = ActiveDataManager.GetData(LordActiveSkillManager.instance.selectedBattleSkillID);
				if(activeData == null || activeData.effectType != SkillEffectType.Damage)
				{
					if(isShowAlarm)
					{
						AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.SetLordAttackSkill));
					}
					
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Picks the dungeon to offer for entry in priority order: the material dungeon being targeted,
	/// then the last dungeon entered, then the last dungeon open in the current region. The first
	/// valid value wins.
	/// </summary>
	public static int GetEnterExpectDungeonID()
	{
		int dungeonID = -1;
		
		if(Global.IsValidValue(DungeonManager.instance.targetMaterialDungeonID))
		{
			dungeonID = DungeonManager.instance.targetMaterialDungeonID;
		}
		else
		{
			// last dungeon entered.
			if(Global.IsValidValue(DungeonManager.instance.recentDungeonDetail))
			{
				dungeonID = DungeonManager.instance.recentDungeonDetail;
			}
			else // most next dungeon.
			{
				dungeonID = DungeonManager.instance.GetLastPossibleDungeonInRegion(DungeonManager.instance.curRegionId, true);
			}
		}
		
		return dungeonID;
	}

	/// <summary>
	/// Returns false for the four listed dungeon ids and true for every other id.
	/// </summary>
	public static bool CanAttackTeamSetInTutorialDungeon(int dungeonID)
	{
		// cannot set attack team at cell guide dungeon...
		if(dungeonID == 0x00100010)
			return false;

		if(dungeonID == 0x00100020)
			return false;

		if(dungeonID == 0x00100030)
			return false;

		if(dungeonID == 0x00100040)
			return false;

		return true;
	}

	/// <summary>
	/// Index 1 gives "Sub01", but index 12 gives "Sub012", because "Sub0" is a fixed prefix and is
	/// not zero padding.
	/// </summary>
	public static string GetSubMissionStringAtIndex(int index)
	{
		return string.Format("Sub0{0}", index);
	}

	/// <summary>
	/// Replaces every occurrence, so "ForestDungeon" becomes "ForestMonsterList"; a name without
	/// "Dungeon" comes back unchanged.
	/// </summary>
	public static string GetMonsterListString(string dungeonName)
	{
		return dungeonName.Replace("Dungeon", "MonsterList");
	}

	/// <summary>
	/// Maps the grade's enum value to a count of 5 minus that value, so the enum order sets the
	/// count.
	/// </summary>
	public int GetRewardCountAsScoreGrade(ScoreGradeType type)
	{
		return 5 - (int)type;
	}

	/// <summary>
	/// Prices finishing an expedition early: the remaining time is cut into steps of the shop
	/// entry's count times 60, each step costs the entry's cash price, and a level-based rate is
	/// taken off. For example, count 10 gives steps of 600; leftTime 1500 gives ceil(2.5) = 3
	/// steps; at price 5 that is 15; a completeCost of 0.2 takes off ceil(3) = 3, giving 12.
	/// </summary>
	public int CashForFinishExpedition(float leftTime)
	{
		ShopData shopData = ShopDataManager.GetData(1179649);
		float leftTimeCoef = shopData.count * 60;

		int ret = Mathf.CeilToInt(leftTime / leftTimeCoef) * shopData.gamecashPrice;

		float costRate = ret * ExpeditionManager.instance.expeditionLevelTable.completeCost;
		ret -= Mathf.CeilToInt(costRate);
		// The price never falls below 1, even when the discount rate reaches or exceeds 1 or
		// leftTime is 0.
		if(ret <= 0)
			ret = 1;

		return ret;
	}

	/// <summary>
	/// Level 10 or above is the cap. Level 9 may only rise once the ExpeditionLevel10UP gate
	/// dungeon is cleared. Any lower level may always rise.
	/// </summary>
	public static bool canExpeditionLevelup(bool isAlram = false)
	{
		if(ExpeditionManager.instance.expeditionLevel >= 10)
		{
			return false;
		}
		else if(ExpeditionManager.instance.expeditionLevel == 9 && GameRule.CanOpenMenuByDungeonClear(MenuLockType.ExpeditionLevel10UP) == false)
		{
			if(isAlram)
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.ExpeditionLevel10UP));

			return false;
		}

		return true;
	}

	public static int GetDungeonCost(int dungionID)
	{
		DungeonData dungeonData = DungeonDataManager.GetData(dungionID);
		return GetDungeonCost(dungeonData);
	}

	/// <summary>
	/// Infinity and nightmare dungeons cost nothing once cleared. Otherwise the table stamina is
	/// reduced first by a dungeon event and then by a region event, and the two discounts multiply.
	/// For example, 10 stamina at a dungeon rate of 0.5 becomes 5, and a region rate of 0.2 then
	/// gives (int)4.0 = 4; each cast truncates toward zero.
	/// </summary>
	public static int GetDungeonCost(DungeonData dungeonData)
	{
		// infinity, nightmare dungeon cleared, no need stamina.
		if(GameRule.instance.IsInfinityDungeon(dungeonData.regionId)
		   && DungeonManager.instance.isClearDungeon(dungeonData.dgId, false))
		{
			return 0;
		}

		// infinity, nightmare dungeon cleared, no need stamina.
		if(GameRule.instance.IsNightmareDungeon(dungeonData.regionId)
		   && DungeonManager.instance.isClearDungeon(dungeonData.dgId, false))
		{
			return 0;
		}
		
		int cost = dungeonData.costStamina;

		GameEventInfo eventInfo = EventManager.instance.GetEventInfoFromDungeonID(dungeonData.dgId);
		if(eventInfo != null && eventInfo.IsValueEventDungeon(dungeonData.dgId))
		{
			cost = (int)((float)cost * (1.0f - eventInfo.costStaminaRate));
		}
		
		eventInfo = EventManager.instance.GetEventInfoFromRegionID(dungeonData.regionId);
		if(eventInfo != null && eventInfo.IsValidEventRegion(dungeonData.regionId))
		{
			cost = (int)((float)cost * (1.0f - eventInfo.costStaminaRate));
		}

		// A discount rate above 1 would make the cost negative, so it is held at 0.
		if(cost < 0)
			cost = 0;

		return cost;
	}

	/// <summary>
	/// Linear search over all shop entries; a missing product gives -1 rather than a price.
	/// </summary>
	public static int GetShopProductPrice(int productId)
	{
		ShopData shopData = System.Array.Find<ShopData>(ShopDataManager.instance.data, 
		                                                (ShopData e) => { return e.shopId == productId; } );

		if(shopData == null)
			return -1;

		return shopData.gamecashPrice;
	}

	/// <summary>
	/// The order of the checks matters because the first match wins. For example, a region that
	/// passes IsChallangeIsland is never tested against the region-type lookups below. Any region
	/// that matches nothing counts as Normal.
	/// </summary>
	public static GameStageType GetGameStageTypeFromRegionId(int regionId)
	{
		if(regionId == (int)RegionType.Tutorial)
			return GameStageType.Tutorial;

		if(IsChallangeIsland(regionId))
			return GameStageType.ChallengeIsland;

		// The PvP, dimension break and guild raid regions by their ids, as the rest of the game names them.
		if(regionId == 2304)
			return GameStageType.PVP;

		if(regionId == 1280)
			return GameStageType.DimensionBreak;

		if(regionId == 1024)
			return GameStageType.GuildRaidDungeon;

		if(IsPopupDungeonListRegiond(regionId))
			return GameStageType.DailyDungeon;

		if(instance.IsInfinityDungeon(regionId))
			return GameStageType.InfinityDungeon;

		if(instance.IsDefenseDungeon(regionId))
			return GameStageType.Defense;
		
		if(instance.IsDefenseNormalDungeon(regionId))
			return GameStageType.DefenseNormal;

		if(instance.IsArcadeDungeon(regionId))
			return GameStageType.ArcadeDungeon;

		if(instance.IsNightmareDungeon(regionId))
			return GameStageType.NightMare;

		if(IsWorldBossDungeon(regionId))
			return GameStageType.WorldBoss;
		
		if(regionId == (int)RegionType.Ticket)
			return GameStageType.TicketDungeon;

		if(instance.IsTOGEventRegion(regionId))
			return GameStageType.TowerOfGodEventDungeon;

		return GameStageType.Normal;
	}

	// for save last enter dungeon, cause of CurrentRegion don't save -_-;;
	public static int GetRegionIdFromDungeonId(int dungeonID)
	{
		// A dungeon id's hex form ends in three digits of dungeon number within the region, so
		// dropping them leaves the region. For example, 0x498010 gives "498010", then "498", which
		// is read back as 0x498. The id needs at least three hex digits, or Remove throws
		// ArgumentOutOfRangeException.
		string hexStr = dungeonID.ToString("X");

		string regionIdStr = hexStr.Remove(hexStr.Length-3, 3);

		return DataFunc.ConvertHexU32(regionIdStr);
	}

	/// <summary>
	/// Only the tutorial stage type blocks auto play; every other stage type allows it.
	/// </summary>
	public static bool CanUseAutoPlayAtDungeon(int dungeonID)
	{
		int regionId = GetRegionIdFromDungeonId(dungeonID);
		GameStageType	stageType = GetGameStageTypeFromRegionId(regionId);

		if(stageType == GameStageType.Tutorial)
			return false;

		return true;
	}

	/// <summary>
	/// Apart from the guild raid stage type, this decides by the dungeon currently being played,
	/// not by a dungeon passed in.
	/// </summary>
	public static bool CanUseAutoLordSkill(GameStageType stageType)
	{
		if(stageType == GameStageType.GuildRaidDungeon)
			return false;
		
		if(MonsterFirstTurnManager.instance.IsNoLordSkillTypeDungion(DungeonManager.instance.curDungeonId))
			return false;
		
		return true;
	}

	/// <summary>
	/// Counter behind GenerateInstanceID; it belongs to this GameRule object and starts at 0.
	/// </summary>
	private long localInstanceID = 0;

	/// <summary>
	/// Increments before returning, so the first id handed out is 1 and ids never repeat within
	/// this object's life.
	/// </summary>
	public long GenerateInstanceID()
	{
		localInstanceID++;

		return localInstanceID;
	}

	/// <summary>
	/// These three region ids must stay the same as those in GetInfinityLevelType and
	/// GetInfinityDungoenRegionID.
	/// </summary>
	public bool IsInfinityDungeon(int regionID)
	{
		if(regionID == 0x00000600 ||
		   regionID == 0x00000601 ||
		   regionID == 0x00000602)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Like the other region-type checks below, an id with no region data gives false instead of
	/// throwing.
	/// </summary>
	public bool IsDefenseDungeon(int regionID)
	{
		RegionData regionData = RegionDataManager.GetData(regionID);
		if(regionData == null)
			return false;
		
		if(regionData.regionType == (int)RegionType.Defense)
			return true;
		
		return false;
	}
	
	public bool IsDefenseNormalDungeon(int regionID)
	{
		RegionData regionData = RegionDataManager.GetData(regionID);
		if(regionData == null)
			return false;
		
		if(regionData.regionType == (int)RegionType.DefenseNormal)
			return true;
		
		return false;
	}

	public bool IsArcadeDungeon(int regionID)
	{
		RegionData regionData = RegionDataManager.GetData(regionID);
		if(regionData == null)
			return false;
		
		if(regionData.regionType == (int)RegionType.ArcadeDungeon)
			return true;
		
		return false;
	}

	public bool IsNightmareDungeon(int regionID)
	{
		RegionData regionData = RegionDataManager.GetData(regionID);
		if(regionData == null)
			return false;
		
		if(regionData.regionType == (int)RegionType.NightmareDungeon)
			return true;
		
		return false;
	}

	public bool IsTicketDungeon(int regionID)
	{
		RegionData regionData = RegionDataManager.GetData(regionID);
		if(regionData == null)
			return false;
		
		if(regionData.regionType == (int)RegionType.TicketDungeon)
			return true;
		
		return false;
	}

	public static bool IsWorldBossDungeon(int regionID)
	{
		RegionData regionData = RegionDataManager.GetData(regionID);
		if(regionData == null)
			return false;
		
		if(regionData.regionType == (int)RegionType.WorldBossDungeon)
			return true;
		
		return false;
	}

	/// <summary>
	/// Compares the id directly with the two enum values; no region table lookup is involved.
	/// </summary>
	public bool IsTOGEventRegion(int regionID)
	{
		if(regionID == (int)RegionType.TOGEventNormal ||
		   regionID == (int)RegionType.TOGEventHard)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Max is the "no level" result of GetDungeonTOGEventLevelType, so any other level means a
	/// tower event dungeon.
	/// </summary>
	public bool isTOGEventDungeon(int dungeonID)
	{
		if(GetDungeonTOGEventLevelType(dungeonID) == DungeonTOGEventLevelType.Max)
			return false;

		return true;
	}

	/// <summary>
	/// All four ranges are inclusive. For example, 0x498050 is Normal, 0x499060 is Hard, and
	/// 0x498095 falls between the first two ranges, so it gets Max.
	/// </summary>
	public DungeonTOGEventLevelType GetDungeonTOGEventLevelType(int dungeonID)
	{
		if((dungeonID >= 0x00498010 && dungeonID <= 0x00498090) ||
		   (dungeonID >= 0x00499010 && dungeonID <= 0x00499040))
		{
			return DungeonTOGEventLevelType.Normal;
		}

		if((dungeonID >= 0x00498100 && dungeonID <= 0x00498180) ||
		   (dungeonID >= 0x00499050 && dungeonID <= 0x00499080))
		{
			return DungeonTOGEventLevelType.Hard;
		}

		return DungeonTOGEventLevelType.Max;
	}

	/// <summary>
	/// Returns a new array on each call and null for any other level. In hex the Normal ids run
	/// from 0x499010 to 0x499040 and the Hard ids from 0x499050 to 0x499080, in steps of 0x10,
	/// inside the ranges of GetDungeonTOGEventLevelType. They must match IsTogTestRoomByDungeonID.
	/// </summary>
	public int[] GetEventTowerTestroomByLevel(DungeonTOGEventLevelType level)
	{
		switch(level)
		{
		case DungeonTOGEventLevelType.Normal:
			return new int[]{4821008, 4821024, 4821040, 4821056};
		case DungeonTOGEventLevelType.Hard:
			return new int[]{4821072, 4821088, 4821104, 4821120};
		}

		return null;
	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||, so the region and dungeon-type test forms one term. The
	/// region type is taken from the caller here, while the overload below derives it from the
	/// dungeon's region id.
	/// </summary>
	public static bool IsClearOnceDungeon(RegionType curRegionType, DungeonData currentDungeonData)
	{
		return curRegionType == RegionType.InfinityDungeon ||
						curRegionType == RegionType.NightmareDungeon ||
				GameRule.instance.IsTOGEventRegion(currentDungeonData.regionId) &&
						(DungeonType)currentDungeonData.dgType == DungeonType.TOGEvent80;
	}

	public static bool IsClearOnceDungeon(DungeonData dungeonData)
	{
		return instance.IsInfinityDungeon(dungeonData.regionId) ||
			   instance.IsNightmareDungeon(dungeonData.regionId) ||
			   IsTogTestRoom(dungeonData);
	}

	public static bool IsTogTestRoom(DungeonData dungeonData)
	{
		return instance.IsTOGEventRegion(dungeonData.regionId) &&
			   (DungeonType)dungeonData.dgType == DungeonType.TOGEvent80;
	}

	/// <summary>
	/// Matches the same eight ids returned by GetEventTowerTestroomByLevel; a change to one list
	/// needs the same change in the other.
	/// </summary>
	public static bool IsTogTestRoomByDungeonID(int dungeonID)
	{
		switch(dungeonID)
		{
		case 4821008:
		case 4821024:
		case 4821040:
		case 4821056:
		case 4821072:
		case 4821088:
		case 4821104:
		case 4821120:
			return true;
		}

		return false;
	}

	/// <summary>
	/// Both ends are inclusive: 120 to 124 give true, and 119 and 125 give false.
	/// </summary>
	public bool IsDefenseBossMonster(byte boss)
	{
		if(120 <= boss &&
		   boss <= 124)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Any region other than the three infinity regions gives Max.
	/// </summary>
	public DungeonInfinityLevelType GetInfinityLevelType(int regionID)
	{
		switch(regionID)
		{
		case 0x00000600: return DungeonInfinityLevelType.Normal;
		case 0x00000601: return DungeonInfinityLevelType.Hard;
		case 0x00000602: return DungeonInfinityLevelType.Hell;
		}

		return DungeonInfinityLevelType.Max;
	}

	/// <summary>
	/// The inverse of GetInfinityLevelType; Max or any other level gives -1.
	/// </summary>
	public int GetInfinityDungoenRegionID(DungeonInfinityLevelType levelType)
	{
		switch(levelType)
		{
		case DungeonInfinityLevelType.Normal: return 0x00000600;
		case DungeonInfinityLevelType.Hard: return 0x00000601;
		case DungeonInfinityLevelType.Hell: return 0x00000602;
		}

		return -1;
	}

	public int GetArcadeDungeonRegionID()
	{
		return 1281;
	}

	/// <summary>
	/// True when the dungeon id appears in the infinity manager's side dungeon list; this is a
	/// linear search.
	/// </summary>
	public bool IsMirrorDungeon(int dungeonId)
	{
		return DungeonInfinityManager.instance.sideDungeonDataes.Exists(
			(DungeonData e) => { return e.dgId == dungeonId; } );
	}

	/// <summary>
	/// Checks whether the members array may be saved as a team of the given kind. PVP kinds need
	/// all four slots of the played team filled. Dimension needs every filled slot to have HP left.
	/// Arcade needs at least two complete pairs. World boss needs at least one member among eight
	/// slots. Any other kind passes.
	/// </summary>
	public static bool canSaveAttackTeam(InventoryKind kind, long[] memebers, bool isShowAlarm=false)
	{
		// PVP AttackTeam.
		if(kind == InventoryKind.PVPTeam)
		{
			// The array holds every team back to back, four slots each, so team 2 begins at index
			// 8.
			int basicOffset = PVPManager.instance.myPVPTeam.playedTeamIndex * 4;
			bool canSave = true;

			for(int cellIndex=0; cellIndex<4; cellIndex++)
			{
				if(Global.IsInvalidValue(memebers[basicOffset + cellIndex]))
				{
					canSave = false;
					break;
				}
			}

			if(!canSave)
			{
				if(isShowAlarm)
				{
					AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.PVPTeam));
				}

				return false;
			}

			return true;
		}
		// PVP DefenseTeam.
		if(kind == InventoryKind.PVPDefenseTeam)
		{
			int basicOffset = PVPManager.instance.myPVPDefenseTeam.playedTeamIndex * 4;
			bool canSave = true;
			
			for(int cellIndex=0; cellIndex<4; cellIndex++)
			{
				if(Global.IsInvalidValue(memebers[basicOffset + cellIndex]))
				{
					canSave = false;
					break;
				}
			}
			
			if(!canSave)
			{
				if(isShowAlarm)
				{
					AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.PVPDefenseTeam));
				}

				return false;
			}

			return true;
		}
		// Dimension.
		else if(kind == InventoryKind.Dimension)
		{
			int basicOffset = DimensionBreakManager.instance.myDimensionTeam.playedTeamIndex * 4;

			// Empty slots are skipped, so a dimension team with no members falls through and
			// returns true.
			for(int cellIndex=0; cellIndex<4; cellIndex++)
			{
				long memberID = memebers[basicOffset + cellIndex];

				if(Global.IsInvalidValue(memberID))
					continue;

				InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItem(memberID);
				if(invenData.dimensionHp == 0)
				{
					if(isShowAlarm)
					{
						AlarmManager.instance.AlarmClientMessage(ClientMessage.AttackTeamIncludeHPZero);
					}

					return false;
				}
			}
		}
		else if(kind == InventoryKind.ArcadeAttackTeam)
		{
			int teamCount = 0;

			// Arcade reads the first eight entries as four pairs, (0,1), (2,3) and so on, without
			// a team offset. A pair counts only if both ids are above 0.
			for(int i=0; i<4; i++)
			{
				if(memebers[i * 2] > 0 && memebers[i * 2 + 1] > 0)
				{
					teamCount ++;
				}
			}

			return teamCount >= 2;
		}
		// World Boss.
		else if(kind == InventoryKind.WorldBossTeam)
		{
			// World boss teams take eight slots each, so the offset steps by 8.
			int basicOffset = WorldBossRaidManager.instance.myTeam.playedTeamIndex * 8;
			bool canSave = true;
			
			for(int cellIndex=0; cellIndex<8; cellIndex++)
			{
				long memberID = memebers[basicOffset + cellIndex];

				// canSave stays true only while every slot is empty; the first valid member clears
				// it and allows the save.
				if(Global.IsValidValue(memberID))
				{
					canSave = false;
					break;
				}
			}
			
			if(canSave)
			{
				if(isShowAlarm)
				{
					AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.WorldBossNoOneTeamMemberMessage));
				}

				// canSave is true here, so this returns false.
				return (canSave == false);
			}

			return true;
		}

		return true;
	}

	/// <summary>
	/// Rebirths 0 to 4 take their cap from the length of their level table. Rebirth 5 uses the
	/// creature's own maxLevel when it is valid and 70 otherwise. Any other count gives -1.
	/// </summary>
	public static int GetMaxLevelAsRebirth(int rebirthCount, InventoryCreatureData invenCreatureData=null)
	{
		if(rebirthCount < 5)
		{
			switch(rebirthCount)
			{
			case 0: return LevelTable1Manager.instance.data.Length;
			case 1: return LevelTable2Manager.instance.data.Length;
			case 2: return LevelTable3Manager.instance.data.Length;
			case 3: return LevelTable4Manager.instance.data.Length;
			case 4: return LevelTable5Manager.instance.data.Length;
			}
		}
		else if(rebirthCount == 5)
		{
			if(invenCreatureData == null)
				return 70;
			else
			{
				if(Global.IsValidValue(invenCreatureData.maxLevel))
					return invenCreatureData.maxLevel;
			}

			return 70;
		}
		
		return -1;
	}

	/// <summary>
	/// Unlike GetMaxLevelAsRebirth, rebirth 5 reads the sixth level table here and ignores any
	/// creature-specific maxLevel.
	/// </summary>
	public static int GetMaxLevelAsRebirthFromTable(int rebirthCount)
	{
		switch(rebirthCount)
		{
			case 0: return LevelTable1Manager.instance.data.Length;
			case 1: return LevelTable2Manager.instance.data.Length;
			case 2: return LevelTable3Manager.instance.data.Length;
			case 3: return LevelTable4Manager.instance.data.Length;
			case 4: return LevelTable5Manager.instance.data.Length;
			case 5: return LevelTable6Manager.instance.data.Length;
		}
		
		return -1;
	}

	/// <summary>
	/// Skill index 0 is always castable. Otherwise the skill must exist, and the creature's grade
	/// and level must reach the learn table's entry. A higher grade passes at any level, and the
	/// level matters only at an equal grade. For example, an entry of grade 3, level 40 fails a
	/// grade 3, level 35 creature and passes a grade 4, level 1 creature.
	/// </summary>
	public static bool IsCastableSkillAtJobLevel(InventoryCreatureData inventoryCreature, int skillIndex)
	{
		if(skillIndex == 0)
			return true;

		if(inventoryCreature == null)
			return false;

		if(inventoryCreature.skillId(skillIndex) == -1)
		{
			return false;
		}

		// Nightmare NPC players skip the grade and level requirement once the skill exists.
		if(inventoryCreature.characterType == CharacterType.NightmareNPCPlayer)
			return true;

		LearnSkillTable learnSkillTable = LearnSkillTableManager.instance.GetLearnSkillbySkillIndex(skillIndex);
		if(learnSkillTable == null)
			return false;

		if(learnSkillTable.grade > inventoryCreature.grade)
			return false;
		
		if(learnSkillTable.grade == inventoryCreature.grade)
		{
			if(learnSkillTable.level > inventoryCreature.level)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// The cost rises by 2000 per earlier reset, up to 50000: count 0 costs 2000, count 3 costs
	/// 8000, and count 24 or more costs 50000.
	/// </summary>
	public static int GetCostForMateryReset(int currentMasteryResetCount)
	{
		int cost = 2000 + currentMasteryResetCount * 2000;
		if(cost > 50000)
			cost = 50000;

		return cost;
	}

	/// <summary>
	/// A creature can awaken when it has a rebirth-5 form and is not marked hidden for awakening.
	/// </summary>
	public static bool CanAwakeningCreature(long instanceId)
	{
		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItem(instanceId);
		if(inventoryCreature == null)
			return false;

		int creatureId = CreatureRebirthManager.GetCreatureIDAsRebirth(
			5, inventoryCreature.data.creatureId);
		if(Global.IsInvalidValue(creatureId))
		{
			return false;
		}

		if(CreatureHideTableManager.IsHideAwakening(inventoryCreature.data.creatureId))
			return false;

		return true;
	}

	// NOTE : not check inventory exist.
	public static bool CanAwakeningCreature(CreatureData creatureData)
	{
		if(creatureData == null)
			return false;

		int creatureId = CreatureRebirthManager.GetCreatureIDAsRebirth(
			5, creatureData.creatureId);
		if(Global.IsInvalidValue(creatureId))
		{
			return false;
		}
		
		if(CreatureHideTableManager.IsHideAwakening(creatureData.creatureId))
			return false;
		
		return true;
	}

	/// <summary>
	/// The checks run in order: the creature exists, a rebirth entry exists for its current rebirth
	/// count, it is not a hidden-awakening creature at grade 5, and its level reaches the entry's
	/// level. disableMessage stays empty unless needDisableMessage is set.
	/// </summary>
	public static bool CanRebirthCreature(
		long instanceId,
		bool needDisableMessage,
		out string disableMessage)
	{
		disableMessage = string.Empty;

		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItem(instanceId);
		if(inventoryCreature == null)
		{
			if(needDisableMessage)
			{
				disableMessage = StringTableManager.GetString(ErrorCodes.ERROR_NOT_FOUND_CREATURE_CODE);
			}

			return false;
		}

		CreatureRebirth rebirthData = CreatureRebirthManager.GetRebirthData(
			inventoryCreature.rebirthCount, inventoryCreature.data.creatureId);
		if(rebirthData == null)
		{
			if(needDisableMessage)
			{
				// With no rebirth entry, grade 6 is reported as already awakened and every other
				// grade as not yet able to awaken.
				if(inventoryCreature.grade == 6)
				{
					disableMessage = StringTableManager.GetString(UIText.AleadyAwaken);
				}
				else
				{
					disableMessage = StringTableManager.GetString(UIText.ConnotAwakenYet);
				}
			}
			
			return false;
		}

		// check hide awake.
		if(CreatureHideTableManager.IsHideAwakening(inventoryCreature.data.creatureId)
		   && inventoryCreature.grade == 5)
		{
			if(needDisableMessage)
			{
				// NOTE : You don't have enough knowledge to awaken the creature any further.
				if(inventoryCreature.grade == 5)
				{
					disableMessage = StringTableManager.GetString(UIText.ConnotAwakenYet);
				}
			}
			
			return false;
		}

		if(rebirthData.level > inventoryCreature.level)
		{
			if(needDisableMessage)
			{
				// NOTE : Damn, not enough level...
				if(rebirthData.grade == 5)
				{
					disableMessage = StringTableManager.GetString(UIText.AwakeningNotEnoughLevel);
				}
				else
				{
					disableMessage = StringTableManager.GetString(ClientMessage.LowLevel);
				}
			}
			
			return false;
		}

		return true;
	}

	/// <summary>
	/// A creature can limit break at level 70 or more, once it has reached its own maxLevel, unless
	/// its level already equals the highest limit-break level.
	/// </summary>
	public static bool CanLimitBreakCreature(
		long						instanceId,
		out string					disableMessage)
	{
		disableMessage = string.Empty;
		
		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItem(instanceId);
		if(inventoryCreature == null)
		{
			return false;
		}

		if(inventoryCreature.level >= 70
		   && (inventoryCreature.level >= inventoryCreature.maxLevel)
		   && inventoryCreature.level != LimitBreakCostManager.maxLimitBreakLevel)
		{
			return true;
		}

		// These two messages are checked in turn, so when both apply, the max-level text replaces
		// the not-yet text. If neither applies, disableMessage stays empty while the result is
		// false.
		if(inventoryCreature.level < inventoryCreature.maxLevel)
		{
			disableMessage = StringTableManager.GetString(UIText.LimitBreakNotYet);
		}

		if(inventoryCreature.maxLevel == LimitBreakCostManager.maxLimitBreakLevel)
		{
			disableMessage = StringTableManager.GetString(UIText.LimitBreakMaxLevel);
		}


		return false;

	}

	public static bool CanLimitBreakLevelUp(long instanceId)
	{
		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItem(instanceId);
		if(inventoryCreature == null)
		{
			return false;
		}

		// True only for a creature already past the cap of 70 that still has levels left below its
		// raised maxLevel.
		if(inventoryCreature.maxLevel > 70
		   && (inventoryCreature.maxLevel > inventoryCreature.level))
		{
			return true;
		}

		return false;
	}

	public static bool IsLimitBreakCreature(long instanceId)
	{
		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItem(instanceId);
		if(inventoryCreature == null)
		{
			return false;
		}
		
		if(inventoryCreature.maxLevel > 70)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The menu opens once its gate dungeon is cleared; a lock type with no valid gate dungeon
	/// stays locked.
	/// </summary>
	public static bool CanOpenMenuByDungeonClear(MenuLockType menuLockType)
	{
		int dungeonID = GetDungeonIDAsOpenMenu(menuLockType);
		if(Global.IsValidValue(dungeonID))
		{
			return DungeonManager.instance.isClearDungeon(dungeonID, false);
		}

		return false;
	}

	/// <summary>
	/// Maps each lock type to the dungeon that must be cleared. Several types share one gate
	/// dungeon, so changing one entry moves only that type. Unlisted types give -1.
	/// </summary>
	public static int GetDungeonIDAsOpenMenu(MenuLockType type)
	{
		switch(type)
		{
		case MenuLockType.DailyDungeon: // menu at mainmenu.
			// The daily dungeon gate is read from route data at call time, as the dungeon that
			// comes before the first route dungeon.
			RouteData routeData = RouteDataManager.instance.GetFirstCooCooDungeonData();
			return routeData.predgId;
		case MenuLockType.LostIsland:
			return 1057104;
		case MenuLockType.PotentailGradeUP:
			return 1048640;
		case MenuLockType.EXPCompose:
			return 1052976;
		case MenuLockType.Rebirth:
			return 1052976;
		case MenuLockType.EquipSet:
			return 1052688;
		case MenuLockType.LordMenu:
			return 1052928;
		case MenuLockType.Shop:
			return 1052720;
		case MenuLockType.Friend:
			return 1052688;
		case MenuLockType.LordSkill:
			return 1052784;	// select active skill menu
		case MenuLockType.ExpeditionLevel10UP:
			return 1057104;
		case MenuLockType.GameMenus:
			return 1048640;
		case MenuLockType.AttackTeamSlot2://팀 편성 전령, 팀 편성 슬롯 2렙
			return 1048608;
		case MenuLockType.AttackTeamSlot3:
			return 1052688;
		case MenuLockType.AttackTeamSlot4:
			return 1052736;
		case MenuLockType.AttackTeamSlot5:
			return 1052960;
		case MenuLockType.SubScenario:
			return 1048608;
		case MenuLockType.AttackTeamSet:
			return 1048640;
		case MenuLockType.PVP:
			return 1056832;
		case MenuLockType.Expedition:
			return 1052816;
		case MenuLockType.DimensionBreak:
			return 1060992;
		case MenuLockType.Laboratory:
			return 1052736;
		case MenuLockType.InfinityDungeon:
			return 1065296;
		case MenuLockType.ChattingSumit:
			return 1052688;
		case MenuLockType.Guild:
			return 1056896;
		case MenuLockType.RepeatPlay:
			return 1057104;
		case MenuLockType.Defense:
			return 1060928;
		case MenuLockType.Sweep:
			return 1057104;
		case MenuLockType.ArcadeDungeon:
			return 1114400;
		case MenuLockType.NightmareDungeon:
			return 1069344;
		case MenuLockType.WorldBossDungeon:
			return 1122384;
		}

		return -1;
	}

	/// <summary>
	/// A region with numbering on gives "Region-No Name", for example "Forest", 3, "Cave" gives
	/// "Forest-3 Cave". Region 0x100 leaves out the number. With numbering off or no region data,
	/// only the dungeon name is returned, and a dungeon id of -1 gives an empty string.
	/// </summary>
	public string GetDungeonName(DungeonData dungeonData, RegionData regionData)
	{
		if(dungeonData.dgId == -1)
			return string.Empty;

		if(regionData != null && 0 < regionData.rgNumOnoff)
		{
			if(regionData.regionId == 0x00000100)	// tutorial test
			{
				return string.Format("{0} {1}", regionData.regionName, dungeonData.dgName);
			}
			else
			{
				return string.Format("{0}-{1} {2}", regionData.regionName, dungeonData.dgNo, dungeonData.dgName);
			}
		}
		
		return dungeonData.dgName;
	}

	/// <summary>
	/// The common end of a second start answer (defense, riddle and event tower dungeons), after
	/// its handler has taken stamina and achievements: the lord gauge starts at 15, the dungeon's
	/// reward preview is kept, and the battle gets ready.
	/// </summary>
	public static void StartGame2nd(Result_START_GAME_2ND result)
	{
		LordUserManager.instance.lordData.SetLordGauge(15);
		LordUserManager.instance.dungeonClientReward.DungeonStart(result.game_reward, result.is_win_box);
		GUIManager.instance.dungeonGUIManager.OnStartGameCompleted();
	}

	/// <summary>
	/// Guild raid dungeons lie in region 0x400. The id comes in its hex digits read as decimal
	/// (0x400080 as 400080), as the popup table keeps it.
	/// </summary>
	public bool IsGuildRaidDungeon(int dungeonIDDigits)
	{
		// Integer division keeps 400000 through 400999 as guild raid ids; 401000 gives 401 and
		// fails.
		return dungeonIDDigits / 1000 == 400;
	}

	public bool IsCoocooRegion(int regionID)
	{
		// True when the region id appears in GameDefs.CoocooRegionID.
		return System.Array.IndexOf(GameDefs.CoocooRegionID, regionID) >= 0;
	}

	/// <summary>
	/// The dungeon score grade of a guild raid grade: each three steps (b1..b3, a1..a3, s1..s3,
	/// ss1..ss3) make one grade.
	/// </summary>
	public ScoreGradeType GetScoreGradeAsGuildRaidScoreGrade(GuildRaidScoreGradeType gradeType)
	{
		// The integer division groups enum values by three. For example, a value of 4 gives 1,
		// which is A, and a value of 7 gives 2, which is S. None shares group 0 with the B steps
		// and is told apart explicitly. Values of 12 or more give None.
		switch ((int)gradeType / 3)
		{
		case 0:
			return (gradeType == GuildRaidScoreGradeType.None) ? ScoreGradeType.None : ScoreGradeType.B;
		case 1:
			return ScoreGradeType.A;
		case 2:
			return ScoreGradeType.S;
		case 3:
			return ScoreGradeType.SS;
		}
		return ScoreGradeType.None;
	}

	/// <summary>
	/// How far a score fills the bar of its guild raid grade (0..1).
	/// </summary>
	public float GetGuildRaidGradeOfFillmount(GuildRaidScoreGradeType gradeType, int score)
	{
		int min;
		int max;
		GuildRaidRewardManager.instance.GetScoreMinMaxInGrade(gradeType, out min, out max);
		// An empty or inverted range gives an empty bar for None and a full bar for any other
		// grade.
		if (max <= min)
		{
			return (gradeType == GuildRaidScoreGradeType.None) ? 0f : 1f;
		}
		// For example, min 100 and max 200 with a score of 150 gives 0.5; a score of 250 is
		// clamped to 1 and a score of 50 to 0.
		return Mathf.Clamp01((float)(score - min) / (max - min));
	}

	/// <summary>
	/// Each tab of the guild raid reward window lists the rewards of its own type.
	/// </summary>
	public bool IsRightGuildRaidRewardTabAndRewardType(GuildRaidRewardTabType tabType, GuildRaidRewardType rewardType)
	{
		// Compares the underlying integers, so the two enums must list their members in the same
		// order.
		return (int)tabType == (int)rewardType;
	}

	/// <summary>
	/// Whether a creature can still take exp from composing: it exists and is below the level cap
	/// of its rebirth. reason gets the message when needDisableMessage.
	/// </summary>
	public static bool CanCreatureComposeEXP(long instanceId, bool needDisableMessage, out string reason)
	{
		reason = string.Empty;

		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItem(instanceId);
		if(inventoryCreature == null)
		{
			if(needDisableMessage)
			{
				reason = StringTableManager.GetString(ErrorCodes.ERROR_NOT_FOUND_CREATURE_CODE);
			}
			return false;
		}

		// For rebirth counts above 5 the cap comes back as -1, so every level counts as capped and
		// composing is refused.
		if(inventoryCreature.level >= GetMaxLevelAsRebirth(inventoryCreature.rebirthCount, inventoryCreature))
		{
			if(needDisableMessage)
			{
				reason = StringTableManager.GetString(ClientMessage.MaxLevel);
			}
			return false;
		}

		return true;
	}

	/// <summary>
	/// Tells the creature's skills and friendship steps that a grade or level rise opened (the
	/// learn-skill table at the old against the new grade and level).
	/// </summary>
	public static void NotifyOpenSkill(long instanceId, int pastGrade, int pastLevel, int grade, int level)
	{
		LearnSkillTable before = LearnSkillTableManager.instance.GetLearnSkillTable(pastGrade, pastLevel);
		LearnSkillTable after = LearnSkillTableManager.instance.GetLearnSkillTable(grade, level);
		if(after == null)
		{
			return;
		}

		// Without an entry for the old grade and level, everything counts as closed before, so
		// every step open in the new entry raises its event.
		bool[] wasOpen = (before != null)
			? new bool[] { before.skill1, before.skill2, before.skill3, before.skill4, before.loveC2, before.loveC3 }
			: new bool[6];
		bool[] isOpen = { after.skill1, after.skill2, after.skill3, after.skill4, after.loveC2, after.loveC3 };
		// The three arrays are matched by position: skill1 goes with OpenSecondSkill and loveC3
		// with OpenLoveC3. All three must keep the same order and length.
		CreatureInventoryEventType[] events = {
			CreatureInventoryEventType.OpenSecondSkill, CreatureInventoryEventType.OpenThirdSkill,
			CreatureInventoryEventType.OpenPassiveSkill, CreatureInventoryEventType.OpenAwakeningSkill,
			CreatureInventoryEventType.OpenLoveC2, CreatureInventoryEventType.OpenLoveC3 };

		for(int i = 0; i < events.Length; i++)
		{
			if(isOpen[i] && !wasOpen[i])
			{
				EventGenerator.instance.UpdateInventoryCreature(events[i], instanceId, true);
			}
		}
	}

	/// <summary>
	/// The id of the lowest grade of a creature that the creature table has.
	/// </summary>
	public int GetOriginalCreatureBaseTableID(int creatureID)
	{
		// Tries grades 0 through 15 in rising order and returns the first id that has table data;
		// if none has any, the given id is returned unchanged.
		for(int grade = 0; grade <= 0xF; grade++)
		{
			int id = GetCreatureID(creatureID, grade);
			if(CreatureDataManager.GetData(id) != null)
			{
				return id;
			}
		}
		return creatureID;
	}

	/// <summary>
	/// A creature made from another lord's data (a friend's mercenary, a saved tag partner): the
	/// creature with its worn equipment, runes, costume and soul gear and the costumes and soul gear
	/// it owns, none of it put into the user's inventories.
	/// </summary>
	public InventoryCreatureData CreateDummyInventoryCreature(CreatureInfo creatureInfo, LordType lordType,
		CostumeInfo_forFriend costume, List<CostumeInfo_forFriend> retentionCostumes, List<EquipmentInfo_forFriend> equipments,
		List<SoulGearInfo> soulGears, List<SoulGearInfo> retentionSoulGears, List<RuneInfo_forFriend> runes)
	{
		InventoryCreatureData creature = new InventoryCreatureData(creatureInfo, lordType);
		// Each part list may be null and is then skipped. UpdateDynamicData is called once, after
		// every part is attached.
		if(equipments != null)
		{
			foreach(EquipmentInfo_forFriend equipment in equipments)
			{
				creature.SetEquipmentWithoutInventory(new InventoryEquipmentData(equipment));
			}
		}
		if(runes != null)
		{
			foreach(RuneInfo_forFriend rune in runes)
			{
				creature.SetRuneWithoutInventory(new InventoryRuneData(rune));
			}
		}
		if(retentionCostumes != null)
		{
			foreach(CostumeInfo_forFriend retention in retentionCostumes)
			{
				creature.AddRetentionCostumes(new InventoryCostumeData(retention));
			}
		}
		if(costume != null)
		{
			creature.SetCostome(new InventoryCostumeData(costume), true);
		}
		if(retentionSoulGears != null)
		{
			foreach(SoulGearInfo retention in retentionSoulGears)
			{
				creature.AddRetentionSoulGear(new InventorySoulGearData(retention, false));
			}
		}
		if(soulGears != null)
		{
			foreach(SoulGearInfo soulGear in soulGears)
			{
				creature.SetSoulGear(new InventorySoulGearData(soulGear, false), true);
			}
		}
		creature.UpdateDynamicData();
		return creature;
	}

	/// <summary>
	/// A resurrection bought with cash is spent at once: the fallen party of the running battle
	/// comes back.
	/// </summary>
	public void ResurrectionWithCash()
	{
		// With no running stage the call does nothing.
		if(GameStage.instance != null)
		{
			GameStage.instance.ResurrectPlayers();
		}
	}
}
