/*
 * Builds tooltip and stat display strings from table rows. Each template is split on '@': the
 * first piece is a string.Format pattern, and each later piece is a code that picks the value for
 * the next placeholder. The skill overload reads codes of the form "x-y" or "t-x-y". It resolves
 * them against the skill's own columns or one of its four effect slots, and can follow an effect
 * to a linked skill. The overlap, crystal and ship-part methods apply the same idea to their own
 * tables. Numeric values are usually scaled by a value type from 1 to 4 (×1, ×100, ×1000, ×10000)
 * and printed as magnitudes.
 */
using System;
using FX;
using UnityEngine;

/// <summary>
/// Holds only static helpers, so instances carry no state.
/// </summary>
public class SkillStringManager
{
    public SkillStringManager() {}

    /// <summary>SKillTable용의 툴팁을 가져오는 함수</summary>	
    /// <param name="instanceID">Skill을 적용시킬 생명체의 고유번호</param>
    /// <returns>SKillStirng</returns>
    public static string SkillString(SkillData skillData, long instanceID, byte level)
    {
        // Example: the tooltip "Hit {0} for {1}@1-2@a-3-0" gives the pattern "Hit {0} for {1}" and
        // the codes "1-2" and "a-3-0". Code number n fills placeholder {n-1}.
        string[] skillStaticTexts = skillData.tooltip.Split('@');
        string skillString = skillStaticTexts[0];

        // One slot per code. A tooltip with no '@' gives an empty array, and the pattern is
        // returned through string.Format unchanged as long as it has no placeholders.
        string[] parsings = new string[skillStaticTexts.Length - 1];

        for (int i = 1; i < skillStaticTexts.Length; i++)
        {
            //데이터 중에 TootipTargetType의 None부분이 잘못기재되어있을 수 있어서 2줄필드로 바꿨음.
            string[] parsing = skillStaticTexts[i].Split('-');
            // These are assigned only in the two-field branch before use in the second try block.
            // The other branches end in continue, so the compiler's definite-assignment rule still
            // holds.
            SkillTooltipTargetOtherSkillTableType otherSkillTableType;
            SkillTooltipTargetTableType effectIDDelegate;
            SkillTooptipColumnType column;

            try
            {
                // A two-field code "target-column" reads from the current skill, handled by the
                // second try block below.
                if (parsing.Length == 2)
                {
                    otherSkillTableType = SkillTooltipTargetOtherSkillTableType.None;
                    effectIDDelegate = (SkillTooltipTargetTableType)byte.Parse(parsing[0]);
                    column = (SkillTooptipColumnType)byte.Parse(parsing[1]);
                }
                else if (parsing.Length == 3)
                {
                    // In a three-field code, the first field is a letter from a to d, matched
                    // case-insensitively through ToLower. It selects which effect slot to follow
                    // to a linked skill, and the other two fields are then read from that linked
                    // skill.
                    otherSkillTableType = GetOtherSkillTableType(parsing[0].ToLower());
                    effectIDDelegate = (SkillTooltipTargetTableType)byte.Parse(parsing[1]);
                    column = (SkillTooptipColumnType)byte.Parse(parsing[2]);

                    // An unknown letter leaves this slot null, and string.Format prints a null
                    // argument as an empty string.
                    if (otherSkillTableType == SkillTooltipTargetOtherSkillTableType.None)
                    {
                        string log = string.Format("Not Parsing SkillString : {0} ({1})", skillData.skillName, skillData.tooltip);
                        continue;
                    }

                    // Returns null when the slot's effect id is invalid or the effect is not one
                    // of the link types.
                    SkillData otherSkillData = GetOtherSkillData(skillData, otherSkillTableType, instanceID);

                    if (effectIDDelegate == SkillTooltipTargetTableType.SkillDataSelf)
                    {
                        parsings[i - 1] = SkilDataColumnParsing(otherSkillData, column, level);
                    }
                    else
                    {
                        parsings[i - 1] = SkillEffectDataColumnParsing(otherSkillData
                                                                     , effectIDDelegate, column, instanceID, level);
                    }

                    // Skips the second try block, which would otherwise overwrite this slot with a
                    // value from the current skill.
                    continue;
                }
                else
                {
                    // Codes with one field or more than three fields leave their slot null.
                    continue;
                }
            }
            catch (Exception)
            {
                // A non-numeric field makes byte.Parse throw, and that discards the whole tooltip
                // rather than only this code.
                string log = string.Format("Not Parsing SkillString : {0} ({1})", skillData.skillName, skillData.tooltip);
                return string.Empty;
            }

            try
            {
                // SkillDataSelf reads a column from the skill row itself. The four effect-table
                // targets read from the matching effect row.
                if (effectIDDelegate == SkillTooltipTargetTableType.SkillDataSelf)
                {
                    parsings[i - 1] = SkilDataColumnParsing(skillData, column, level);
                }
                else
                {
                    parsings[i - 1] = SkillEffectDataColumnParsing(skillData
                                                                   , effectIDDelegate, column, instanceID, level);
                }
            }
            catch (Exception)
            {
                string log = string.Format("Not Parsing SkillString : {0} ({1})", skillData.skillName, skillData.tooltip);
                return string.Empty;
            }
        }

        try
        {
            // A placeholder index at or beyond the number of codes throws FormatException, which
            // returns an empty string.
            return string.Format(skillString, parsings);
        }
        catch (Exception)
        {
            string log = string.Format("Not Parsing SkillString : {0} ({1})", skillData.skillName, skillData.tooltip);
            return string.Empty;
        }
    }

    /// <summary>
    /// Maps the lowercase letters a, b, c and d to effect slots 1 to 4. Anything else maps to None.
    /// </summary>
    private static SkillTooltipTargetOtherSkillTableType GetOtherSkillTableType(string parsing)
    {
        switch (parsing)
        {
            case "a":
                return SkillTooltipTargetOtherSkillTableType.SkillEffectTable1;
            case "b":
                return SkillTooltipTargetOtherSkillTableType.SkillEffectTable2;
            case "c":
                return SkillTooltipTargetOtherSkillTableType.SkillEffectTable3;
            case "d":
                return SkillTooltipTargetOtherSkillTableType.SkillEffectTable4;
            default:
                return SkillTooltipTargetOtherSkillTableType.None;
        }
    }

    private static SkillData GetOtherSkillData(SkillData originData, SkillTooltipTargetOtherSkillTableType otherSkillTableType,
                                               long instanceID)
    {
        // Starts at -1 and keeps that value for None, so Global.IsInvalidValue decides the early
        // return.
        int effectId = -1;
        switch (otherSkillTableType)
        {
            case SkillTooltipTargetOtherSkillTableType.SkillEffectTable1:
                effectId = originData.effect01;
                break;
            case SkillTooltipTargetOtherSkillTableType.SkillEffectTable2:
                effectId = originData.effect02;
                break;
            case SkillTooltipTargetOtherSkillTableType.SkillEffectTable3:
                effectId = originData.effect03;
                break;
            case SkillTooltipTargetOtherSkillTableType.SkillEffectTable4:
                effectId = originData.effect04;
                break;
        }

        if (Global.IsInvalidValue(effectId)) return null;

        // The instance id is passed through so the lookup can resolve per-creature effect data.
        SkillEffectTable effectData = SkillEffectOverlappedManager.GetData(effectId, instanceID);

        // Only the four link-style effect types have a linkSkillId to follow. Any other effect
        // type gives null.
        if (effectData != null && //Null Checking
            (effectData.skillEffectType == (int)SkillEffectType.LinkSkill ||
             effectData.skillEffectType == (int)SkillEffectType.ForcedLinkSkill ||
             effectData.skillEffectType == (int)SkillEffectType.SelectListSkill ||
             effectData.skillEffectType == (int)SkillEffectType.ConditionalLinkSkill))
        {
            return SkillDataOverlappedManager.GetData(effectData.linkSkillId, instanceID);
        }

        return null;
    }

    /// <summary>
    /// Handles only effect_chance and turn_end. Any other column yields an empty string.
    /// </summary>
    private static string SkilDataColumnParsing(SkillData skillData, SkillTooptipColumnType column, byte level)
    {
        string parsing = string.Empty;

        switch (column)
        {
            case SkillTooptipColumnType.effect_chance:
                {
                    // The chance is scaled to a percentage and clamped to the range 0 to 100. The
                    // tiny addend lifts float values lying just under a rounding boundary before
                    // one-decimal formatting, so 0.255 becomes "25.5" and 1.2 becomes "100".
                    float effectChance = Math.Max(Math.Min(SkillDataManager.GetEffectChance(skillData, level, null) * 100.0f, 100.0f), 0.0f);
                    parsing = string.Format("{0:0.#}", effectChance + 0.000001f);

                    break;
                }
            case SkillTooptipColumnType.turn_end:
                {
                    // Displays one more than the stored value, so a stored 2 prints as "3".
                    parsing = string.Format("{0}", skillData.turnEnd + 1);
                    break;
                }
        }

        return parsing;
    }

    private static string SkillEffectDataColumnParsing(SkillData skillData,
                                                       SkillTooltipTargetTableType effectIDDel,
                                                       SkillTooptipColumnType column, long instanceID, byte level)
    {
        // Stays 0 when the target is SkillDataSelf or outside the four slots. In that case the
        // lookup is expected to miss, and the error branch below runs.
        int effectID = 0;

        switch (effectIDDel)
        {
            case SkillTooltipTargetTableType.SkillEffectTable1:
                effectID = skillData.effect01;
                break;
            case SkillTooltipTargetTableType.SkillEffectTable2:
                effectID = skillData.effect02;
                break;
            case SkillTooltipTargetTableType.SkillEffectTable3:
                effectID = skillData.effect03;
                break;
            case SkillTooltipTargetTableType.SkillEffectTable4:
                effectID = skillData.effect04;
                break;
        }

        string parsing = string.Empty;
        SkillEffectTable skillEffectTable = SkillEffectOverlappedManager.GetData(effectID, instanceID);

        //SkillEffect Categorize
        if (skillEffectTable == null)
        {
            // Logs the failing code in its original "@target-column" form to help find the bad
            // table row.
            string log = string.Format("Not found skillEffectTable {0} in {1} / parameter : @{2}-{3}", effectID, skillData.skillName, (int)effectIDDel, (int)column);
            Debug.LogError(log);
            return string.Empty;
        }

        switch (column)
        {
            case SkillTooptipColumnType.effect_chance:
                {
                    // Same clamped percentage as the skill-level chance, but the effect row is
                    // passed so the chance can come from the effect.
                    float effectChance = Math.Max(Math.Min(SkillDataManager.GetEffectChance(skillData, level, skillEffectTable) * 100.0f, 100.0f), 0.0f);
                    parsing = string.Format("{0:0.#}", effectChance + 0.000001f);
                    break;
                }
            case SkillTooptipColumnType.precon_value:
                {
                    if (Global.IsInvalidValue(skillEffectTable.preconValue))
                    {
                        parsing = string.Empty;
                    }

                    // A precondition value below 1 is treated as a fraction and shown as a
                    // percentage, so 0.25 prints as "25". A value of 1 or more prints as it is, so
                    // 3 prints as "3".
                    float znum = (skillEffectTable.preconValue < 1.0f) ? 100.0f : 1.0f;
                    var onum = skillEffectTable.preconValue * znum;

                    parsing = string.Format("{0:0.#}", onum + 0.000001f);
                    break;
                }
            case SkillTooptipColumnType.effect_value:
                {
                    // The level-adjusted value is scaled by effectValueType. For example, type 2
                    // with -0.125 prints "12.5", and type 4 with 0.0015 prints "15". Types outside
                    // 1 to 4 leave the string empty.
                    var effectValue = skillEffectTable.finalEffectValue(level);

                    if (Global.IsInvalidValue(skillEffectTable.effectValueType))
                    {
                        parsing = string.Empty;
                    }

                    if (skillEffectTable.effectValueType == 1)
                    {
                        parsing = string.Format("{0:0}", Math.Abs(effectValue * 1)); // 값
                    }
                    else if (skillEffectTable.effectValueType == 2)
                    {
                        parsing = string.Format("{0:0.###}", Math.Abs(effectValue * 100)); // 값
                    }
                    else if (skillEffectTable.effectValueType == 3)
                    {
                        parsing = string.Format("{0:0}", Math.Abs(effectValue * 1000)); // 값
                    }
                    else if (skillEffectTable.effectValueType == 4)
                    {
                        parsing = string.Format("{0:0}", Math.Abs(effectValue * 10000)); // 값
                    }
                    
                    break;
                }
            case SkillTooptipColumnType.max_parameter:
                {
                    // Uses the same four-way scaling on maxParameterValue, keyed by the effect's
                    // effectValueType.
                    if (Global.IsInvalidValue(skillEffectTable.effectValueType))
                    {
                        parsing = string.Empty;
                    }

                    if (skillEffectTable.effectValueType == 1)
                    {
                        parsing = string.Format("{0:0}", Math.Abs(skillEffectTable.maxParameterValue * 1)); // 값
                    }
                    else if (skillEffectTable.effectValueType == 2)
                    {
                        parsing = string.Format("{0:0.###}", Math.Abs(skillEffectTable.maxParameterValue * 100)); // 값
                    }
                    else if (skillEffectTable.effectValueType == 3)
                    {
                        parsing = string.Format("{0:0}", Math.Abs(skillEffectTable.maxParameterValue * 1000)); // 값
                    }
                    else if (skillEffectTable.effectValueType == 4)
                    {
                        parsing = string.Format("{0:0}", Math.Abs(skillEffectTable.maxParameterValue * 10000)); // 값
                    }
                    
                    break;
                }
        }

        return parsing;
    }

    /// <summary>
    /// Fills the overlap table's equip description. Each code is "group-column": group 0 reads the
    /// equip fields, and groups 1 to 4 read an effect's extra value.
    /// </summary>
    public static string SkillString(SkillOverlapTable skillOverlap)
    {
        string[] skillStaticTexts = skillOverlap.desEquip.Split('@');
        string skillString = skillStaticTexts[0];

        string[] parsings = new string[skillStaticTexts.Length - 1];

        for (int i = 1; i < skillStaticTexts.Length; i++)
        {
            string[] parsing = skillStaticTexts[i].Split('-');

            // Any code without a '-' has no second field, so the index below is out of range.
            // Codes are expected to always carry both fields.
            if (parsing[0].CompareTo("0") == 0)
            {
                if (parsing[1].CompareTo("0") == 0) // 장착 대상_범위
                {
                    // The range fields are cast to short before Abs, so negative stored ranges
                    // print as positive whole numbers.
                    parsings[i - 1] = Math.Abs((short)skillOverlap.range).ToString();
                }
                else if (parsing[1].CompareTo("1") == 0) // 장착 대상_효과 범위
                {
                    parsings[i - 1] = Math.Abs((short)skillOverlap.effectRange).ToString();
                }
                else if (parsing[1].CompareTo("2") == 0) // 장착 대상_발현 확률
                {
                    // The equip effect chance goes through GetPercentString, so it is clamped to 0
                    // to 100 percent.
                    parsings[i - 1] = GetPercentString(Math.Abs(skillOverlap.effectChance));
                }
                else if (parsing[1].CompareTo("3") == 0) // 장착 대상_턴 종료
                {
                    parsings[i - 1] = Math.Abs((short)skillOverlap.turnEnd).ToString();
                }
                else if (parsing[1].CompareTo("4") == 0) // 장착 대상_사용 스킬포인트
                {
                    parsings[i - 1] = Math.Abs(skillOverlap.useParameter).ToString();
                }
                else
                {
                    // An unknown column in group 0 abandons the whole description and returns an
                    // empty string.
                    string log = string.Format("Not Parsing SkillString of SKillOverlapTable : {0} ({1})", skillOverlap.skillId,
                                            skillOverlap.desEquip);
                    return string.Empty;
                }
            }
            else
            {
                float value = 0;

                switch (parsing[0])
                {
                    case "1":
                        value = skillOverlap.effect01Extravalue;
                        break; // 효과01_추가값
                    case "2":
                        value = skillOverlap.effect02Extravalue;
                        break; // 효과02_추가값
                    case "3":
                        value = skillOverlap.effect03Extravalue;
                        break; // 효과03_추가값
                    case "4":
                        value = skillOverlap.effect04Extravalue;
                        break; // 효과04_추가값
                    default:
                        string log = string.Format("Not Parsing SkillString of SKillOverlapTable : {0} ({1})", skillOverlap.skillId,
                                skillOverlap.desEquip);
                        return string.Empty;
                }

                // Sign is dropped before any display mode, matching the other value columns.
                value = Math.Abs(value);

                // Column 1 prints the raw float, column 2 prints a clamped percentage, and column
                // 3 scales by 10000 to a whole number, so 0.0015 prints as "15".
                if (parsing[1].CompareTo("1") == 0) // X 값
                {
                    parsings[i - 1] = value.ToString();
                }
                else if (parsing[1].CompareTo("2") == 0) // X% 값
                {
                    parsings[i - 1] = GetPercentString(value);
                }
                else if (parsing[1].CompareTo("3") == 0)
                {
                    parsings[i - 1] = string.Format("{0:0}", value * 10000);
                }
                else
                {
                    string log = string.Format("Not Parsing SkillString of SKillOverlapTable : {0} ({1})", skillOverlap.skillId,
                            skillOverlap.desEquip);
                    return string.Empty;
                }
            }
        }

        try
        {
            return string.Format(skillString, parsings);
        }
        catch (Exception)
        {
            string log = string.Format("Not Parsing SkillString of SKillOverlapTable : {0} ({1})", skillOverlap.skillId,
                                       skillOverlap.desEquip);
            return string.Empty;
        }
    }


    /* 소울기어 */
    public static string GetSoulGearStatString(SoulGearTable soulGearTable, int statIndex, bool isUseStatColor)
    {
        // A missing table row yields an empty line rather than an exception.
        if (soulGearTable == null)
        {
            return string.Empty;
        }

        // idx counts only stats above zero, in the fixed order hp, mp, attack, dr, cr, dgr, hr,
        // cadr, mastery, car, movePoint, mpRegen. statIndex is a position among the present stats.
        // For example, with hp 0, mp 50 and attack 10, index 0 gives mp, index 1 gives attack, and
        // a negative index also gives the first present stat.
        int idx = 0;
        if (soulGearTable.hp > 0)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonHp, soulGearTable.hp, 1f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.mp > 0)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonMp, soulGearTable.mp, 1f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.attack > 0)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonAp, soulGearTable.attack, 1f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.dr > 0.0f)
        {
            // Rate stats are scaled by 10000 for display, so 0.0125 prints as 125.
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonDr, soulGearTable.dr, 10000f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.cr > 0.0f)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonCr, soulGearTable.cr, 10000f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.dgr > 0.0f)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonDgr, soulGearTable.dgr, 10000f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.hr > 0.0f)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonHr, soulGearTable.hr, 10000f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.cadr > 0.0f)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonCadr, soulGearTable.cadr, 10000f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.mastery > 0.0f)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonMastery, soulGearTable.mastery, 10000f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.car > 0.0f)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonCar, soulGearTable.car, 10000f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.movePoint > 0)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonMoveRange, soulGearTable.movePoint, 1f, isUseStatColor);
            idx++;
        }
        if (soulGearTable.mpRegen > 0)
        {
            if (idx >= statIndex) return BuildSoulGearStatString(UIText.CommonManaRegen, soulGearTable.mpRegen, 1f, isUseStatColor);
            idx++;
        }

        // Reached when statIndex is at or beyond the number of positive stats, which lets callers
        // loop until they get an empty string.
        return string.Empty;
    }

    static string BuildSoulGearStatString(UIText statName, float statValue, float statDisplayMultipleValue, bool isUseStatColor)
    {
        // The multiplier is applied before formatting, and the value is shown with up to two
        // decimals.
        statValue *= statDisplayMultipleValue;

        string statInfo = null;
        if (isUseStatColor == true)
        {
            // Wraps the localized name and the value in bracketed hex color codes, separated by
            // two spaces.
            statInfo = string.Format("{0}{1}  {2}{3:0.##}", "[e0caba]", StringTableManager.GetString(statName), "[ffffff]", statValue);
        }
        else
        {
            // The plain form is "Name : value", with no color codes.
            statInfo = string.Format("{0} : {1:0.##}", StringTableManager.GetString(statName), statValue);
        }

        return statInfo;
    }

	static string GetPercentString(float value)
	{
		// Turns a fraction into a percentage clamped to 0 to 100 with one decimal, so 0.3 prints
		// as "30" and 1.5 prints as "100".
		value = Math.Max (Math.Min (value * 100.0f, 100.0f), 0.0f);
		return string.Format ("{0:0.#}", value + 0.000001f);
	}

    /// <summary>Crystal SKillTable용의 툴팁을 가져오는 함수</summary>	
    /// <param name="crystalSkillData">skill Table</param>
    /// <returns>CrystalSKillStirng</returns>
    public static string CrystalSkillString(CrystalSkillInfo crystalSkillData, int level)
    {
        string[] skillStaticTexts = crystalSkillData.skillDesc.Split('@');
        string skillString = skillStaticTexts[0];

        string[] parsings = new string[skillStaticTexts.Length - 1];

        SkillTooltipTargetTableType crystalDataIdx = SkillTooltipTargetTableType.SkillDataSelf;
       
        for (int i = 1; i < skillStaticTexts.Length; ++i)
        {
            // Each crystal code is a single number naming an effect slot, with no column field.
            // This parse has no try block, so a non-numeric code throws to the caller.
            crystalDataIdx = (SkillTooltipTargetTableType)byte.Parse(skillStaticTexts[i]);

            CrystalSkillData effectData;
            switch (crystalDataIdx)
            {
            case SkillTooltipTargetTableType.SkillEffectTable1:
                effectData = CrystalSkillDataManager.GetData(crystalSkillData.effect01Id);
                break;
            case SkillTooltipTargetTableType.SkillEffectTable2:
                effectData = CrystalSkillDataManager.GetData(crystalSkillData.effect02Id);
                break;
            case SkillTooltipTargetTableType.SkillEffectTable3:
                effectData = CrystalSkillDataManager.GetData(crystalSkillData.effect03Id); 
                break;
            case SkillTooltipTargetTableType.SkillEffectTable4:
                effectData = CrystalSkillDataManager.GetData(crystalSkillData.effect04Id);
                break;
            // SkillDataSelf and any unmapped value give an empty placeholder instead of failing.
            default:
                effectData = null;
                break;
            }

            if (effectData == null)
            {            
                parsings[i -1] = string.Empty;
            }
            else
            {                
                // The level is clamped to the range 1 to crystalSkillMaxLv, and the value grows
                // linearly from value01. For example, value01 0.1 and value01Factor 0.02 at level
                // 3 give 0.14, which prints as "14" for type 2.
                int skillLevel = Mathf.Clamp(level, 1, crystalSkillData.crystalSkillMaxLv);
                parsings[i - 1] = GetCrystalValueString(effectData.effectValueType,
                                                      (float)(effectData.value01 + ((skillLevel - 1) * (float)effectData.value01Factor)));
            }
        }

        try
        {
            return string.Format(skillString, parsings);
        }
        catch (Exception)
        {
            string log = string.Format("Not Parsing SkillString : {0} ({1})", crystalSkillData.skillName, crystalSkillData.skillDesc);
            return string.Empty;
        }
    }

    private static string GetCrystalValueString(byte pValueType, float pValue)
    {
        string str = string.Empty;

        // An invalid value type gives an empty string before the scale switch runs.
        if (Global.IsInvalidValue(pValueType))
        {
            return str = string.Empty;
        }

        // Uses the same scale table as skill effect values. Types outside 1 to 4 leave the string
        // empty.
        switch (pValueType)
        {
        case 1:
            str = string.Format("{0:0}", Math.Abs(pValue * 1));
            break;
        case 2:
            str = string.Format("{0:0.###}", Math.Abs(pValue * 100));
            break;
        case 3:
            str = string.Format("{0:0}", Math.Abs(pValue * 1000));
            break;
        case 4:
            str = string.Format("{0:0}", Math.Abs(pValue * 10000));
            break;
        }

        return str;
    }

    public static string GetFlyingShipPartsString(ExpeditionPartTable data, int level)
    {
        if (data == null)
        {
            return string.Empty;
        }

        // Scales linearly with level, so partFactor 0.0041 at level 3 gives 0.0123.
        float result = data.partFactor * level;
        string parseResult = string.Empty;
        
        switch (data.parsingType)
        {
            case 1:
                parseResult = result.ToString();
                break;
            case 2:
                result = result * 100f;
                // Keeps two significant digits, so 0.0123 scaled to 1.23 prints as "1.2".
                parseResult = string.Format("{0:G2}", result);
                break;
            case 3:
                result = result * 1000f;
                parseResult = string.Format("{0:0}", result);
                break;
            case 4:
                result = result * 10000f;
                parseResult = string.Format("{0:0}", result);
                break;
        }

        // desc is expected to contain {0}. An unknown parsingType fills it with an empty string,
        // and this format has no try block.
        return string.Format(data.desc, parseResult);
    }
}
