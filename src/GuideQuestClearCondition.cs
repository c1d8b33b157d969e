/*
 * Defines guide-quest clear conditions. Each one is a subclass of GuideQuestClearCondition and
 * reads its targets from the LobbyQuestSub row given to its constructor, chiefly clearValue01 and
 * clearValue02. Each subclass answers two questions. IsAleadyCleared inspects the current
 * inventory, dungeon, scenario, lord or guild state without any event. IsCleared judges one event
 * payload passed in as object. The payload type differs by condition (creature data, server
 * records, DungeonData, lists, ShopData or a boxed int), and many conditions treat a clearValue02
 * rejected by Global.IsInvalidValue as "any target".
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Hero acquisition or level goal. clearValue02 is the hero data ID and clearValue01 the required
/// level, and its event check accepts only inventory creature data.
/// </summary>
public class HeroGetOrLevelUpConditionWithInventory : GuideQuestClearCondition
{
	public HeroGetOrLevelUpConditionWithInventory(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
	}
	
	/// <summary>
	/// Finds the owned creature for the target, then compares its grade with the jobLevel that
	/// GameRule decodes from the target ID. A higher grade clears at any level, an equal grade
	/// needs a level of at least clearValue01, and a lower grade never clears. For example, with
	/// jobLevel 2 and target level 10: grade 3 clears at level 1, grade 2 fails at level 9 and
	/// clears at level 10.
	/// </summary>
	public override bool IsAleadyCleared()
	{
		int targetHeroID = questSubTable.clearValue02;
		int targetHeroLevel = questSubTable.clearValue01;
		
		// A null result means no matching creature is owned, so the goal cannot be met yet.
		InventoryCreatureData serverHeroInfo = InventoryCreatureManager.instance.GetItemAsSameCreature(targetHeroID);
		if(serverHeroInfo == null)
			return false;

		GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering(targetHeroID);
		if(numberingInfo.jobLevel < serverHeroInfo.grade)
			return true;

		if(numberingInfo.jobLevel == serverHeroInfo.grade) {
			if( targetHeroLevel <= serverHeroInfo.level )
				return true;
			return false;
		}
		
		return false;
	}
	
	public override bool IsCleared(object parameter)
	{
		// Unlike IsAleadyCleared, grade plays no part here. The payload's dataId must equal the
		// target exactly, and its level must be at least clearValue01.
		InventoryCreatureData newHeroInfo = parameter as InventoryCreatureData;
		if( newHeroInfo == null)
			return false;
		
		int targetHeroID = questSubTable.clearValue02;
		int targetHeroLevel = questSubTable.clearValue01;
		
		// 타겟 히로인지 체크
		if( targetHeroID != newHeroInfo.dataId )
			return false;
		
		// 타겟레벨보다 낮은 레벨인 경우
		if( newHeroInfo.level < targetHeroLevel )
			return false;
		
		return true;
	}
}

/// <summary>
/// Same goal and same IsAleadyCleared rule as the inventory-only variant, but IsCleared also
/// accepts a server CreatureInfo record.
/// </summary>
public class HeroGetOrLevelUpCondition : GuideQuestClearCondition
{
	public HeroGetOrLevelUpCondition(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
	}

	/// <summary>
	/// Grade above the target's jobLevel clears, equal grade needs the level, and lower grade
	/// fails, exactly as in HeroGetOrLevelUpConditionWithInventory.
	/// </summary>
	public override bool IsAleadyCleared()
	{
		int targetHeroID = questSubTable.clearValue02;
		int targetHeroLevel = questSubTable.clearValue01;

		InventoryCreatureData serverHeroInfo = InventoryCreatureManager.instance.GetItemAsSameCreature(targetHeroID);
		if(serverHeroInfo == null)
			return false;

		GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering(targetHeroID);
		if(numberingInfo.jobLevel < serverHeroInfo.grade)
			return true;
		
		if(numberingInfo.jobLevel == serverHeroInfo.grade) {
			if( targetHeroLevel <= serverHeroInfo.level )
				return true;
			return false;
		}
		
		return false;
	}

	/// <summary>
	/// Tries CreatureInfo first, then InventoryCreatureData. A null payload or any other type falls
	/// through to false.
	/// </summary>
	public override bool IsCleared(object parameter)
	{
		// BlacksmithActivityPanel에서 획득이나 합체 연출이 없는 경우 서버로 부터 CreatureInfo를 가져네와서 클리어 조건을 확인한다.
		{
			CreatureInfo creature = parameter as CreatureInfo;
			if( creature != null )
				return ClearCheckByCreatureInfo(creature);

		}

		// 합체, 획득후 연출이 있는 경우 InventoryCreatureData를 가지고 클리어 조건을 확인한다.
		{
			InventoryCreatureData creature = parameter as InventoryCreatureData;
			if( creature != null )
				return ClearCheckByInventoryCreatureData(creature);		
		}
			
		return false;
	}

	/// <summary>
	/// Exact data ID match plus a level of at least the target, with no grade check.
	/// </summary>
	bool ClearCheckByInventoryCreatureData(InventoryCreatureData invenCreature)
	{
		int targetHeroID = questSubTable.clearValue02;
		int targetHeroLevel = questSubTable.clearValue01;

		// 타겟 히로인지 체크
		int dataID = invenCreature.dataId;
		if( targetHeroID != dataID )
			return false;

		// 타겟레벨보다 낮은 레벨인 경우
		if( invenCreature.level < targetHeroLevel )
			return false;

		return true;
	}

	/// <summary>
	/// The server record's creature code goes through DataFunc.ConvertHexU32 to get the numeric
	/// form the quest table stores. crs_level is cast to int before the level comparison.
	/// </summary>
	bool ClearCheckByCreatureInfo(CreatureInfo reward_creature)
	{
		int targetHeroID = questSubTable.clearValue02;
		int targetHeroLevel = questSubTable.clearValue01;

		// 타겟 히로인지 체크
		int dataID = DataFunc.ConvertHexU32(reward_creature.crs_code);
		if( targetHeroID != dataID )
			return false;
		
		// 타겟레벨보다 낮은 레벨인 경우
		if( (int)reward_creature.crs_level < targetHeroLevel )
			return false;
		
		return true;
	}
}

/// <summary>
/// Skill level goal: clearValue01 is the required skill level, and clearValue02 is an optional
/// creature that narrows the check to one owned creature.
/// </summary>
public class CheckSkillLevelCondition : GuideQuestClearCondition
{
	public CheckSkillLevelCondition(LobbyQuestSub questSubTable) : base(questSubTable)
	{
		
	}
	
	/// <summary>
	/// An invalid creature value means any owned creature may satisfy the skill level.
	/// </summary>
	public override bool IsAleadyCleared()
	{
		int questSkillLevel = questSubTable.clearValue01;
		int questCreatureId = questSubTable.clearValue02;

		if(Global.IsInvalidValue(questCreatureId)){
			return CheckSkillLevel(questSkillLevel);
		}

		return CheckTargetSkillLevel(questSkillLevel, questCreatureId);
	}
	
	/// <summary>
	/// Walks every owned creature and its skill indices 0 to 4, skipping empty slots. Returns true
	/// at the first skill whose base level from GameRule reaches the target. An empty inventory
	/// returns false.
	/// </summary>
	private bool CheckSkillLevel(int questSkillLevel)
	{
		SkillData skillData;
		
		foreach(InventoryCreatureData creatureData in InventoryCreatureManager.instance.creatureItems)
		{
			for(int skillNum = 0 ; skillNum < 5 ; skillNum++)
			{
				skillData = SkillDataManager.GetDataAtIndexInCreatureData( creatureData.data, skillNum );
				
				if(skillData == null)
					continue;
				
				int skillLevel = GameRule.instance.GetSkillBaseLevel( skillData, creatureData);
				
				if(skillLevel >= questSkillLevel)
					return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Same five-slot scan, but limited to the one creature found for questCreatureId. If no such
	/// creature is owned, the result is false.
	/// </summary>
	private bool CheckTargetSkillLevel(int questSkillLevel, int questCreatureId)
	{
		InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(questCreatureId);
		if(creatureData == null){
			return false;
		}

		SkillData skillData = null;

		for(int skillNum = 0 ; skillNum < 5 ; skillNum++)
		{
			skillData = SkillDataManager.GetDataAtIndexInCreatureData( creatureData.data, skillNum );
			
			if(skillData == null)
				continue;
			
			int skillLevel = GameRule.instance.GetSkillBaseLevel( skillData, creatureData);
			
			if(skillLevel >= questSkillLevel)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Judges a server CreatureInfo. When a creature target is set, the converted crs_code must
	/// count as the same creature under GameRule.IsSameCreature. After that, any of the four skill
	/// levels or the passive level reaching clearValue01 clears. For example, with target 3, skill
	/// levels 1, 2, 1, 1 and passive 3, the passive alone clears it.
	/// </summary>
	public override bool IsCleared(object parameter)
	{
		CreatureInfo reward_creature = parameter as CreatureInfo;
		
		if(reward_creature == null)
			return false;
		
		int questSkillLevel = questSubTable.clearValue01;
		int questCreatureId = questSubTable.clearValue02;
		
		if(Global.IsValidValue(questCreatureId))
		{
			int rewardCrsCode = DataFunc.ConvertHexU32(reward_creature.crs_code);
			if(! GameRule.IsSameCreature(rewardCrsCode, questCreatureId))
				return false;
		}
		
		if(reward_creature.skill_level_01 >= questSkillLevel || reward_creature.skill_level_02 >= questSkillLevel ||
		   reward_creature.skill_level_03 >= questSkillLevel || reward_creature.skill_level_04 >= questSkillLevel ||
		   reward_creature.passive_level >= questSkillLevel)
			return true;
		
		return false;
	}
}

/// <summary>
/// Equipment disassembly goal, which is never cleared in advance.
/// </summary>
public class EquipDisassembleClearCondition : GuideQuestClearCondition
{
	public EquipDisassembleClearCondition(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
	}
	
	public override bool IsAleadyCleared()
	{
		return false;
	}
	
	public override bool IsCleared(object parameter)
	{
		List<DisassembleReward> disassembleRewards = parameter as List<DisassembleReward>;
		
		if(disassembleRewards == null)
			return false;
		
		int questEquip = questSubTable.clearValue02;
		
		// With no target equipment, any non-null reward list clears, including an empty one.
		if(Global.IsInvalidValue(questEquip))
		{
			return true;
		}
		
		// Each reward's equip_idx is resolved through the equipment inventory. Entries no longer
		// found there are skipped, and the first whose data ID equals the target clears.
		foreach(DisassembleReward one in disassembleRewards)
		{
			InventoryEquipmentData equipmentData = InventoryEquipmentManager.instance.GetItem(one.equip_idx);
			if(equipmentData == null)
				continue;
			
			if(questEquip == equipmentData.dataId)
				return true;
		}
		
		return false;
	}
}



/// <summary>
/// Clears when the finished dungeon's regionId equals one of three region constants built by
/// DataFunc.ConverHexToDec. It is never cleared in advance.
/// </summary>
public class CoCoDungeonClearCondition : GuideQuestClearCondition
{
	public CoCoDungeonClearCondition(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
	}
	
	public override bool IsAleadyCleared()
	{
		return false;
	}
	
	public override bool IsCleared(object parameter)
	{
		DungeonData dungeonData = parameter as DungeonData;
		
		if(dungeonData == null)
			return false;
		
		if(dungeonData.regionId == DataFunc.ConverHexToDec(700) ||
		   dungeonData.regionId == DataFunc.ConverHexToDec(701) ||
		   dungeonData.regionId == DataFunc.ConverHexToDec(702) )
			return true;
		
		return false;
	}
}

/// <summary>
/// Same dungeon-region test as CoCoDungeonClearCondition, against a different set of three
/// converted region constants.
/// </summary>
public class RebirthDungeonClearCondition : GuideQuestClearCondition
{
	public RebirthDungeonClearCondition(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
	}
	
	public override bool IsAleadyCleared()
	{
		return false;
	}
	
	public override bool IsCleared(object parameter)
	{
		DungeonData dungeonData = parameter as DungeonData;
		
		if(dungeonData == null)
			return false;
		
		if(dungeonData.regionId == DataFunc.ConverHexToDec(703) ||
		   dungeonData.regionId == DataFunc.ConverHexToDec(704) ||
		   dungeonData.regionId == DataFunc.ConverHexToDec(705) )
			return true;
		
		return false;
	}
}

/// <summary>
/// Accepts the four smelt regions named in GameDefs plus one further converted region constant.
/// </summary>
public class SmeltDungeonClearCondition : GuideQuestClearCondition
{
	public SmeltDungeonClearCondition(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
	}
	
	public override bool IsAleadyCleared()
	{
		return false;
	}
	
	public override bool IsCleared(object parameter)
	{
		DungeonData dungeonData = parameter as DungeonData;
		
		if(dungeonData == null)
			return false;
		
		if(dungeonData.regionId == GameDefs.RegionSmeltWeapon ||
		   dungeonData.regionId == GameDefs.RegionSmeltShield ||
		   dungeonData.regionId == GameDefs.RegionSmeltAccessary ||
		   dungeonData.regionId == GameDefs.RegionSmelt  ||
		   dungeonData.regionId ==  DataFunc.ConverHexToDec(711))
			return true;
		
		return false;
	}
}

/// <summary>
/// Equip goal, with clearValue02 as an optional equipment data ID.
/// </summary>
public class SetEquipmentClearCondition : GuideQuestClearCondition
{
	public SetEquipmentClearCondition(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
	}
	
	/// <summary>
	/// Without a target, having any item in usedItems clears. With a target, some used item must
	/// carry that data ID.
	/// </summary>
	public override bool IsAleadyCleared()
	{
		int targetEquipID = questSubTable.clearValue02;
		if(Global.IsInvalidValue(targetEquipID))
		{
			if(InventoryEquipmentManager.instance.usedItems.Count > 0)
				return true;
			else
				return false;
		}
		
		foreach(InventoryEquipmentData item in InventoryEquipmentManager.instance.usedItems)
		{
			if(Global.IsValidValue(targetEquipID) && item.dataId == targetEquipID)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Walks the server's equip records and skips those whose equip_idx is not in the inventory.
	/// Only an equip_state of "E" counts, compared after upper-casing, so "e" counts as well. With
	/// no target the first such record clears; otherwise its item's data ID must match.
	/// </summary>
	public override bool IsCleared(object parameter)
	{
		List<EquipEquipmentInfo> list = parameter as List<EquipEquipmentInfo>;
		
		if(list == null)
			return false;
		
		int targetEquipID = questSubTable.clearValue02;
		
		foreach(EquipEquipmentInfo one in list)
		{
			InventoryEquipmentData equipmentData = InventoryEquipmentManager.instance.GetItem(one.equip_idx);
			if(equipmentData == null)
				continue;
			
			InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(one.crs_idx);
			
			string state = one.equip_state.ToUpper();
			if(state.Equals("E"))
			{
				// 0 = none
				if(Global.IsInvalidValue(targetEquipID)) 
				{
					return true;
				}
				
				// 1보다 크면 장비 ID 일치할 때
				if(targetEquipID == equipmentData.dataId)
				{
					return true;
				}
			}
		}
		
		return false;
	}
}

/// <summary>
/// Scenario dungeon goal where clearValue02 is the dungeon ID.
/// </summary>
public class SenarioDungeonClearCondition : GuideQuestClearCondition
{
	public SenarioDungeonClearCondition(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
		
	}
	
	/// <summary>
	/// Asks DungeonManager whether the target dungeon is recorded as cleared.
	/// </summary>
	public override bool IsAleadyCleared()
	{
		int targetDungeonID = questSubTable.clearValue02;
		
		bool bIsClear = DungeonManager.instance.isClearDungeon(targetDungeonID, false);
		
		return bIsClear;
	}

	public override bool IsCleared(object parameter)
	{
		// The payload must be a boxed int dungeon ID. The unboxing cast throws on null or any
		// other type instead of returning false.
		int serverDungeonID  = (int)parameter;
		
		int targetDungeonID = questSubTable.clearValue02;
		
		if(targetDungeonID ==serverDungeonID)
		{
			return true;
		}

		return false;
	}
}

/// <summary>
/// Sub-scenario goal; clearValue02 optionally names one sub-scenario index.
/// </summary>
public class CheckTheStoryContidion : GuideQuestClearCondition
{
	public CheckTheStoryContidion(LobbyQuestSub questSubTable) : base(questSubTable) {
	}

	/// <summary>
	/// With a target, requires that sub-scenario's reward to have been received. Otherwise a reward
	/// from any sub-scenario suffices.
	/// </summary>
	public override bool IsAleadyCleared() {
		if(Global.IsValidValue(questSubTable.clearValue02)){
			return SubScenarioClearManager.instance.IsSubScenarioGetReward(questSubTable.clearValue02);
		}

		return SubScenarioClearManager.instance.GetRewardAnySubScenario();
	}

	/// <summary>
	/// Needs a boxed int index. No target clears at once. A matching index clears only if
	/// SubScenarioClearManager also reports that sub-scenario clear.
	/// </summary>
	public override bool IsCleared(object parameter){
		int subScenarioIndex = (int)parameter;
		
		int questSubScenarioIndex = questSubTable.clearValue02;

		if(Global.IsInvalidValue(questSubScenarioIndex)){
			return true;
		}
		
		if( questSubScenarioIndex == subScenarioIndex ){
			return SubScenarioClearManager.instance.IsSubScenarioClear(subScenarioIndex);
		}
		
		return false;
	}
}

/// <summary>
/// Costume viewing goal. The boxed int creature ID is compared with GameRule.IsSameCreature rather
/// than plain equality, and any ID passes when clearValue02 is invalid.
/// </summary>
public class ShowCostumeContidion : GuideQuestClearCondition
{
	public ShowCostumeContidion(LobbyQuestSub questSubTable) : base(questSubTable)
	{
		
	}
	
	public override bool IsAleadyCleared()
	{
		return false;
	}
	
	public override bool IsCleared(object parameter)
	{
		int creatureId = (int)parameter;

		int questCreatureId = questSubTable.clearValue02;

		if(Global.IsInvalidValue(questCreatureId)){
			return true;
		}
		
		return GameRule.IsSameCreature(questCreatureId, creatureId);
	}
}

/// <summary>
/// Generic ID goal: the boxed int payload must equal clearValue02 exactly, unless clearValue02 is
/// invalid.
/// </summary>
public class CheckIdOnlyContidion : GuideQuestClearCondition
{
	public CheckIdOnlyContidion(LobbyQuestSub questSubTable) : base(questSubTable)
	{
		
	}
	
	public override bool IsAleadyCleared()
	{
		return false;
	}
	
	public override bool IsCleared(object parameter)
	{
		int id = (int)parameter;

		int clearValue02 = questSubTable.clearValue02;
		if(Global.IsInvalidValue(clearValue02)){
			// no check
			return true;
		}

		return (clearValue02 == id);
	}
}

public class BuyShopItemClearCondition : GuideQuestClearCondition
{
	public BuyShopItemClearCondition(LobbyQuestSub questSubTable) : base(questSubTable)
	{
		
	}
	
	public override bool IsAleadyCleared()
	{
		return false;
	}
	
	/// <summary>
	/// A valid clearValue01 means a category target and takes precedence. Only the item category is
	/// compared and clearValue02 is ignored. Otherwise, an invalid clearValue02 or a matching
	/// shopId clears.
	/// </summary>
	public override bool IsCleared(object parameter)
	{
		ShopData shopData = parameter as ShopData;
		
		if(shopData == null)
			return false;
		
		// Category를 판매한 경우			
		if(Global.IsValidValue(questSubTable.clearValue01))
		{
			if(questSubTable.clearValue01 == shopData.itemCategory)
				return true;
			
			return false;
		}
		
		// ShpID와 클리어 ShopID가 같거나 클리어 shopID가 없는 경우
		if(Global.IsInvalidValue(questSubTable.clearValue02) || questSubTable.clearValue02 == shopData.shopId)
			return true;
		
		return false;
	}
}

/// <summary>
/// IsAleadyCleared compares the expedition level with clearValue01. IsCleared instead applies the
/// shop rule, expecting ShopData and comparing shopId with clearValue02.
/// </summary>
public class ExpeditionLevelCondition : GuideQuestClearCondition
{
	public ExpeditionLevelCondition(LobbyQuestSub questSubTable) : base(questSubTable)
	{

	}

	public override bool IsAleadyCleared()
	{
		int clearValue01 = questSubTable.clearValue01;
		
		return ExpeditionManager.instance.expeditionLevel >= clearValue01;
	}
	
	public override bool IsCleared(object parameter)
	{
		ShopData shopData = parameter as ShopData;
		
		if(shopData == null)
			return false;
		
		// ShpID와 클리어 ShopID가 같거나 클리어 shopID가 없는 경우
		if(Global.IsInvalidValue(questSubTable.clearValue02) || questSubTable.clearValue02 == shopData.shopId)
			return true;
		
		return false;
	}
}
//-----------------------------------

public abstract class GuideQuestClearCondition
{
	/// <summary>
	/// The quest sub row that every condition reads its targets from, assigned once by the
	/// constructor.
	/// </summary>
	protected LobbyQuestSub questSubTable;
	
	/// <summary>
	/// Checks current state, with no event, to see whether the goal is already met.
	/// </summary>
	public abstract bool IsAleadyCleared();
	
	/// <summary>
	/// Judges one event payload; each subclass expects its own payload type.
	/// </summary>
	public abstract bool IsCleared(object parameter);
	
	public GuideQuestClearCondition(LobbyQuestSub questSubTable)
	{
		this.questSubTable = questSubTable;
	}
}

/// <summary>
/// Never cleared in advance, but any event clears it.
/// </summary>
public class NoCondition : GuideQuestClearCondition
{
	public NoCondition(LobbyQuestSub questSubTable) : base(questSubTable) { }
	
	public override bool IsAleadyCleared() {
		return false;
	}
	
	public override bool IsCleared(object parameter) {
		return true;
	}
}

/// <summary>
/// Reports cleared both in advance and on any event.
/// </summary>
public class ClearAllSubQuestCondition : GuideQuestClearCondition
{
	public ClearAllSubQuestCondition(LobbyQuestSub questSubTable) : base(questSubTable) { }
	
	public override bool IsAleadyCleared() {
		return true;
	}
	
	public override bool IsCleared(object parameter) {
		return true;
	}
}

/// <summary>
/// Cleared in advance when any owned creature has a skill whose base level is at least
/// clearValue01, using the same scan as CheckSkillLevelCondition.CheckSkillLevel. Any event clears
/// it.
/// </summary>
public class DoSkillLevelUpCondition : GuideQuestClearCondition
{
	public DoSkillLevelUpCondition(LobbyQuestSub questSubTable) : base(questSubTable) { }
	
	public override bool IsAleadyCleared()  {
		
		int questSkillLevel = questSubTable.clearValue01;
		
		SkillData skillData;
		
		foreach(InventoryCreatureData creatureData in InventoryCreatureManager.instance.creatureItems)
		{
			for(int skillNum = 0 ; skillNum < 5 ; skillNum++)
			{
				skillData = SkillDataManager.GetDataAtIndexInCreatureData( creatureData.data, skillNum );
				
				if(skillData == null)
					continue;
				
				int skillLevel = GameRule.instance.GetSkillBaseLevel( skillData, creatureData);
				
				if(skillLevel >= questSkillLevel)
					return true;
			}
		}
		
		return false;
	}
	
	public override bool IsCleared(object parameter) {
		return true;
	}
}

/// <summary>
/// Cleared in advance when any of four fixed hero IDs is owned with a skill whose base level is
/// above 1. Owned heroes are checked in array order, and missing heroes are skipped. Any event
/// clears it.
/// </summary>
public class DoGeneCultureCondition : GuideQuestClearCondition
{
	public DoGeneCultureCondition(LobbyQuestSub questSubTable) : base(questSubTable) { 
	}

	public override bool IsAleadyCleared()  {

		int[] heroIds = {1245201, 1179681, 1114241, 1114705};

		foreach(int heroId in heroIds){
			InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(heroId);

			if(creatureData == null){
				continue;
			}

			for(int skillNum = 0 ; skillNum < 5 ; skillNum++){
				SkillData skillData = SkillDataManager.GetDataAtIndexInCreatureData( creatureData.data, skillNum );
				
				if(skillData == null){
					continue;
				}
				
				int skillLevel = GameRule.instance.GetSkillBaseLevel( skillData, creatureData);

				// 배양 완료시 기본 레벨이 레벨업 된다.
				if(skillLevel  > 1){
					return true;
				}
			}
		}

		return false;
	}
	
	public override bool IsCleared(object parameter) {
		return true;
	}
}

/// <summary>
/// Lord mastery goal: clearValue02 is the mastery type and clearValue01 the required level.
/// </summary>
public class LordMasteryLevelUpCondition : GuideQuestClearCondition
{
	public LordMasteryLevelUpCondition(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
	}
	
	public override bool IsAleadyCleared()
	{
		return LordMasteryLevelCleared();
	}
	
	/// <summary>
	/// An invalid type clears without a lookup. Otherwise the payload is ignored and the current
	/// mastery level is checked again.
	/// </summary>
	public override bool IsCleared(object parameter)
	{
		int lordMasteryType = questSubTable.clearValue02;
		if(Global.IsInvalidValue(lordMasteryType))
			return true;
		
		return LordMasteryLevelCleared();	
	}
	
	
	private bool LordMasteryLevelCleared()
	{
		int lordMasteryType = questSubTable.clearValue02;
		int lordMasteryLevel = questSubTable.clearValue01;
		
		// A null mastery for the type counts as not cleared.
		LordMastery lordMastery = LordUserManager.instance.lordData.lordMasteryPower.GetMastery( lordMasteryType );
		
		if(lordMastery != null  && lordMastery.masteryLevel >= lordMasteryLevel)
		{
			return true;
		}
		
		return false;
	}
}

/// <summary>
/// Cleared in advance when the guild user info holds a guildInfo; any event clears it.
/// </summary>
public class JoinGuildCondition : GuideQuestClearCondition
{
	public JoinGuildCondition(LobbyQuestSub questSubTable) : base(questSubTable) 
	{
	}
	
	public override bool IsAleadyCleared()
	{
		if(GuildSystemManager.instance.guilduserinfo.guildInfo != null)
			return true;
		
		return false;
	}
	
	public override bool IsCleared(object parameter)
	{
		return true;
	}
}
