/*
 * Decides whether an effect of a cast may fire, whether a skill can be cast on a target, whether a
 * cast's effect actually landed, and whether a guild raid map bonus applies. The invocation check
 * runs a fixed chain of gates and then a switch over the effect's precondition type. That switch
 * reads the caster, the target, the affected list and shared battle state held by
 * GameStage.instance, DungeonManager.instance and AIManager.instance. Neighbour and penetration
 * conditions use private helpers that collect living characters from the map tiles of a range
 * shape or measure tile distances. The guild raid checks gather creature data from the player camp
 * in battle or from the current attack team, then test each effect of the skill against every
 * member.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTweak;

public partial class GameRule : MonoBehaviour 
{
    /// <summary>
    /// Returns whether one effect of a cast may fire on castTarget. Gates run in a fixed order: a
    /// missing or dropped-out character fails, a forced pass or an effect that ignores conditions
    /// succeeds, a failed probability roll fails, and only then is the precondition checked.
    /// preconValue is the main threshold, while some conditions read preconValue2 as an id or a
    /// range instead. Only EnemyHpIsLessThan reads selectedTarget, and only the two skill-repeat
    /// conditions read castSkill.
    /// </summary>
    public static bool CheckSkillEffectInvocationCondition(Character caster, SkillEffectTable castSkillEffect, Character castTarget, List<Character> affectedTargets, bool isProbabilityPassed, bool isForcedPassed, Character selectedTarget = null, Skill castSkill = null)
    {
        // caster, castSkillEffect and castTarget are dereferenced by the later cases without
        // further null checks, so a null here must fail before anything else.
        if (caster == null || castSkillEffect == null || castTarget == null)
            return false;
        // This runs before the forced pass, so even a forced invocation cannot act when either
        // side has dropped out.
        if (caster.DropOut || castTarget.DropOut)
            return false;

        // A forced pass skips both the probability result and the precondition.
        if (isForcedPassed)
            return true;

        // Effects of this type pass here without the probability roll or the precondition being
        // consulted.
        if (castSkillEffect.IsEqual(SkillEffectType.CHANGE_PARAM_BY_CONDITION))
            return true;

        // Like the line above, an effect flagged to ignore its condition succeeds even when
        // isProbabilityPassed is false.
        if (castSkillEffect.IsIgnoreInvocationCondition())
            return true;

        // 발동 확률 조건이라면 확률 실패 시 조건 체크는 무시하고 그냥 턴 종료 처리
        if (!isProbabilityPassed)
            return false;

        // 스킬 이펙트가 가진 발동 조건을 체크해서 성공한 것만 처리
        EffectConditionType preconditionType = (EffectConditionType)castSkillEffect.precondition;
        // What preconValue means depends on the case. It is a fraction for HP and MP ratios (0.3
        // means 30% of the maximum), a plain number for counts, stats, distances and turns, and an
        // enum value for tiles and regions.
        float preconditionValue = castSkillEffect.preconValue;
        // Cases that break fall through to the final return true, while cases that return decide
        // on their own. A precondition type with no case here also ends at return true.
        switch (preconditionType)
        {
            case EffectConditionType.None: break;
            // HP ratios compare against maxHp times the value. With maxHp 1000 and value 0.3,
            // LessThan passes only for hp below 300 and GreaterThan for hp of 300 or more, so the
            // boundary belongs to GreaterThan.
            case EffectConditionType.CasterHpIsLessThan: if (caster.stats.hp >= caster.stats.maxHp * preconditionValue) return false; break;
            case EffectConditionType.CasterHpIsGreaterThan: if (caster.stats.hp < caster.stats.maxHp * preconditionValue) return false; break;
            case EffectConditionType.TargetHpIsLessThan: if (castTarget.stats.hp >= castTarget.stats.maxHp * preconditionValue) return false; break;
			// This case reads selectedTarget rather than castTarget and returns on every path, so
			// a missing or dropped-out selected target fails it.
			case EffectConditionType.EnemyHpIsLessThan:
				if (selectedTarget == null || selectedTarget.DropOut)
					return false;
				if (selectedTarget != null && selectedTarget.stats.hp < selectedTarget.stats.maxHp * preconditionValue)
                    return true;
				else
					return false;
            case EffectConditionType.TargetHpIsGreaterThan: if (castTarget.stats.hp < castTarget.stats.maxHp * preconditionValue) return false; break;
            // The Has* status checks query the character's effects through HasTakableEffect. Where
            // no container type is passed, the helper's default container is used.
            case EffectConditionType.TargetHasDot: if (!castTarget.effects.HasTakableEffect(SkillEffectType.DOT)) return false; break;
            case EffectConditionType.TargetHasWeakness: if (!castTarget.effects.HasTakableEffect(SkillEffectType.WEAKNESS)) return false; break;
            case EffectConditionType.TargetHasMoveDown: if (!castTarget.effects.HasTakableEffect(SkillEffectType.MOVE_DOWN)) return false; break;
            case EffectConditionType.TargetHasStun: if (!castTarget.effects.HasTakableEffect(SkillEffectType.STUN)) return false; break;
            // Job type checks compare the character's data, not any status effect.
            case EffectConditionType.TargetJobTypeIsRock: if (castTarget.data.jobType != JobType.Rock) return false; break;
            case EffectConditionType.TargetJobTypeIsScissors: if (castTarget.data.jobType != JobType.Scissors) return false; break;
            case EffectConditionType.TargetJobTypeIsPaper: if (castTarget.data.jobType != JobType.Paper) return false; break;
            case EffectConditionType.IfIsAllyInEffectRange:
                {
                    // GameStage runs the range and tile-attribute test around the caster;
                    // castTarget plays no part.
                    if (!GameStage.instance.IsAllyInEffectRangeWithTileAttribute(caster)) return false;
                }
                break;
            case EffectConditionType.IfIsTargetAlly:
                {
                    // Passes only when castTarget is the caster's ally as judged by IsAlly.
                    if (caster != null && !caster.IsAlly(castTarget))
                        return false;
                }
                break;
            case EffectConditionType.PerKillEnemy:
            case EffectConditionType.PerAllyKilled:
            case EffectConditionType.PerMyselfAttacked:
            case EffectConditionType.PerDoCoopPlay:
                // Per* counters go through IsConditionCountEnoughOf with the value truncated to
                // int, so 2.9 asks for a count of 2. The counts are kept on the caster's effects
                // under this same condition type.
                if (!caster.effects.IsConditionCountEnoughOf(preconditionType, (int)preconditionValue)) return false;
                break;
            // Camp member counts are read only after GameStage reports them initialized; until
            // then the condition fails. IsGreaterThan is inclusive: with value 2, exactly two
            // Scissors members pass.
            case EffectConditionType.ScissorsMemeberIsGreaterThan: if (!GameStage.instance.CountOfCampMemberInited(caster)) return false; if (GameStage.instance.GetCountOfCampMember(caster, JobType.Scissors) < preconditionValue) return false; break;
            case EffectConditionType.RockMemeberIsGreaterThan: if (!GameStage.instance.CountOfCampMemberInited(caster)) return false; if (GameStage.instance.GetCountOfCampMember(caster, JobType.Rock) < preconditionValue) return false; break;
            case EffectConditionType.PaperMemeberIsGreaterThan: if (!GameStage.instance.CountOfCampMemberInited(caster)) return false; if (GameStage.instance.GetCountOfCampMember(caster, JobType.Paper) < preconditionValue) return false; break;
            case EffectConditionType.PlainMemeberIsGreaterThan:
            case EffectConditionType.WaterMemeberIsGreaterThan:
            case EffectConditionType.SwampMemeberIsGreaterThan:
            case EffectConditionType.GlacierMemeberIsGreaterThan:
            case EffectConditionType.ThornbushMemeberIsGreaterThan:
            case EffectConditionType.LavaMemeberIsGreaterThan:
                {
                    if (!GameStage.instance.CountOfCampMemberInited(caster))
                        return false;
                    // Maps the six tile conditions to MovingType by their offset from the Plain
                    // case plus one, so Plain gives MovingType 1 and Water gives 2. This holds
                    // only while the six conditions stay consecutive and in the same order as
                    // those MovingType values.
                    MovingType movingType = (MovingType)(1 + (preconditionType - EffectConditionType.PlainMemeberIsGreaterThan));
                    if (GameStage.instance.GetCountOfCampMember(caster, movingType) < preconditionValue)
                        return false;
                }
                break;
            // AP, DR, CR, moving range, DGR and CAR are compared as absolute values returned by
            // the stat helpers called with zero and null arguments, not as ratios of a maximum.
            case EffectConditionType.CasterApIsLessThan: if (caster.stats.CalculateAP(0, 0, null) >= preconditionValue) return false; break;
            case EffectConditionType.CasterApIsGreaterThan: if (caster.stats.CalculateAP(0, 0, null) < preconditionValue) return false; break;
            case EffectConditionType.CasterDrIsLessThan: if (caster.stats.CalculateDR(0, null) >= preconditionValue) return false; break;
            case EffectConditionType.CasterDrIsGreaterThan: if(caster.stats.CalculateDR(0, null) < preconditionValue) return false; break;
            // MP, like HP, is a ratio of maxMp.
            case EffectConditionType.CasterMpIsLessThan: if (caster.stats.mp >= caster.stats.maxMp * preconditionValue) return false; break;
            case EffectConditionType.CasterMpIsGreaterThan: if (caster.stats.mp < caster.stats.maxMp * preconditionValue) return false; break;
            case EffectConditionType.CasterCrIsLessThan: if (caster.stats.CalculateCR(null) >= preconditionValue) return false; break;
            case EffectConditionType.CasterCrIsGreaterThan: if (caster.stats.CalculateCR(null) < preconditionValue) return false; break;
            case EffectConditionType.CasterMrIsLessThan: if (caster.stats.CalculateMovingRange(null) >= preconditionValue) return false; break;
            case EffectConditionType.CasterMrIsGreaterThan: if (caster.stats.CalculateMovingRange(null) < preconditionValue) return false; break;
            // Counts the entries in the caster's Buff container; value 2 passes with two or more.
            case EffectConditionType.CasterBuffCountIsGreaterThan: if (caster.effects.GetEffectContainer(StatusEffectContainerType.Buff).Count < preconditionValue) return false; break;
            case EffectConditionType.TargetDebuffCountIsGreaterThan: if (castTarget.effects.GetEffectContainer(StatusEffectContainerType.Debuff).Count < preconditionValue) return false; break;
            // Buffs and debuffs are summed before the comparison, so 1 buff and 2 debuffs pass a
            // value of 3.
            case EffectConditionType.TargetBuffDebuffCountIsGreaterThan: var targetBuffDebuffCount = castTarget.effects.GetEffectContainer(StatusEffectContainerType.Buff).Count + castTarget.effects.GetEffectContainer(StatusEffectContainerType.Debuff).Count; if (targetBuffDebuffCount < preconditionValue) return false; break;
            // Counts living characters of other camps on tiles within Square range 1 around the
            // caster; the caster itself is never counted.
            case EffectConditionType.CasterNearEnermyCountInSquare1IsGreaterThan: if (GetNearCharacterCountInRange(caster, RangeType.Square, 1, false) < preconditionValue) return false; break;
            // The ally count uses Normal range 1 and counts only characters of the caster's own
            // camp.
            case EffectConditionType.CasterNearAllyCountInNormal1IsGreaterThan: if (GetNearCharacterCountInRange(caster, RangeType.Normal, 1, true) < preconditionValue) return false; break;
            case EffectConditionType.PerCastSkillToAnyone:
            case EffectConditionType.PerCastSkillToEnermy:
            case EffectConditionType.PerCastSkillToAlly:
                // These cast counters work like the Per* counters above and are kept on the
                // caster's effects.
                if (!caster.effects.IsConditionCountEnoughOf(preconditionType, (int)preconditionValue)) return false;
                break;
            case EffectConditionType.TargetHasNoAttack: if (!castTarget.effects.HasTakableEffect(SkillEffectType.NO_ATTACK)) return false; break;
            case EffectConditionType.TargetHasConfusion: if (!castTarget.effects.HasTakableEffect(SkillEffectType.CONFUSION)) return false; break;
            case EffectConditionType.TargetHasCharmed: if (!castTarget.effects.HasTakableEffect(SkillEffectType.CHARMED)) return false; break;
            case EffectConditionType.TargetHasAgrro: if (!castTarget.effects.HasTakableEffect(SkillEffectType.AGGRO)) return false; break;
            case EffectConditionType.CasterHasDot: if (!caster.effects.HasTakableEffect(SkillEffectType.DOT)) return false; break;
            case EffectConditionType.CasterHasWeakness: if (!caster.effects.HasTakableEffect(SkillEffectType.WEAKNESS)) return false; break;
            case EffectConditionType.CasterHasMoveDown: if (!caster.effects.HasTakableEffect(SkillEffectType.MOVE_DOWN)) return false; break;
            case EffectConditionType.CasterHasStun: if (!caster.effects.HasTakableEffect(SkillEffectType.STUN)) return false; break;
            case EffectConditionType.CasterHasNoAttack: if (!caster.effects.HasTakableEffect(SkillEffectType.NO_ATTACK)) return false; break;
            case EffectConditionType.CasterHasConfusion: if (!caster.effects.HasTakableEffect(SkillEffectType.CONFUSION)) return false; break;
            case EffectConditionType.CasterHasCharmed: if (!caster.effects.HasTakableEffect(SkillEffectType.CHARMED)) return false; break;
            case EffectConditionType.CasterHasAgrro: if (!caster.effects.HasTakableEffect(SkillEffectType.AGGRO)) return false; break;
            case EffectConditionType.CasterHasCrDown: if(!caster.effects.HasTakableEffect(SkillEffectType.CRITICAL_DOWN)) return false; break;
            case EffectConditionType.CasterBuffDebuffCountIsGreaterThan: var casterBuffDebuffCount = caster.effects.GetEffectContainer(StatusEffectContainerType.Buff).Count + caster.effects.GetEffectContainer(StatusEffectContainerType.Debuff).Count; if (casterBuffDebuffCount < preconditionValue) return false; break;
            case EffectConditionType.TargetDrIsLessThan: if (castTarget.stats.CalculateDR(0, null) >= preconditionValue) return false; break;
            case EffectConditionType.TargetDrIsGreaterThan: if(castTarget.stats.CalculateDR(0, null) < preconditionValue) return false; break;
            case EffectConditionType.CasterCombatTypeIsBalance: if (caster.data.combatType != CombatType.Balance) return false; break;
            case EffectConditionType.CasterCombatTypeIsOffense: if (caster.data.combatType != CombatType.Offense) return false; break;
            case EffectConditionType.CasterCombatTypeIsDefense: if (caster.data.combatType != CombatType.Defense) return false; break;
            case EffectConditionType.CasterCombatTypeIsScope: if (caster.data.combatType != CombatType.Scope) return false; break;
            case EffectConditionType.CasterCombatTypeIsSupport: if (caster.data.combatType != CombatType.Support) return false; break;
            case EffectConditionType.CasterJobTypeIsRock: if (caster.data.jobType != JobType.Rock) return false; break;
            case EffectConditionType.CasterJobTypeIsScissors: if (caster.data.jobType != JobType.Scissors) return false; break;
            case EffectConditionType.CasterJobTypeIsPaper: if (caster.data.jobType != JobType.Paper) return false; break;
            case EffectConditionType.TargetMonsterTypeIsNotBoss:
            {
                // Only monsters can pass either boss condition: the monster data's boss field is
                // compared with 100, and any other target type fails.
                if (castTarget.data.characterType == CharacterType.Monster)
                {
                    var monster = castTarget.data as CreatureDataContainer;
                    if (monster.mdata.boss == 100)
                        return false;
                }
                else
                    return false;
            }
            break;
            // Mirror of the case above: passes only for a monster whose boss field equals 100.
            case EffectConditionType.TargetMonsterTypeIsBoss:
            {
                if (castTarget.data.characterType == CharacterType.Monster)
                {
                    var monster = castTarget.data as CreatureDataContainer;
                    if (monster.mdata.boss != 100)
                        return false;
                }
                else
                    return false;
            }
            break;
            case EffectConditionType.CasterAllyCountIsGreaterThan:
                // Counts every member of the caster's camp. While the counts are not initialized,
                // both this and the LessThan case fail.
                if (!GameStage.instance.CountOfCampMemberInited(caster))
                    return false;
                if (GameStage.instance.GetCountOfCampMember(caster) < preconditionValue)
                    return false;
                break;
            case EffectConditionType.CasterAllyCountIsLessThan:
                if (!GameStage.instance.CountOfCampMemberInited(caster))
                    return false;
                // LessThan is strict: with value 3, a camp of three fails and a camp of two
                // passes.
                if (GameStage.instance.GetCountOfCampMember(caster) >= preconditionValue)
                    return false;
                break;
            case EffectConditionType.IsEqualRegionType:
                {
                    // The dungeon's current region type is compared with the value as an int, so
                    // the table must store the region enum's numeric value.
                    if ((int)DungeonManager.instance.CurRegion.regionType != preconditionValue)
                        return false;
                    break;
                }
            case EffectConditionType.PerEndTurn:
                {
                    if (!caster.effects.IsConditionCountEnoughOf(preconditionType, (int)preconditionValue))
                        return false;
                    break;
                }
            case EffectConditionType.IsTargetPenetrated:
                {
                    // Passes when at least one other affected target stands on a shortest path
                    // between caster and target; see GetInnerAffectedTargetCount.
                    if (GetInnerAffectedTargetCount(caster, castTarget, affectedTargets) == 0)
                        return false;
                    break;
                }
            case EffectConditionType.CasterChargeCountIsGreaterThan:
                // Counts Charge effects in the caster's Buff container against the truncated
                // value.
                if (caster.effects.GetTakableEffectCount(SkillEffectType.Charge, StatusEffectContainerType.Buff) < (int)preconditionValue)
                    return false;
                break;
            case EffectConditionType.CasterCastingWithCoop:
                {
                    // Coop flags are read from the caster's camp, so they give the same result for
                    // every member of that camp.
                    if (!caster.camp.IsCoopPlay)
                        return false;
                }
                break;
            case EffectConditionType.CasterCastingWithIntimacyCoop:
                {
                    if (!caster.camp.IsIntimacyCoopPlay)
                        return false;
                }
                break;
            case EffectConditionType.TargetHasSleep:
                {
                    // SLEEP returns true at once. Without it, a REVENGE_ABILITY_UPGRADE effect
                    // also lets the case pass through break. Every container is searched.
                    if (!castTarget.effects.HasTakableEffect(SkillEffectType.SLEEP, StatusEffectContainerType.All))
                    {
                        if (!castTarget.effects.HasTakableEffect(SkillEffectType.REVENGE_ABILITY_UPGRADE, StatusEffectContainerType.All))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                break;
            case EffectConditionType.TargetHasProvoked:
                {
                    if (!castTarget.effects.HasTakableEffect(SkillEffectType.PROVOKE, StatusEffectContainerType.All))
                        return false;
                }
                break;
            case EffectConditionType.TargetHasProtection:
                {
                    if (!castTarget.effects.HasTakableEffect(SkillEffectType.PROTECTION, StatusEffectContainerType.All))
                        return false;
                }
                break;
            case EffectConditionType.CasterWithoutMoving:
                {
                    // Passes only while movedRangeNum is 0; MovingCountGreaterThan below reads the
                    // same field against a threshold.
                    if (0 != caster.stats.movedRangeNum)
                        return false;  
                }
                break;
            case EffectConditionType.TargetHasHotHeal:
                {
                    // Either heal-over-time effect type satisfies the condition.
                    if (!castTarget.effects.HasTakableEffect(SkillEffectType.HOT_HEAL, StatusEffectContainerType.All) 
                        && !castTarget.effects.HasTakableEffect(SkillEffectType.HOT_HEAL_REDUCTION_DOT, StatusEffectContainerType.All))
                        return false;
                } 
                break;
            case EffectConditionType.CastingAffectedTargetIsGTE:
                {
                    // A null affectedTargets fails both count conditions, so neither GTE nor LT
                    // passes without a list.
                    if (affectedTargets == null || affectedTargets.Count < preconditionValue)
                        return false;
                }
                break;
            case EffectConditionType.CastingAffectedTargetIsLT:
                {
                    // With value 3, LT passes for up to two affected targets and GTE passes from
                    // three.
                    if (affectedTargets == null || affectedTargets.Count >= preconditionValue)
                        return false;
                }
                break;
            case EffectConditionType.ActiveSkillCastTargetMonsterTypeIsNotBoss:
            {
                // Same boss test as TargetMonsterTypeIsNotBoss, kept under a separate condition
                // type.
                if (castTarget.data.characterType == CharacterType.Monster)
                {
                    var monster = castTarget.data as CreatureDataContainer;
                    if (monster.mdata.boss == 100)
                        return false;
                }
                else
                    return false;
            }
            break;
            case EffectConditionType.ActiveSkillCastTargetMonsterTypeIsBoss:
            {
                if (castTarget.data.characterType == CharacterType.Monster)
                {
                    var monster = castTarget.data as CreatureDataContainer;
                    if (monster.mdata.boss != 100)
                        return false;
                }
                else
                    return false;
            }
            break;
            case EffectConditionType.CasterHasDefenseStance:
                {
                    var passiveSkillEffects = caster.effects.GetEffectContainer(StatusEffectContainerType.Passive);
                    // Looks in the caster's Passive container for an effect with this fixed
                    // skillId.
                    if (!passiveSkillEffects.Exists(e => e.skillId == 8388609))
                        return false;
                }
                break;
            case EffectConditionType.CurrentTurnIsMultiple:
                {
                    // currentTurnNo counts from 0, so adding 1 gives the one-based turn: with
                    // value 3 the check passes when currentTurnNo is 2, 5 or 8. The truncated
                    // value is the divisor, so it must be at least 1.
                    if ((GameStage.instance.currentTurnNo + 1) % (int)preconditionValue != 0)
                        return false;
                }
                break;
            case EffectConditionType.CurrentTurnIsOdd:
                {
                    // Odd one-based turns pass: currentTurnNo 0 gives turn 1, which passes, and
                    // currentTurnNo 1 gives turn 2, which fails.
                    if ((GameStage.instance.currentTurnNo + 1) % 2 != 1)
                        return false;
                }
                break;
            case EffectConditionType.ActivateNearCastInNormal:
                {
                    // When the caster targets itself, the distance test is skipped and the case
                    // fails only if preconValue2 is invalid. For any other target, the caster must
                    // stand within Normal range of the truncated value around the target.
                    if ((caster == castTarget && Global.IsInvalidValue(castSkillEffect.preconValue2)) ||
                        (caster != castTarget && !IsTargetNearCaster(castTarget, caster, RangeType.Normal, (int)preconditionValue)))
                        return false;
                    break;
                }
            case EffectConditionType.ActivateNearCastInSquare:
                {
                    // Same rule as the case above, using the Square range shape.
                    if ((caster == castTarget && Global.IsInvalidValue(castSkillEffect.preconValue2)) ||
                        (caster != castTarget && !IsTargetNearCaster(castTarget, caster, RangeType.Square, (int)preconditionValue)))
                        return false;
                    break;
                }
            case EffectConditionType.TargetHasDummyFx:
                {
                    // preconValue2 selects which DummyFx effect id the target must carry, in any
                    // container.
                    if (!castTarget.effects.HasTakableEffectWithSkillEffectId(SkillEffectType.DummyFx, (int)castSkillEffect.preconValue2, StatusEffectContainerType.All))
                        return false;
                    break;
                }
            case EffectConditionType.PerDodgeMySelf:
            case EffectConditionType.PerDodgeTarget:
                {
                    // Dodge counters are kept on the caster's effects like the other Per* counts.
                    if (!caster.effects.IsConditionCountEnoughOf(preconditionType, (int)preconditionValue))
                        return false;
                    break;
                }
            case EffectConditionType.CasterCreature:
                {
                    // preconValue2 holds the creature data id that IsSameCreature compares with
                    // the caster's.
                    if (!IsSameCreature(caster.data.id, (int)castSkillEffect.preconValue2))
                        return false;
                    break;
                }
            case EffectConditionType.TargetHasDecreaseHealRate:
                {
                    if (!castTarget.effects.HasTakableEffect(SkillEffectType.DECREASE_HEAL_RATE))
                        return false;
                    break;
                }
            case EffectConditionType.CasterNearAllyCountInSquare1IsGreaterThan:
                // Same ally count as the Normal range 1 case, but with the Square range shape.
                if (GetNearCharacterCountInRange(caster, RangeType.Square, 1, true) < preconditionValue) return false; break;
            case EffectConditionType.CasterHasProvoked:
                if (!caster.effects.HasTakableEffect(SkillEffectType.PROVOKE)) return false; break;
            case EffectConditionType.CasterDGRIsLessThan: if (caster.stats.CalculateDGR(null) >= preconditionValue) return false; break;
            case EffectConditionType.CasterDGRIsGreaterThan: if (caster.stats.CalculateDGR(null) < preconditionValue) return false; break;
            // Counts characters of every camp around the caster, so allies and enemies add up
            // together.
            case EffectConditionType.CasterNearTargetCountInSquare1IsGreaterThan: if (GetNearTargetCountInRange(caster, RangeType.Square, 1) < preconditionValue) return false; break;
            // A target that is not an opponent of the caster passes without the HP test; only
            // opponents are held to the HP ratio.
            case EffectConditionType.ActiveSkillOpponentTargetHpIsLessThan: if (castTarget.IsOpponent(caster))
                {
                    if (castTarget.stats.hp >= castTarget.stats.maxHp * preconditionValue)
                        return false;
                }
                break;
            case EffectConditionType.ActiveSkillOpponentTargetHpIsGreaterThan: if (castTarget.IsOpponent(caster))
                {
                    if (castTarget.stats.hp < castTarget.stats.maxHp * preconditionValue)
                        return false;
                }
                break;
            // The moved-tile count is inclusive: value 2 passes after moving two or more.
            case EffectConditionType.MovingCountGreaterThan: if (caster.stats.movedRangeNum < preconditionValue) return false; break;
            case EffectConditionType.TargetDistGreaterThan:
                // A tile distance equal to the value or more passes. TargetDistLessThan further
                // down uses the strict opposite, so each distance passes exactly one of the two.
                if (caster.assets.tile.GetDistance(castTarget.assets.tile) < preconditionValue)
                    return false;
                break;
            //길드 레이드 : 해당 진영 가위입니다
            case EffectConditionType.ForGuildRaidScissorsMemeberIsGreaterThan:
                // Guild raid counts are taken from the player camp whatever the caster's camp, and
                // skip the initialization check used by the plain job-count cases.
                if (GameStage.instance.GetCountOfCampMember(GameCampType.player, JobType.Scissors) < preconditionValue) return false;
                break;
            //길드 레이드 : 해당 진영 바위입니다
            case EffectConditionType.ForGuildRaidRockMemeberIsGreaterThan:
                if (GameStage.instance.GetCountOfCampMember(GameCampType.player, JobType.Rock) < preconditionValue) return false;
                break;
            //길드 레이드 : 해당 진영 보입니다
            case EffectConditionType.ForGuildRaidPaperMemeberIsGreaterThan:
                if (GameStage.instance.GetCountOfCampMember(GameCampType.player, JobType.Paper) < preconditionValue) return false;
                break;
            case EffectConditionType.PerLossHP:
                // Counter of HP loss on the caster, compared like the other Per* counts.
                if (!caster.effects.IsConditionCountEnoughOf(EffectConditionType.PerLossHP, (int)preconditionValue)) return false;
                break;
            case EffectConditionType.TargetHasDRDownConst: if (!castTarget.effects.HasTakableEffect(SkillEffectType.DR_DOWN_CONST)) return false; break;
            case EffectConditionType.CasterOnTile:
                // The SuddenDeath value acts as a wildcard: any tile that is not plain Land passes.
                if (preconditionValue == (int)MovingType.SuddenDeath)
                {
                    // Under the wildcard only a Land tile fails; every other MovingType,
                    // SuddenDeath included, passes.
                    if (caster.assets.tile.movingType == MovingType.Land)
                        return false;
                }
                else
                {
                    // Otherwise the tile must match exactly the MovingType numbered by the value.
                    if (caster.assets.tile.movingType != (MovingType)preconditionValue)
                        return false;
                }
                break;
            case EffectConditionType.TargetOnTile:
                // Same tile rule as CasterOnTile, applied to the target's tile.
                if (preconditionValue == (int)MovingType.SuddenDeath)
                {
                    if (castTarget.assets.tile.movingType == MovingType.Land)
                        return false;
                }
                else
                {
                    if (castTarget.assets.tile.movingType != (MovingType)preconditionValue)
                        return false;
                }
                break;
            case EffectConditionType.TargetCombatTypeIsDefense: if (castTarget.data.combatType != CombatType.Defense) return false; break;
            case EffectConditionType.TargetCombatTypeIsOffense: if (castTarget.data.combatType != CombatType.Offense) return false; break;
            case EffectConditionType.TargetCombatTypeIsBalance: if (castTarget.data.combatType != CombatType.Balance) return false; break;
            case EffectConditionType.TargetCombatTypeIsScope: if (castTarget.data.combatType != CombatType.Scope) return false; break;
            case EffectConditionType.TargetCombatTypeIsSupport: if (castTarget.data.combatType != CombatType.Support) return false; break;
            case EffectConditionType.AllyCombatTypeDefenseCountIsGreaterThan:
            case EffectConditionType.AllyCombatTypeOffenseCountIsGreaterThan:
            case EffectConditionType.AllyCombatTypeBalanceCountIsGreaterThan:
            case EffectConditionType.AllyCombatTypeScopeCountIsGreaterThan:
            case EffectConditionType.AllyCombatTypeSupportCountIsGreaterThan:
            //길드 레이드 : 진형 방어형 몇 명 체크
            case EffectConditionType.ForGuildRaidStartAllyCombatTypeDefenseCountIsGreaterThan:
            //길드 레이드 : 진형 공격형 몇 명 체크
            case EffectConditionType.ForGuildRaidStartAllyCombatTypeOffenseCountIsGreaterThan:
            //길드 레이드 : 진형 밸런스형 몇 명 체크
            case EffectConditionType.ForGuildRaidStartAllyCombatTypeBalanceCountIsGreaterThan:
            //길드 레이드 : 진형 저격형 몇 명 체크
            case EffectConditionType.ForGuildRaidStartAllyCombatTypeScopeCountIsGreaterThan:
            //길드 레이드 : 진형 서포트형 몇 명 체크
            case EffectConditionType.ForGuildRaidStartAllyCombatTypeSupportCountIsGreaterThan:
                // All ten ally combat-type counts are read from castTarget's counters, not the
                // caster's, through IsConditionCountEnoughOf.
                if (!castTarget.effects.IsConditionCountEnoughOf(preconditionType, (int)preconditionValue)) return false;
                break;
            // preconValue2 is the data id searched for in the player camp, whichever camp the
            // caster belongs to. PartyMemberIdOwnParty further down searches the caster's own camp
            // instead.
            case EffectConditionType.PartyMemberIdOnlyPlayerParty:
            case EffectConditionType.StartPartyMemberIdOnlyPlayerParty:
                //전방에 분탕 몹이 있음( 같은 DataId )
                if (null == GameStage.instance.playerCamp.GetSameCreatureWithDataId((int)castSkillEffect.preconValue2))
                    return false;
                break;
            // Inclusive upper bound: with value 1, zero or one adjacent enemy passes and two fail.
            case EffectConditionType.CasterNearEnermyCountInSquare1IsLessThanOrEqual: if (GetNearCharacterCountInRange(caster, RangeType.Square, 1, false) > preconditionValue) return false; break;
            case EffectConditionType.CurrentPhaseTurnIsMultiple:
                {
                    //한페이즈 한정
                    if ((GameStage.instance.currentTurnNo + 1) % (int)preconditionValue != 0) //1턴부터 시작하니까 +1해서 계산해야함!
                        return false;
                }
                break;
            case EffectConditionType.CurrentPhaseTurnIsOdd:
                {
                    //한페이즈 한정
                    if ((GameStage.instance.currentTurnNo + 1) % 2 != 1)
                        return false;
                }
                break;
            case EffectConditionType.AttackedWithCastingTargetCountIsGTE:
                {
                    if (!castTarget.effects.IsConditionCountEnoughOf(preconditionType, (int)preconditionValue))
                        return false;
                    break;
                }
            case EffectConditionType.TargetTurnOnly:
                {
                    // Passes only while the target is the member whose turn GameStage is running.
                    if (GameStage.instance.currentMember != castTarget)
                        return false;
                }
                break;
            case EffectConditionType.CheckTurn:
                {
                    // With preconValue2 above 0, the case passes on one-based turns from the value
                    // through preconValue2: value 3 and preconValue2 5 pass turns 3, 4 and 5 and
                    // fail turn 6. With preconValue2 at 0 or below, it passes from turn 3 onward.
                    var turnNo = GameStage.instance.currentTurnNo + 1;
                    if (turnNo >= preconditionValue && 0 < castSkillEffect.preconValue2)
                    {
                        if (turnNo <= castSkillEffect.preconValue2)
                            return true;
                        return false;
                    }
                    if (turnNo >= preconditionValue)
                        return true;
                    return false;
                }
            // PerEndTurn2 makes no check in this method and passes.
            case EffectConditionType.PerEndTurn2:return true;
            case EffectConditionType.TargetHasSeal:
                {
                    // Seal and curse effects are looked up in every container.
                    if (castTarget.effects.HasTakableEffect(SkillEffectType.SEAL_STASTUS_EFFECT, StatusEffectContainerType.All))
                        return true;
                    return false;
                }
            case EffectConditionType.TargetHasCurse:
                {
                    if (castTarget.effects.HasTakableEffect(SkillEffectType.CURSE_STASTUS_EFFECT, StatusEffectContainerType.All))
                        return true;
                    return false;
                }
            case EffectConditionType.TargetHasLordSkill:
                {
                    //대상이 특정 군주 스킬(cond id)을 가지고 있는지 체크
                    if (HasLordSkill(castTarget.data, (int)preconditionValue))
                        return true;
                    return false;
                }
            case EffectConditionType.CasterHasLordSkill:
                {
                    //시전자가 특정 군주 스킬(cond id)을 가지고 있는지 체크
                    if (HasLordSkill(caster.data, (int)preconditionValue))
                        return true;
                    return false;
                }
            case EffectConditionType.IsEqualRegionType2:
                {
                    // IsEqualRegionType2, unlike IsEqualRegionType, makes no region comparison in
                    // this method.
                    return true;
                }
            case EffectConditionType.TargetHPIsGreaterThanCaster:
                {
                    // Raw hp values are compared, not ratios, and a tie fails. TargetHpUpperCaster
                    // below gives the same result.
                    if (caster.stats.hp < castTarget.stats.hp)
                        return true;
                    return false;
                }
            case EffectConditionType.TargetCreature:
                {
                    // preconValue2 holds the creature data id compared with the target's.
                    if (IsSameCreature(castTarget.data.id, (int)castSkillEffect.preconValue2))
                        return true;
                    return false;
                }
            case EffectConditionType.StigmaCount:
                {
                    if (!caster.effects.IsConditionCountEnoughOf(preconditionType, (int)preconditionValue))
                        return false;
                    break;
                }
            case EffectConditionType.PartyMemberIdOwnParty:
                {
                    // Searches the caster's own camp for a creature with the data id in
                    // preconValue2; that creature must still be in the battle.
                    var findCharacter = caster.camp.GetSameCreatureWithDataId((int)castSkillEffect.preconValue2);
                    if (findCharacter != null && !findCharacter.DropOut)
                        return true;
                    return false;
                }
            case EffectConditionType.TargetTurnEndOnAnotherTile:
                {
                    // Without a recorded last tile the case fails. It passes only when the target
                    // now stands on a tile other than lastPositionTile.
                    if (castTarget.lastPositionTile == null)
                        return false;
                    if (castTarget.assets.tile == castTarget.lastPositionTile)
                        return false;
                    return true;
                }
            case EffectConditionType.SkillUseAnotherSkill:
                {
                    // Both skills must be known and are compared by reference, so this passes only
                    // when the cast skill is a different Skill object from lastActiveSkill. For
                    // known skills, SkillUseSameSkill below is the exact opposite.
                    if(castSkill == null)
                        return false;
                    if (caster.lastActiveSkill == null)
                        return false;
                    if(castSkill != caster.lastActiveSkill)
                        return true;
                    return false;
                }
            case EffectConditionType.TargetMrIsLessThan:
                {
                    // A target moving range strictly below the value passes; TragetMrIsMoreThan
                    // passes from the value upward.
                    if (castTarget.stats.CalculateMovingRange(null) < preconditionValue)
                        return true;
                    return false;
                }
            case EffectConditionType.TragetMrIsMoreThan:
                {
                    if (castTarget.stats.CalculateMovingRange(null) >= preconditionValue)
                        return true;
                    return false;
                }
            case EffectConditionType.CasterTurnEndOnAnotherTile:
                {
                    if (caster.lastPositionTile == null)
                        return false;
                    if (caster.assets.tile == caster.lastPositionTile)
                        return false;
                    return true;
                }
            case EffectConditionType.CasterTurnOnly:
                {
                    // Caster counterpart of TargetTurnOnly: passes only during the caster's own
                    // turn.
                    if (GameStage.instance.currentMember != caster)
                        return false;
                }
                break;
            case EffectConditionType.CasterHasSameOrMoreDummyFxCount:
                {
                    // 이펙트 보유 개수(castSkillEffect.preconValue2)를 갖고 있는 카운트가 컨디션 개수(preconditionValue)보다 크거나 같으면 성공.
                    int effectHaveCount = caster.effects.GetTakableEffectCountWithSkillEffectId(SkillEffectType.DummyFx, (int)castSkillEffect.preconValue2, StatusEffectContainerType.All);
                    // Example: value 2 passes with three matching DummyFx effects and fails with
                    // one.
                    return (int)preconditionValue <= effectHaveCount;
                }
            case EffectConditionType.TargetCriticalDebuffed:
                return castTarget.effects.HasTakableEffect(SkillEffectType.CRITICAL_DOWN, StatusEffectContainerType.All);
            case EffectConditionType.TargetAPDebuffed:
                // Either an additive attack-down or a multiplicative one counts as an AP debuff.
                return castTarget.effects.HasTakableEffect(SkillEffectType.ATTACK_DOWN, StatusEffectContainerType.All) || castTarget.effects.HasTakableEffect(SkillEffectType.DOWN_ATTACK_MULTIPLICATION, StatusEffectContainerType.All);
            case EffectConditionType.TargetHpUpperCaster:
                return caster.stats.hp < castTarget.stats.hp;
            case EffectConditionType.TargetHpLowerCaster:
                // Both comparisons are strict, so equal hp fails both Upper and Lower.
                return caster.stats.hp > castTarget.stats.hp;
            case EffectConditionType.TargetApUpperCasterForStatusEffect:
                {
                    float casterAP = caster.stats.CalculateAP(0, 0, null);
                    float targetAP = castTarget.stats.CalculateAP(0, 0, null);
                    // AP is computed for both characters with the same zero and null arguments;
                    // equal AP fails both this and the Lower case.
                    if (casterAP < targetAP)
                        return true;
                    return false;
                }
            case EffectConditionType.TargetApLowerCasterForStatusEffect:
                {
                    float casterAP = caster.stats.CalculateAP(0, 0, null);
                    float targetAP = castTarget.stats.CalculateAP(0, 0, null);
                    if (casterAP > targetAP) return true;
                    return false;
                }
            case EffectConditionType.TargetDistLessThan: //시전캐릭 타일에서부터 타겟 캐릭 타일까지의 거리가 컨디션 value보다 적으면 성공
                return caster.assets.tile.GetDistance(castTarget.assets.tile) < preconditionValue;
            case EffectConditionType.CasterCarBelow:
                // CAR below the value passes CasterCarBelow; CAR equal to the value passes
                // CasterCarMore.
                return caster.stats.CalculateCAR(null) < preconditionValue;
            case EffectConditionType.CasterCarMore:
                return caster.stats.CalculateCAR(null) >= preconditionValue;
            case EffectConditionType.UntilMoveStop:
                // Passes as long as the caster has no stayed history recorded.
                return !caster.haveStayedHistory;
            case EffectConditionType.CooperationOver:
                // Uses the CoopCount of the caster's camp. With value 2, Over passes at 2 or more,
                // Below under 2, and Count only at exactly 2.
                return caster.camp.CoopCount >= (int)preconditionValue;
            case EffectConditionType.CooperationBelow:
                return caster.camp.CoopCount < (int)preconditionValue;
            case EffectConditionType.CooperationCount:
                return caster.camp.CoopCount == (int)preconditionValue;
            case EffectConditionType.StigmaCount2:
                {
                    // Second stigma counter, kept on the caster under its own condition type.
                    if (!caster.effects.IsConditionCountEnoughOf(preconditionType, (int)preconditionValue))
                        return false;
                }
                break;
            case EffectConditionType.CasterNearEnermyCountInNormalNRangeMore:
                {
                    // 바로 위에 EffectConditionType.PreCondition_CasterNearEnermyCountInNormal1IsGreaterThan ( preconValue 1 ) 이게 있단말이지..?
                    // 따라서 특정 인접 범위 조건을 체크할 때는 preconValue2 를 사용하는걸로..
                    // 인접 범위의 값의 기준은 preconValue2
                    if (castSkillEffect.preconValue2 <= 0 || castSkillEffect.preconValue2 > 100)
                        return false;

                    // The range is preconValue2, limited to 1 through 100 by the guard above, and
                    // the enemy count in Normal range must reach the value. Example: preconValue2
                    // 2 and value 3 pass with three enemies within that range.
                    if (GetNearCharacterCountInRange(caster, RangeType.Normal, castSkillEffect.preconValue2, false) >= preconditionValue)
                    {
                        return true;
                    }
                    return false;
                }
            case EffectConditionType.CasterNearAllyCountInNormalNRangeMore:
                {
                    if (castSkillEffect.preconValue2 <= 0 || castSkillEffect.preconValue2 > 100)
                        return false;

                    // Ally version of the case above, with the same 1 to 100 range guard.
                    if (GetNearCharacterCountInRange(caster, RangeType.Normal, castSkillEffect.preconValue2, true) >= preconditionValue)
                    {
                        return true;
                    }
                    return false;
                }
            case EffectConditionType.CasterNearAllyCountInSquareNRangeBelow:
                {
                    // EffectConditionType.CasterNearAllyCountInSquare1IsGreaterThan 얘가 preconValue 1 로 체크하니까..
                    // value2에 2 이하 어쩌고.. 조건을 또 걸기 힘들다.. preconValue2로 카운트 조건 넣자..
                    // 인접 범위의 값의 기준은 preconValue2
                    if (castSkillEffect.preconValue2 <= 0 || castSkillEffect.preconValue2 > 100)
                        return false;

                    // Strictly fewer allies than the value passes: value 2 passes with zero or one
                    // ally in Square range preconValue2.
                    if (GetNearCharacterCountInRange(caster, RangeType.Square, castSkillEffect.preconValue2, true) < preconditionValue)
                    {
                        return true;
                    }
                    return false;
                }
            case EffectConditionType.RemainTurnCountSameOrBelow:
                {
                    // An invalid currentTurnNo, as judged by Global.IsInvalidValue, is treated as
                    // 0.
                    byte currentTurn = Global.IsInvalidValue(GameStage.instance.currentTurnNo) ? (byte)0 : GameStage.instance.currentTurnNo;
                    // Turns left after the current one: maxTurnNo 20 and currentTurnNo 17 give 2,
                    // which passes any value of 2 or more.
                    int remainTurn = (int)(GameStage.instance.maxTurnNo - currentTurn - 1);
                    return remainTurn <= preconditionValue;
                }
            case EffectConditionType.CasterHasDecreaseHealRate:
                {
                    if (!caster.effects.HasTakableEffect(SkillEffectType.DECREASE_HEAL_RATE))
                        return false;
                    break;
                }
            case EffectConditionType.TargetDrIsLessThanInCasting:
                {
                    // These in-casting DR checks compute the same way as TargetDrIsLessThan and
                    // TargetDrIsGreaterThan.
                    if (castTarget.stats.CalculateDR(0, null) >= preconditionValue)
                        return false;
                    break;
                }
            case EffectConditionType.TargetDrIsGreaterThanInCasting:
                {
                    if (castTarget.stats.CalculateDR(0, null) < preconditionValue)
                        return false;
                    break;
                }
            case EffectConditionType.NotCasterOnTile:
                // Unlike CasterOnTile, SuddenDeath is not a wildcard here: the case passes
                // whenever the caster's tile type differs from the value.
                if (preconditionValue == (int)MovingType.SuddenDeath)
                {
                    if (caster.assets.tile.movingType != MovingType.SuddenDeath)
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (caster.assets.tile.movingType != (MovingType)preconditionValue)
                        return true;
                    else
                        return false;
                }
            case EffectConditionType.NotTargetOnTile:
                // Same literal comparison, applied to the target's tile.
                if (preconditionValue == (int)MovingType.SuddenDeath)
                {
                    if (castTarget.assets.tile.movingType != MovingType.SuddenDeath)
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (castTarget.assets.tile.movingType != (MovingType)preconditionValue)
                        return true;
                    else
                        return false;
                }
            case EffectConditionType.CasterNearEnemyCountInSquareNRangeMore:
                {
                    // Enemy count in Square range preconValue2, guarded to 1 through 100. Reaching
                    // the value passes here, and the Below case passes only under it.
                    if (castSkillEffect.preconValue2 <= 0 || castSkillEffect.preconValue2 > 100)
                        return false;
                    if (GetNearCharacterCountInRange(caster, RangeType.Square, castSkillEffect.preconValue2, false) >= preconditionValue)
                        return true;
                    return false;
                }
            case EffectConditionType.CasterNearEnemyCountInSquareNRangeBelow:
                {
                    if (castSkillEffect.preconValue2 <= 0 || castSkillEffect.preconValue2 > 100)
                        return false;
                    if (GetNearCharacterCountInRange(caster, RangeType.Square, castSkillEffect.preconValue2, false) < preconditionValue)
                        return true;
                    return false;
                }
            case EffectConditionType.TargetHasBurn:
                {
                    // Burn, fatal injury and overload effects are looked up in the helper's
                    // default container.
                    if (castTarget.effects.HasTakableEffect(SkillEffectType.BURN_STATUS_EFFECT))
                        return true;
                    return false;
                }
            case EffectConditionType.TargetHasFatalInjury:
                {
                    if (castTarget.effects.HasTakableEffect(SkillEffectType.FATAL_INJURY_STATUS_EFFECT))
                        return true;
                    return false;
                }
            case EffectConditionType.TargetHasOverload:
                {
                    if (castTarget.effects.HasTakableEffect(SkillEffectType.OVERLOAD_STATUS_EFFECT))
                        return true;
                    return false;
                }
            case EffectConditionType.CasterHasBurn:
                {
                    if (caster.effects.HasTakableEffect(SkillEffectType.BURN_STATUS_EFFECT))
                        return true;
                    return false;
                }
            case EffectConditionType.CasterHasFatalInjury:
                {
                    if (caster.effects.HasTakableEffect(SkillEffectType.FATAL_INJURY_STATUS_EFFECT))
                        return true;
                    return false;
                }
            case EffectConditionType.CasterHasOverload:
                {
                    if (caster.effects.HasTakableEffect(SkillEffectType.OVERLOAD_STATUS_EFFECT))
                        return true;
                    return false;
                }
            case EffectConditionType.TargetHasBloodCurseDebuff:
                {
                    if (castTarget.effects.HasTakableEffect(SkillEffectType.BLOOD_CURSE_DEBUFF_STATUS_EFFECT))
                        return true;
                    return false;
                }
            case EffectConditionType.Caster_Sleep:
                {
                    // Sleep or REVENGE_ABILITY_UPGRADE on the caster passes, matching the
                    // TargetHasSleep rule.
                    if (caster.effects.HasTakableEffect(SkillEffectType.SLEEP, StatusEffectContainerType.All))
                        return true;
                    if (caster.effects.HasTakableEffect(SkillEffectType.REVENGE_ABILITY_UPGRADE, StatusEffectContainerType.All))
                        return true;
                    return false;
                }
            case EffectConditionType.StartAllyCount:
                {
                    // StartAllyCount and Count_equip_quality make no check in this method and
                    // pass.
                    return true;
                }
            case EffectConditionType.SkillUseSameSkill:
                {
                    // Skills are compared by reference as in SkillUseAnotherSkill; a missing cast
                    // skill or no last active skill fails both cases.
                    if (castSkill == null)
                        return false;
                    if (caster.lastActiveSkill == null)
                        return false;
                    if (castSkill == caster.lastActiveSkill)
                        return true;
                    return false;
                }
            case EffectConditionType.Count_equip_quality:
                {
                    return true;
                }
            case EffectConditionType.Caster_Double_attack:
                {
                    // Either double-attack effect type passes, searched in every container.
                    if (caster.effects.HasTakableEffect(SkillEffectType.DOUBLE_ATTACK, StatusEffectContainerType.All))
                        return true;
                    if (caster.effects.HasTakableEffect(SkillEffectType.DAMAGE_UP_DOUBLE_ATTACK, StatusEffectContainerType.All))
                        return true;
                    return false;
                }
        }

		// Reached by every case that breaks and by precondition types with no case, None included.
		return true;
    }

    /// <summary>The living characters other than the center on the tiles of the range shape around it.</summary>
    private static List<Character> GetNearCharacters(Character center, RangeType rangeType, int range)
    {
        List<Character> result = new List<Character>();
        // A character without a tile has no neighbours and yields an empty list.
        GameMapTile centerTile = center.assets.tile;
        if (centerTile == null)
            return result;

        // AIManager supplies the tile positions of the range shape around the center, limited by
        // OnlyEnableTileRange; a null result also yields an empty list.
        BetterList<PathPoint> tiles = AIManager.instance.GetTypeTiles(rangeType, range, new PathPoint(centerTile.indexX, centerTile.indexY, centerTile.indexZ), findTileOptions.OnlyEnableTileRange);
        if (tiles == null)
            return result;

        for (int i = 0; i < tiles.size; i++)
        {
            // The map is indexed as [Y, Z, X], while the PathPoint was built from indexX, indexY
            // and indexZ in that order.
            GameMapTile tile = GameStage.currentMap[tiles[i].Y, tiles[i].Z, tiles[i].X];
            if (tile == null || !tile.HasCharacterIgnoreItem)
                continue;
            Character member = tile.character;
            // Skips the center itself and anyone dropped out, destroyed or dead, so every count
            // built on this list sees only living characters still in battle.
            if (member == null || member == center || member.DropOut || member.Destroyed || member.stats.IsDead())
                continue;
            // Keeps each character once, even if it is reached through more than one tile.
            if (!result.Contains(member))
                result.Add(member);
        }
        return result;
    }

    /// <summary>How many allies (isAlly) or enemies of the caster stand within the range.</summary>
    private static int GetNearCharacterCountInRange(Character caster, RangeType rangeType, int range, bool isAlly)
    {
        // A character counts as an ally when its camp equals the caster's. With isAlly false,
        // every character of any other camp counts.
        return GetNearCharacters(caster, rangeType, range).FindAll(e => (e.camp == caster.camp) == isAlly).Count;
    }

    /// <summary>How many characters of either side stand within the range of the caster.</summary>
    private static int GetNearTargetCountInRange(Character caster, RangeType rangeType, int range)
    {
        return GetNearCharacters(caster, rangeType, range).Count;
    }

    /// <summary>
    /// Whether caster is among the living characters in the range shape around target's tile; the
    /// search starts from the target, not the caster.
    /// </summary>
    private static bool IsTargetNearCaster(Character target, Character caster, RangeType rangeType, int range)
    {
        return GetNearCharacters(target, rangeType, range).Contains(caster);
    }

    /// <summary>How many of the affected targets stand on the way from the caster to the target.</summary>
    private static int GetInnerAffectedTargetCount(Character caster, Character castTarget, List<Character> affectedTargets)
    {
        GameMapTile casterTile = caster.assets.tile;
        GameMapTile targetTile = castTarget.assets.tile;
        // A missing tile or a missing list counts as no inner targets, which fails
        // IsTargetPenetrated.
        if (casterTile == null || targetTile == null || affectedTargets == null)
            return 0;

        int distance = casterTile.GetDistance(targetTile);
        int count = 0;
        foreach (Character affected in affectedTargets)
        {
            GameMapTile tile = affected.assets.tile;
            if (affected == castTarget || affected == caster || tile == null)
                continue;
            // An affected character lies on a shortest path when its distances to both ends add up
            // to the full distance. With caster and target 4 apart, a character 1 from the caster
            // and 3 from the target counts, while one at 2 and 3 does not. The cast target and the
            // caster are never counted.
            if (casterTile.GetDistance(tile) + tile.GetDistance(targetTile) == distance)
                count++;
        }
        return count;
    }

    /// <summary>Whether the character is a lord whose skill slots hold the skill.</summary>
    private static bool HasLordSkill(ICharDataContainer data, int skillId)
    {
        // Only LordPlayerDataContainer data can hold lord skills; any other data returns false.
        LordPlayerDataContainer lordData = data as LordPlayerDataContainer;
        if (lordData == null)
            return false;
        // Checks the five skill slots, 0 through 4.
        for (int i = 0; i < 5; i++)
        {
            if (lordData.skillId(i) == skillId)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Whether caster can cast skill on target now: a target still in the battle and alive, the
    /// skill castable (its costs only with isCheckCastCosts; an unable-to-act state is ignored with
    /// ignoreActableState, as a skill cast before death is), the target in the skill's range and
    /// of its target type, and with directDamageOnly the skill dealing direct damage to it.
    /// </summary>
    public static bool IsCastableSkillToTarget(Character caster, Skill skill, Character target, bool isCheckCastCosts, bool directDamageOnly = false, bool ignoreActableState = false)
    {
        // A null argument, or a target that has dropped out or is dead, fails before the skill is
        // consulted.
        if (caster == null || skill == null || target == null || target.DropOut || target.stats.IsDead())
        {
            return false;
        }
        // The second argument asks IsCastable to check the actable state unless ignoreActableState
        // is set.
        if (!skill.IsCastable(isCheckCastCosts, !ignoreActableState))
        {
            return false;
        }
        // Range is judged against the target's current tile, and then the skill's target-type rule
        // is applied for this caster and target.
        if (!skill.IsCastableRange(target.assets.tile) || !skill.IsProperSkillTargetType(caster, target))
        {
            return false;
        }
        // With directDamageOnly false the result is true here; otherwise the skill must deal
        // direct damage to the target.
        return !directDamageOnly || skill.IsDirectDamageSkill(caster, target);
    }

    /// <summary>
    /// Whether this cast of caster lands an effect of the given type on target.
    /// </summary>
    public static bool IsSkillEffectCastedToTarget(Character caster, SkillEffectType effectType, Character target, List<CastPowerInfo> castPowerInfos)
    {
        // A null cast power list means no effect was cast.
        if (castPowerInfos == null)
        {
            return false;
        }
        foreach (CastPowerInfo cpInfo in castPowerInfos)
        {
            // Only entries for this exact caster and target pair are examined.
            if (cpInfo.caster != caster || cpInfo.target != target)
            {
                continue;
            }
            foreach (EffectPowerInfo epInfo in cpInfo.epInfos)
            {
                // epInfo.index points into the cast skill's effectData, giving the table row for
                // this effect.
                SkillEffectTable effect = cpInfo.castSkill.effectData[epInfo.index];
                // The effect must have hit, so an unhit effect of the right type does not count.
                if (epInfo.isHited && effect != null && effect.IsEqual(effectType))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Whether a guild raid map bonus (a dungeon passive skill) works in this battle: some
    /// creature of the player's camp meets the precondition of one of its effects.
    /// </summary>
    public static bool CheckGuildRaidPassiveSkillInvocationCondition(int skillID)
    {
        // Members whose data is not a CreatureDataContainer are left out of the check.
        List<CreatureDataContainer> members = new List<CreatureDataContainer>();
        foreach (Character member in GameStage.instance.playerCamp)
        {
            CreatureDataContainer creatureData = member.data as CreatureDataContainer;
            if (creatureData != null)
            {
                members.Add(creatureData);
            }
        }
        return IsGuildRaidPassiveSkillInvoked(skillID, members);
    }

    /// <summary>
    /// The same check before the battle, over the members of the attack team to be played.
    /// </summary>
    public static bool CheckGuildRaidPassiveSkillAtAttackTeam(int skillID)
    {
        List<CreatureDataContainer> members = new List<CreatureDataContainer>();
        // Instance ids of the current attack team are resolved through the creature inventory,
        // with one entry added per id.
        foreach (long instanceID in AttackTeamManager.instance.GetCurrentTeamInstanceIdList())
        {
            members.Add(InventoryCreatureManager.instance.GetItem(instanceID));
        }
        return IsGuildRaidPassiveSkillInvoked(skillID, members);
    }

    /// <summary>
    /// Returns true as soon as any effect of the skill has a precondition met by any member.
    /// IsPreconditionPassedForBonusEffect decides this, using the effect's preconValue2 rather than
    /// preconValue.
    /// </summary>
    private static bool IsGuildRaidPassiveSkillInvoked(int skillID, List<CreatureDataContainer> members)
    {
        // A skill id with no data never invokes.
        SkillData data = SkillDataManager.GetData(skillID);
        if (data == null)
        {
            return false;
        }

        // A skill has four effect slots, and each is tried in order.
        int[] effectIDs = { data.effect01, data.effect02, data.effect03, data.effect04 };
        foreach (int effectID in effectIDs)
        {
            // Invalid ids and ids with no table row are skipped.
            SkillEffectTable effect = Global.IsValidValue(effectID) ? SkillEffectTableManager.GetData(effectID) : null;
            if (effect == null)
            {
                continue;
            }
            foreach (CreatureDataContainer member in members)
            {
                if (IsPreconditionPassedForBonusEffect(member, (EffectConditionType)effect.precondition, effect.preconValue2))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
