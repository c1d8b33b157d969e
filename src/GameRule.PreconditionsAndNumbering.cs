/*
 * Decides at which update timing each status effect's precondition may be checked, checks a small
 * set of caster-only preconditions for bonus effects, and splits creature and monster ids into
 * their fields and packs them back. Every creature comparison here goes through
 * GetCreatureNumbering and then CreatureNumberingInfo.IsSameCreature. Bonus preconditions,
 * hide-table lookups and IsSameCreature therefore share one rule: group and numbering must be
 * equal, job must be equal unless one side is Max, and grade is ignored. The file also pushes a
 * caster's stigma count to the Player0 and Opponent0 camps and picks the lord data whose bonuses
 * apply to a creature.
 */
using UnityEngine;
using System.Security.Cryptography;

public partial class GameRule : MonoBehaviour {

	/// <summary>
	/// 해당 효과가 지금 실행크평 하는지 판단하여 반환
	/// </summary>
	public static bool IsRightPreconditionCheckTiming(StatusEffect statusEffect, UpdatingInvocationTiming callingTimeType)
	{

		// A null effect is never checked, whatever the timing.
		if (statusEffect == null) {
			return false;
		}

		// An effect without table data is likewise never checked.
		if (statusEffect.statusEffectData == null) {
			return false;
		}
		
		
		// The precondition is stored as a raw number and cast here. A value with no case below
		// reaches the final return false, so a new condition type is never checked at any timing
		// until it is added to this switch.
		switch((EffectConditionType)statusEffect.statusEffectData.precondition)
		{
		// An unconditioned effect passes for every timing, so it is checked on every call.
		case EffectConditionType.None:
			return true;
		case EffectConditionType.CasterHpIsLessThan:
		case EffectConditionType.CasterHpIsGreaterThan:
		case EffectConditionType.TargetHpIsLessThan:
		case EffectConditionType.TargetHpIsGreaterThan:
		case EffectConditionType.TargetHasDot:
		case EffectConditionType.TargetHasWeakness:
		case EffectConditionType.TargetHasMoveDown:
		case EffectConditionType.TargetHasStun:
		case EffectConditionType.TargetJobTypeIsRock:
		case EffectConditionType.TargetJobTypeIsScissors:
		case EffectConditionType.TargetJobTypeIsPaper:
		case EffectConditionType.IfIsAllyInEffectRange:
		case EffectConditionType.IfIsTargetAlly:
			{
				// State-style conditions such as HP, debuffs or job are checked only on Update,
				// not when counters change.
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.PerKillEnemy:
		case EffectConditionType.PerAllyKilled:
		case EffectConditionType.PerMyselfAttacked:
		case EffectConditionType.PerDoCoopPlay:
			{
				// Per-event counters are checked only at ConditionCount timing.
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.ScissorsMemeberIsGreaterThan:
		case EffectConditionType.RockMemeberIsGreaterThan:
		case EffectConditionType.PaperMemeberIsGreaterThan:
		case EffectConditionType.PlainMemeberIsGreaterThan:
		case EffectConditionType.WaterMemeberIsGreaterThan:
		case EffectConditionType.SwampMemeberIsGreaterThan:
		case EffectConditionType.GlacierMemeberIsGreaterThan:
		case EffectConditionType.ThornbushMemeberIsGreaterThan:
		case EffectConditionType.LavaMemeberIsGreaterThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.CasterApIsLessThan:
		case EffectConditionType.CasterApIsGreaterThan:
		case EffectConditionType.CasterDrIsLessThan:
		case EffectConditionType.CasterDrIsGreaterThan:
		case EffectConditionType.CasterMpIsLessThan:
		case EffectConditionType.CasterMpIsGreaterThan:
		case EffectConditionType.CasterCrIsLessThan:
		case EffectConditionType.CasterCrIsGreaterThan:
		case EffectConditionType.CasterMrIsLessThan:
		case EffectConditionType.CasterMrIsGreaterThan:
		case EffectConditionType.CasterBuffCountIsGreaterThan:
		case EffectConditionType.TargetDebuffCountIsGreaterThan:
		case EffectConditionType.TargetBuffDebuffCountIsGreaterThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.CasterNearEnermyCountInSquare1IsGreaterThan:
		case EffectConditionType.CasterNearAllyCountInNormal1IsGreaterThan:
			{
				// Counts of nearby units are checked only when the surroundings change
				// (EnvironmentChanged).
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.PerCastSkillToAnyone:
		case EffectConditionType.PerCastSkillToEnermy:
		case EffectConditionType.PerCastSkillToAlly:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.TargetHasNoAttack:
		case EffectConditionType.TargetHasConfusion:
		case EffectConditionType.TargetHasCharmed:
		case EffectConditionType.TargetHasAgrro:
		case EffectConditionType.CasterHasDot:
		case EffectConditionType.CasterHasWeakness:
		case EffectConditionType.CasterHasMoveDown:
		case EffectConditionType.CasterHasStun:
		case EffectConditionType.CasterHasNoAttack:
		case EffectConditionType.CasterHasConfusion:
		case EffectConditionType.CasterHasCharmed:
		case EffectConditionType.CasterHasAgrro:
		case EffectConditionType.CasterHasCrDown:
		case EffectConditionType.CasterBuffDebuffCountIsGreaterThan:
		case EffectConditionType.TargetDrIsLessThan:
		case EffectConditionType.TargetDrIsGreaterThan:
		case EffectConditionType.CasterCombatTypeIsBalance:
		case EffectConditionType.CasterCombatTypeIsOffense:
		case EffectConditionType.CasterCombatTypeIsDefense:
		case EffectConditionType.CasterCombatTypeIsScope:
		case EffectConditionType.CasterCombatTypeIsSupport:
		case EffectConditionType.CasterJobTypeIsRock:
		case EffectConditionType.CasterJobTypeIsScissors:
		case EffectConditionType.CasterJobTypeIsPaper:
		case EffectConditionType.TargetMonsterTypeIsNotBoss:
		case EffectConditionType.TargetMonsterTypeIsBoss:
		case EffectConditionType.CasterAllyCountIsGreaterThan:
		case EffectConditionType.CasterAllyCountIsLessThan:
		case EffectConditionType.IsEqualRegionType:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.PerEndTurn:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.IsTargetPenetrated:
		case EffectConditionType.CasterChargeCountIsGreaterThan:
		case EffectConditionType.CasterCastingWithCoop:
		case EffectConditionType.CasterCastingWithIntimacyCoop:
		case EffectConditionType.TargetHasSleep:
		case EffectConditionType.TargetHasProvoked:
		case EffectConditionType.TargetHasProtection:
		case EffectConditionType.CasterWithoutMoving:
		case EffectConditionType.TargetHasHotHeal:
		case EffectConditionType.CooperationBelow:
		case EffectConditionType.CooperationCount:
		case EffectConditionType.CooperationOver:
		case EffectConditionType.Caster_Sleep:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.PerDoDespell:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.CastingAffectedTargetIsGTE:
		case EffectConditionType.CastingAffectedTargetIsLT:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.PerAllyStandOnBlackTile:
		case EffectConditionType.PerAllyStandOnWhiteTile:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.ActiveSkillCastTargetMonsterTypeIsNotBoss:
		case EffectConditionType.ActiveSkillCastTargetMonsterTypeIsBoss:
			{
				// Conditions on the active skill's target are checked only during the caster's own
				// active-skill cast.
				return (callingTimeType == UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForCaster);
			}
		case EffectConditionType.CasterHasDefenseStance:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.PerLossHP:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.CurrentTurnIsMultiple:
		case EffectConditionType.CurrentTurnIsOdd:
			{
				// Turn-number conditions are checked only at the start of a turn, so they are
				// judged once per turn.
				return (callingTimeType == UpdatingInvocationTiming.StartTurn);
			}
		case EffectConditionType.ActivateNearCastInNormal:
		case EffectConditionType.ActivateNearCastInSquare:
			{
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.TargetHasDummyFx:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.PerDodgeMySelf:
		case EffectConditionType.PerDodgeTarget:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.CasterCreature:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.TargetHasDecreaseHealRate:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.CasterNearAllyCountInSquare1IsGreaterThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.CasterHasProvoked:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.CasterDGRIsGreaterThan:
		case EffectConditionType.CasterDGRIsLessThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.CasterNearTargetCountInSquare1IsGreaterThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.ActiveSkillOpponentTargetHpIsLessThan:
		case EffectConditionType.ActiveSkillOpponentTargetHpIsGreaterThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForCaster);
			}
		case EffectConditionType.MovingCountGreaterThan:
		case EffectConditionType.TargetDistGreaterThan:
		case EffectConditionType.TargetDistLessThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForCaster);
			}
		case EffectConditionType.ForGuildRaidScissorsMemeberIsGreaterThan:
		case EffectConditionType.ForGuildRaidRockMemeberIsGreaterThan:
		case EffectConditionType.ForGuildRaidPaperMemeberIsGreaterThan:
			{
				// Guild-raid member counts are checked only at Cast.
				return (callingTimeType == UpdatingInvocationTiming.Cast);
			}
		case EffectConditionType.TargetHasDRDownConst:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.CasterOnTile:
		case EffectConditionType.TargetOnTile:
			{
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.TargetCombatTypeIsDefense:
		case EffectConditionType.TargetCombatTypeIsOffense:
		case EffectConditionType.TargetCombatTypeIsBalance:
		case EffectConditionType.TargetCombatTypeIsScope:
		case EffectConditionType.TargetCombatTypeIsSupport:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.AllyCombatTypeDefenseCountIsGreaterThan:
		case EffectConditionType.AllyCombatTypeOffenseCountIsGreaterThan:
		case EffectConditionType.AllyCombatTypeBalanceCountIsGreaterThan:
		case EffectConditionType.AllyCombatTypeScopeCountIsGreaterThan:
		case EffectConditionType.AllyCombatTypeSupportCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeDefenseCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeOffenseCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeBalanceCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeScopeCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeSupportCountIsGreaterThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.PartyMemberIdOnlyPlayerParty:
			{
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.StartPartyMemberIdOnlyPlayerParty:
			{
				return (callingTimeType == UpdatingInvocationTiming.Cast);
			}
		case EffectConditionType.CasterNearEnermyCountInSquare1IsLessThanOrEqual:
			{
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.CurrentPhaseTurnIsMultiple:
		case EffectConditionType.CurrentPhaseTurnIsOdd:
			{
				// Phase-turn conditions use StartPhaseTurn, not StartTurn.
				return (callingTimeType == UpdatingInvocationTiming.StartPhaseTurn);
			}
		case EffectConditionType.AttackedWithCastingTargetCountIsGTE:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.TargetTurnOnly:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.EnemyHpIsLessThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.Cast);
			}
		case EffectConditionType.CheckTurn:
			{
				return (callingTimeType == UpdatingInvocationTiming.StartPhaseTurn);
			}
		case EffectConditionType.PerEndTurn2:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.TargetHasSeal:
		case EffectConditionType.TargetHasCurse:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.TargetHasLordSkill:
		case EffectConditionType.CasterHasLordSkill:
		case EffectConditionType.IsEqualRegionType2:
		case EffectConditionType.TargetHPIsGreaterThanCaster:
		case EffectConditionType.TargetCreature:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.StigmaCount:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.PartyMemberIdOwnParty:
			{
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.TargetTurnEndOnAnotherTile:
			{
				// Ending on another tile can only be judged once the turn ends, so this is checked
				// only at EndTurn.
				return (callingTimeType == UpdatingInvocationTiming.EndTurn);
			}
		case EffectConditionType.SkillUseAnotherSkill:
		case EffectConditionType.TargetMrIsLessThan:
		case EffectConditionType.TragetMrIsMoreThan:
			{
				return (callingTimeType == UpdatingInvocationTiming.Cast);
			}
		case EffectConditionType.CasterTurnEndOnAnotherTile:
			{
				return (callingTimeType == UpdatingInvocationTiming.EndTurn);
			}
		case EffectConditionType.CasterTurnOnly:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.CasterHasSameOrMoreDummyFxCount:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.TargetCriticalDebuffed:
		case EffectConditionType.TargetAPDebuffed:
			{
				return (callingTimeType == UpdatingInvocationTiming.Cast);
			}
		case EffectConditionType.CasterCarBelow:
		case EffectConditionType.CasterCarMore:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}

		case EffectConditionType.UntilMoveStop:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.StigmaCount2:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.CasterNearEnermyCountInNormalNRangeMore:
		case EffectConditionType.CasterNearAllyCountInNormalNRangeMore:
		case EffectConditionType.CasterNearAllyCountInSquareNRangeBelow:
			{
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.RemainTurnCountSameOrBelow:
			{
				return (callingTimeType == UpdatingInvocationTiming.StartPhaseTurn);
			}
		case EffectConditionType.CasterHasDecreaseHealRate:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.TargetApUpperCasterForStatusEffect:
		case EffectConditionType.TargetApLowerCasterForStatusEffect:
			{
				// These two use the target-side active-skill timing; the nearby HP and DR
				// comparisons use the caster-side timing.
				return (callingTimeType == UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForTarget);
			}
		case EffectConditionType.TargetHpUpperCaster:
		case EffectConditionType.TargetHpLowerCaster:
		case EffectConditionType.TargetDrIsLessThanInCasting:
		case EffectConditionType.TargetDrIsGreaterThanInCasting:
			{
				return (callingTimeType == UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForCaster);
			}
		case EffectConditionType.NotCasterOnTile:
		case EffectConditionType.NotTargetOnTile:
		case EffectConditionType.CasterNearEnemyCountInSquareNRangeMore:
		case EffectConditionType.CasterNearEnemyCountInSquareNRangeBelow:
			{
				return (callingTimeType == UpdatingInvocationTiming.EnvironmentChanged);
			}
		case EffectConditionType.TargetHasBurn:
		case EffectConditionType.TargetHasFatalInjury:
		case EffectConditionType.TargetHasOverload:
		case EffectConditionType.CasterHasBurn:
		case EffectConditionType.CasterHasFatalInjury:
		case EffectConditionType.CasterHasOverload:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
		case EffectConditionType.TargetHasBloodCurseDebuff:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}
			
			
		case EffectConditionType.StartAllyCount:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.Count_equip_quality:
			{
				return (callingTimeType == UpdatingInvocationTiming.ConditionCount);
			}
		case EffectConditionType.SkillUseSameSkill:
			{
				return (callingTimeType == UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForCaster);
			}
		case EffectConditionType.Caster_Double_attack:
			{
				return (callingTimeType == UpdatingInvocationTiming.Update);
			}			
		}
		
		// Reached only by precondition values with no case above.
		return false;
	}
	
	#region CreatureSameComparer_And_EffectCondition
	/// <summary>
	/// 캐릭터 넘버링 비교를 위한 구조체
	/// </summary>
	public struct CreatureNumberingInfo
	{
		/// <summary>
		/// 외부 세팅용 엑세스 함수
		/// </summary>
		public void SetCreatureGroupType(CreatureGroupType value)
		{
			// Monster2nd is stored as Monster, so a Monster2nd id and a Monster id with the same
			// job and numbering compare as the same creature. GetCreatureID then writes Monster's
			// group value back, never Monster2nd.
			if (value == CreatureGroupType.Monster2nd) {
				creatureGroupType = CreatureGroupType.Monster;
			} else {
				creatureGroupType = value;
			}
		}
		
		/// <summary>
		/// 내부 체크용 엑세스 함수
		/// </summary>
		public CreatureGroupType CreatureGroupType
		{
			// Read-only, so the group can only be set through SetCreatureGroupType, which keeps
			// the Monster2nd fold.
			get { return creatureGroupType; }
		}
		
		/// <summary>
		/// 크리처의 그룹 타입
		/// </summary>
		private CreatureGroupType creatureGroupType;
		/// <summary>
		/// 직업 타입. 바위, 가위, 보 등의 MAX는 전체를 의미.
		/// </summary>
		public JobType jobType;
		/// <summary>
		/// numbering
		/// 캐릭터의 경우 : creatureId
		/// 몬스터의 경우 : monsterId
		/// </summary>
		public int numbering;
		/// <summary>
		/// 보스의 경우 시기
		/// byte : 시기
		/// 몬스터 0
		/// </summary>
		public byte jobLevel;

		/// <summary>
		/// 같은 캐릭터 인지
		/// </summary>
		public bool IsSameCreature(GameRule.CreatureNumberingInfo otherNumbering) {
			// A job mismatch rejects only when neither side is Max, since Max matches any job
			// type, and Max on both sides counts as equal. jobLevel is never compared.
			if (jobType != otherNumbering.jobType) {
				if (jobType != JobType.Max && otherNumbering.jobType != JobType.Max){
					return false;
				}	
			}
			// This compares the folded groups, so Monster against Monster2nd passes this step.
			if (this.CreatureGroupType != otherNumbering.CreatureGroupType)
			{
				return false;
			}
			// Numbering is compared in full; only the grade digit is left out of the comparison.
			if (numbering != otherNumbering.numbering) {
				return false;	
			}
				
			return true;
		}
	}
	/// <summary>
	/// 몬스터 넘버링 비교를 위한 구조체
	/// </summary>
	public struct MonsterNumberingInfo
	{
		/// <summary>
		/// Filled only by GetMonsterNumbering: everything above the low byte of the id.
		/// </summary>
		public int dungeonID;
		public int numbering;
	}
	
	/// <summary>
	/// trueComparer 때문에 간접호출 하는 함수
	/// </summary>
	public static bool IsPreconditionPassedForBonusEffect(CreatureDataContainer creatureData, EffectConditionType precondition, int preconValue2 = -1)
	{
		// A missing creature fails every precondition, None included.
		if (creatureData == null)
		{
			return false;
		}
		
		// Only None, the five caster combat types, the three caster job types and CasterCreature
		// are handled. Every other condition hits default and fails, even if it is valid in
		// IsRightPreconditionCheckTiming.
		switch(precondition)
		{
		// None leaves the switch and reaches the final return true.
		case EffectConditionType.None:
			{
				break;
			}
		case EffectConditionType.CasterCombatTypeIsBalance:
			{
				// A mismatch fails at once; a match breaks out to the final return true. The other
				// combat and job cases work the same way.
				if (creatureData.combatType != CombatType.Balance)
				{
					return false;
				}
				break;
			}
		case EffectConditionType.CasterCombatTypeIsOffense:
			{
				if (creatureData.combatType != CombatType.Offense)
				{
					return false;
				}
				break;
			}
		case EffectConditionType.CasterCombatTypeIsDefense:
			{
				if (creatureData.combatType != CombatType.Defense)
				{
					return false;
				}
				break;
			}
		case EffectConditionType.CasterCombatTypeIsScope:
			{
				if (creatureData.combatType != CombatType.Scope)
				{
					return false;
				}
				break;
			}
		case EffectConditionType.CasterCombatTypeIsSupport:
			{
				if (creatureData.combatType != CombatType.Support)
				{
					return false;
				}
				break;
			}
		case EffectConditionType.CasterJobTypeIsRock:
			{
				if (creatureData.jobType != JobType.Rock)
				{
					return false;
				}
				break;
			}
		case EffectConditionType.CasterJobTypeIsScissors:
			{
				if (creatureData.jobType != JobType.Scissors)
				{
					return false;
				}
				break;
			}
		case EffectConditionType.CasterJobTypeIsPaper:
			{
				if (creatureData.jobType != JobType.Paper)
				{
					return false;
				}
				break;
			}
		case EffectConditionType.CasterCreature:
			{
				// When Global.IsValidValue rejects preconValue2, the case breaks and the method
				// returns true, so the condition places no limit on which creature passes.
				if (Global.IsValidValue(preconValue2) == true)
				{
					// Compared by identity, not exact id. For example, 0x140001 against 0x140003
					// splits into group 1, job 4, numbering 0 on both sides; only the grades 1 and
					// 3 differ, and grade is not compared, so the result is true.
					return IsSameCreature(creatureData.data.creatureId, preconValue2);
				}
				break;
			}
		default:
			// Any condition not handled above blocks the bonus.
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// A creature id is hex digits: group, job, three digits of numbering and the grade (job
	/// level) last; e.g. 0x140001 is group 1, job 4, numbering 0, grade 1.
	/// </summary>
	public static CreatureNumberingInfo GetCreatureNumbering(int creatureID)
	{
		// Each field is masked to its own digits, so bits above the group digit are dropped.
		// Traced: 0x253012 gives group 2, job 5, numbering 0x301 and grade 2.
		CreatureNumberingInfo info = new CreatureNumberingInfo();
		// The group goes through the setter so that Monster2nd is folded to Monster.
		info.SetCreatureGroupType((CreatureGroupType)((creatureID >> 20) & 0xF));
		info.jobType = (JobType)((creatureID >> 16) & 0xF);
		info.numbering = (creatureID >> 4) & 0xFFF;
		info.jobLevel = (byte)(creatureID & 0xF);
		return info;
	}

	/// <summary>The id of the same creature at another grade (the last hex digit).</summary>
	public static int GetCreatureID(int creatureID, int grade = 1)
	{
		// All bits except the last hex digit are kept, and only the low four bits of grade are
		// used. For example, GetCreatureID(0x140001, 3) gives 0x140003, and a grade of 17 is
		// written as 1.
		return (creatureID & ~0xF) | (grade & 0xF);
	}

	public static int GetCreatureID(CreatureNumberingInfo numberingInfo, int grade)
	{
		// This is the inverse of GetCreatureNumbering, except that Monster2nd comes back as
		// Monster. numbering must fit in 12 bits; a larger value would be ORed into the job digit.
		return ((int)numberingInfo.CreatureGroupType << 20) | ((int)numberingInfo.jobType << 16) | (numberingInfo.numbering << 4) | (grade & 0xF);
	}

	/// <summary>Whether two creature ids are grades of one creature.</summary>
	public static bool IsSameCreature(int creatureID, int otherCreatureID)
	{
		// Both ids are split first, so different grades of one creature, or a job-Max id against
		// any job, can count as the same.
		return GetCreatureNumbering(creatureID).IsSameCreature(GetCreatureNumbering(otherCreatureID));
	}

	/// <summary>A monster id is the id of the dungeon it stands in followed by two hex digits of numbering.</summary>
	public static MonsterNumberingInfo GetMonsterNumbering(int monsterID)
	{
		MonsterNumberingInfo info = new MonsterNumberingInfo();
		// Example: 0x1A2B05 gives dungeonID 0x1A2B and numbering 5. A monster has only 256
		// numbering slots per dungeon id.
		info.dungeonID = monsterID >> 8;
		info.numbering = monsterID & 0xFF;
		return info;
	}

	#endregion

	public static void SetStigmaCountWithCaster(Character caster, SkillEffectTable seData)
	{
		// The count is taken once for this caster and effect id, and then the same value goes to
		// every character in the Player0 and Opponent0 camps. Characters in other camp types are
		// not updated.
		int _cnt = GameStage.instance.GetCountOfStigma(caster, seData.skillEffectId);
		foreach (Camp eachCamp in GameStage.instance.allCamps) {
			if (eachCamp.campType == GameCampType.Player0 || 
				eachCamp.campType == GameCampType.Opponent0) {
				foreach (Character target in eachCamp) {
					target.effects.SetStigmaCountWithCaster(seData, caster, _cnt);
				}
			}
		}
	}

	/// <summary>
	/// The lord's creature ids are player creatures of job Max (0x14000N: the lord's grades).
	/// </summary>
	public bool IsLordTableID(int creatureID)
	{
		// Grade and numbering are ignored, so any player id with job digit Max counts as a lord
		// id.
		CreatureNumberingInfo info = GetCreatureNumbering(creatureID);
		return info.CreatureGroupType == CreatureGroupType.Player && info.jobType == JobType.Max;
	}

	/// <summary>
	/// Creatures the hide table keeps out of the hero lists (its row for any grade of the creature
	/// has herolist 1).
	/// </summary>
	public static bool isHideCreature(int creatureID)
	{
		// Uses the first hide-table row that IsSameCreature matches, so a row written for one
		// grade covers every grade.
		CreatureHideTable row = GetCreatureHideRow(creatureID);
		return row != null && row.herolist == 1;
	}

	/// <summary>
	/// Creatures the hide table keeps off the loading screen (loading 1).
	/// </summary>
	public static bool isLoadingHideCreature(int creatureID)
	{
		CreatureHideTable row = GetCreatureHideRow(creatureID);
		return row != null && row.loading == 1;
	}

	private static CreatureHideTable GetCreatureHideRow(int creatureID)
	{
		// Each call scans the whole table in order. If several rows match one creature, only the
		// earliest is used.
		foreach (CreatureHideTable row in CreatureHideTableManager.instance.data)
		{
			if (IsSameCreature(row.creatureId, creatureID))
			{
				return row;
			}
		}
		return null;
	}

	/// <summary>
	/// The lord whose costume collection and mastery add to a creature's stats: the user's own
	/// lord for the user's creatures, the arena opponent's for the opponent's creatures (inventory
	/// data of LordType.Monster), none for friends, mercenaries, npcs and map objects.
	/// </summary>
	public LordData GetProperLordData(ICharDataContainer dataContainer)
	{
		// Anything that is not a CreatureDataContainer has no lord.
		CreatureDataContainer creatureData = dataContainer as CreatureDataContainer;
		if (creatureData == null)
		{
			return null;
		}

		// None is treated like the user's own types and gets the user's lord. Lord types not
		// listed fall through to null.
		switch (creatureData.lordBelongType)
		{
		case LordType.None:
		case LordType.Mine:
		case LordType.Lord:
		case LordType.User:
		case LordType.PlayerLocal:
			return LordUserManager.instance.lordData;
		case LordType.Monster:
			// Monster-type creatures get the arena opponent's lord only when they are inventory
			// data; other monsters get none.
			return (creatureData is InventoryCreatureData) ? PVPManager.instance.oppPVPTeam.lordData : null;
		}
		return null;
	}
}
