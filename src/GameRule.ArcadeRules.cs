/*
 * Answers rule questions for arcade dungeons: how far a unit may move, which skills are blocked or
 * fixed to a level, whether damage revisions, items, runes and set effects apply, and whether a
 * dungeon may be swept or repeated. Each stage check first asks whether a GameStage instance
 * exists and returns a plain default when none does. A rule takes effect only when the stage type
 * is ArcadeDungeon and ArcadeDungeonManager reports that rule's flag as set. The rule's values are
 * then read from the manager by rule and index.
 */
using UnityEngine;
using EnumDefine;

public partial class GameRule : MonoBehaviour
{
    /// <summary>
    /// Caps the range at the rule's first value: with a rule value of 3, an original range of 5
    /// gives min(3, 5) = 3, while an original of 2 stays 2.
    /// </summary>
    public static byte GetAdjustedMoveRange(byte OrgMoveRange)
    {
        if(GameStage.IsInstanceExist() == false)
        {
            return OrgMoveRange;
        }
        
        // The && short-circuits, so ArcadeDungeonManager is consulted only on arcade dungeon
        // stages.
        if(GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.LimitMaximumMove))
        {
            return (byte)Mathf.Min((byte)ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.LimitMaximumMove, 0), OrgMoveRange);
        }

        return OrgMoveRange;
    }

    /// <summary>
    /// Up to two blocked skills are stored at rule value indexes 0 and 1. A skill index matching
    /// either one is unusable; everything else stays usable, including when no stage exists.
    /// </summary>
    public static bool CheckSkillUsable(int SkillIdx)
    {
        if (GameStage.IsInstanceExist() == false)
        {
            return true;
        }

        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.LimitSpecificSkill))
        {
            int blockSkillIdx = (int)ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.LimitSpecificSkill, 0);
            if ( blockSkillIdx == SkillIdx )
            {
                return false;
            }

            blockSkillIdx = (int)ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.LimitSpecificSkill, 1);
            if( blockSkillIdx == SkillIdx )
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the rule's first value as the adjustment, and 0 when there is no stage or the rule
    /// is off.
    /// </summary>
    public float AdjustSkillEffectChance()
    {
        if(GameStage.IsInstanceExist() == false)
        {
            return 0.0f;
        }

        if(GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.SkillChanceAdjust))
        {
            return ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.SkillChanceAdjust, 0);
        }

        return 0.0f;
    }

    /// <summary>
    /// Shares the FixSkillLevel flag with GetFixedTargetSkillLevel.
    /// </summary>
    public static bool FixTargetSkillLevel()
    {
        if(GameStage.IsInstanceExist() == false)
        {
            return false;
        }

        if(GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.FixSkillLevel))
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Returns 0 both when the rule is off and when the fixed level is 0, so only
    /// FixTargetSkillLevel tells those cases apart.
    /// </summary>
    public static byte GetFixedTargetSkillLevel()
    {
        if (GameStage.IsInstanceExist() == false)
        {
            return 0;
        }

        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.FixSkillLevel))
        {
            return (byte)ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.FixSkillLevel, 0);
        }

        return 0;
    }


    /// <summary>
    /// Revision stays on by default and is switched off only by the NoReviseDGR rule.
    /// IsUsingRevisedDR works the same way with NoReviseDR.
    /// </summary>
    public bool IsUsingRevisedDGR()
    {
        if (GameStage.IsInstanceExist() == false)
        {
            return true;
        }

        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.NoReviseDGR))
        {
            return false;
        }

        return true;
    }

    public bool IsUsingRevisedDR()
    {
        if (GameStage.IsInstanceExist() == false)
        {
            return true;
        }

        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.NoReviseDR))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The item, rune and set-effect checks return false by default and return true only under
    /// their matching arcade rule.
    /// </summary>
    public bool IsNoItemRule()
    {
        if (GameStage.IsInstanceExist() == false)
        {
            return false;
        }

        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.NoItem))
        {
            return true;
        }

        return false;
    }
    public bool IsNoRuneRule()
    {
        if (GameStage.IsInstanceExist() == false)
        {
            return false;
        }

        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.NoRune))
        {
            return true;
        }

        return false;
    }

    public bool IsNoSetItemRule()
    {
        if (GameStage.IsInstanceExist() == false)
        {
            return false;
        }

        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon && ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.NoSetItemEffect))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sweeping needs two things: SweepPlayManager must allow the dungeon's id, and IsTogTestRoom
    /// must report false. curDungeon is dereferenced right away, so it must not be null.
    /// </summary>
    public static bool IsCanDungeonSweep(DungeonData curDungeon)
    {
        if (SweepPlayManager.instance.IsDungeonSweep(curDungeon.dgId) == false)
        {
            return false;
        }
        if(IsTogTestRoom(curDungeon))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unlike sweeping, repeating needs no permission from SweepPlayManager; only test rooms are
    /// refused.
    /// </summary>
    public static bool IsCanDungeonRepeat(DungeonData curDungeon)
    {
        if(IsTogTestRoom(curDungeon))
        {
            return false;
        }
        
        return true;
    }


    /// <summary>
    /// Cooperative attacks join only an active skill that deals direct damage.
    /// </summary>
    public bool IsCastableSkillWithCoopPlay(Skill skill)
    {
        // A null skill returns false without calling IsActive.
        return skill != null && skill.IsActive() && skill.IsDirectSkill();
    }

    /// <summary>
    /// The level a skill has for its owner in battle (base, bonus and the stage's fixed level).
    /// </summary>
    public byte GetSkillLevel(SkillData skillData, Character owner)
    {
        // Looks the level up in the owner's data by the skill's id.
        return owner.data.skillLevel(skillData.skillId);
    }

    /// <summary>
    /// The level a creature has learned a skill to, without equipment bonuses.
    /// </summary>
    public int GetSkillBaseLevel(SkillData skillData, InventoryCreatureData creatureData)
    {
        // Reads the level from the creature's inventory data by skill id.
        return creatureData.SkillBaseLevel(skillData.skillId);
    }
}
