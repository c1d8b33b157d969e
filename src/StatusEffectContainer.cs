/*
 * Holds every status effect on one character in four lists indexed by the numeric value of
 * StatusEffectContainerType (Buff, Debuff, Passive, ByTile), plus a side list that tracks copied
 * buffs which are also stored in the Buff list. Query methods walk the lists chosen by
 * IsMatchContainerType, where All matches every list and BuffAndDebuff matches the first two, and
 * return the first hit, every hit, a count, or a sum, minimum or maximum of finalEffectValue.
 * PushEffect trims overlapping stacks and full lists before appending, then applies the effect,
 * refreshes passive invocations, shows a popup and raises Affect events. Every removal in this
 * class goes through RemoveEffectAt, which undoes those steps. The turn and game lifecycle methods
 * forward each phase to the effects and drop the ones whose turns have run out, while condition
 * counters and invocation updates touch the Passive list alone.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;



public class StatusEffectContainer : IBasicDataContainer, IDataContainer
{
    /// <summary>
    /// Character whose effects these are; new StatusEffects are built with it, and popups and the
    /// revive check in TakeEffects use it.
    /// </summary>
    public Character owner { get; private set; }

    /// <summary>
    /// Number of lists in effectLists; each index from 0 to 3 needs a matching entry in
    /// MaxStatusEffectNum and a matching StatusEffectContainerType value.
    /// </summary>
    public const int MaxStatusEffectContainerNum = 4;

    /// <summary>
    /// Indexed by (int)StatusEffectContainerType. New effects are appended, so index 0 of each list
    /// is its oldest entry, which PushEffect evicts when the list is full.
    /// </summary>
    private List<StatusEffect>[] effectLists = new List<StatusEffect>[MaxStatusEffectContainerNum];
    /// <summary>
    /// Copied buffs in insertion order, each also present in the Buff list. Index 0 is the oldest
    /// copy and is the one evicted when the copy limit is reached; entries leave this list only
    /// through RemoveEffectAt or never.
    /// </summary>
    private List<StatusEffectCopied> copiedEffectLists = new List<StatusEffectCopied>();

    public StatusEffectContainer(Character owner)
    {
        this.owner = owner;

        // All four lists are created up front, so the queries below never meet a null list, only
        // empty ones.
        for (int i = 0; i < MaxStatusEffectContainerNum; i++)
            this.effectLists[i] = new List<StatusEffect>();
    }

    /// <summary>
    /// Per-list caps, checked by IsContainerFull as Count &gt;= cap. Example: with 20 buffs
    /// present, pushing a 21st buff first removes Buff index 0, leaving 20. Passive and ByTile use
    /// int.MaxValue, so in practice they never fill.
    /// </summary>
    public static readonly int[] MaxStatusEffectNum = new int[]
    {
        20,  /* Buff */
        20,  /* Debuff */
        int.MaxValue, /* Passive */
        int.MaxValue, /* ByTile */
    };

    public bool IsAbnormalState
    {
        get
        {
            // Scans all four lists and returns true at the first effect that is takable as
            // Charmed, Confusion or Provoked; with no effects it returns false. The single-state
            // properties below follow the same scan for one type.
            for (int i = 0; i < this.effectLists.Length; i++)
            {
                var statusEffectList = this.effectLists[i];

                foreach (var statusEffect in statusEffectList)
                {
                    if (statusEffect.IsTakable(SkillEffectType.Charmed) == true ||
                        statusEffect.IsTakable(SkillEffectType.Confusion) == true ||
                        statusEffect.IsTakable(SkillEffectType.Provoked) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public bool IsCharmed
    {
        get
        {
            for (int i = 0; i < this.effectLists.Length; i++)
            {
                var statusEffectList = this.effectLists[i];

                foreach (var statusEffect in statusEffectList)
                {
                    if (statusEffect.IsTakable(SkillEffectType.Charmed) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public bool IsConfusion
    {
        get
        {
            for (int i = 0; i < this.effectLists.Length; i++)
            {
                var statusEffectList = this.effectLists[i];

                foreach (var statusEffect in statusEffectList)
                {
                    if (statusEffect.IsTakable(SkillEffectType.Confusion) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public bool IsProvoked
    {
        get
        {
            for (int i = 0; i < this.effectLists.Length; i++)
            {
                var statusEffectList = this.effectLists[i];

                foreach (var statusEffect in statusEffectList)
                {
                    if (statusEffect.IsTakable(SkillEffectType.Provoked) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public bool IsNoAttack
    {
        get
        {
            for (int i = 0; i < this.effectLists.Length; i++)
            {
                var statusEffectList = this.effectLists[i];
                foreach (var statusEffect in statusEffectList)
                {
                    if (statusEffect.IsTakable(SkillEffectType.NoAttack) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public bool IsSealed
    {
        get
        {
            for (int i = 0; i < this.effectLists.Length; i++)
            {
                var statusEffectList = this.effectLists[i];

                foreach (var statusEffect in statusEffectList)
                {
                    if (statusEffect.IsTakable(SkillEffectType.Seal) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 저주 상태인가?
    /// </summary>
    public bool IsCursed
    {
        get
        {
            for (int i = 0; i < this.effectLists.Length; i++)
            {
                var statusEffectList = this.effectLists[i];

                foreach (var statusEffect in statusEffectList)
                {
                    if (statusEffect.IsTakable(SkillEffectType.Curse) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Same scan as the properties above, written with index loops, for the Reflect_debuff type.
    /// </summary>
    public bool IsReflectDebuff
    {
        get
        {
            for (int i = 0; i < this.effectLists.Length; i++)
            {
                for (int j = 0; j < this.effectLists[i].Count; j++)
                {
                    if (this.effectLists[i][j].IsTakable(SkillEffectType.Reflect_debuff))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }


    /// <summary>
    /// The enum value is used directly as the array index, so it relies on the same ordering as
    /// effectLists.
    /// </summary>
    private int GetMaxStatusEffectNum(StatusEffectContainerType containerType)
    {
        return MaxStatusEffectNum[(int)containerType];
    }

    /// <summary>
    /// Full means the count has reached the cap; PushEffect reacts by evicting the oldest entry
    /// rather than refusing the new one.
    /// </summary>
    private bool IsContainerFull(StatusEffectContainerType containerType)
    {
        return (this.effectLists[(int)containerType].Count >= MaxStatusEffectNum[(int)containerType]) ? true : false;
    }

    /// <summary>
    /// Decides whether list index containerIndex takes part in a query. Examples: index 1 (Debuff)
    /// matches Debuff, BuffAndDebuff and All, but not Buff; index 2 (Passive) matches only Passive
    /// and All.
    /// </summary>
    private bool IsMatchContainerType(int containerIndex, StatusEffectContainerType containerType)
    {
        if (containerType == StatusEffectContainerType.All)
        {
            return true;
        }

        // The loop index is cast back to the enum, which only works because list i holds the
        // container whose enum value is i.
        StatusEffectContainerType effectContainerType = (StatusEffectContainerType)containerIndex;
        if (effectContainerType == containerType
            || ((effectContainerType == StatusEffectContainerType.Buff
                || effectContainerType == StatusEffectContainerType.Debuff)
            && containerType == StatusEffectContainerType.BuffAndDebuff))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 특정 스킬로부터 자신에게 적용된 효과를 가져온다
    /// </summary>
    /// <param name="skill">자신에게 어떠한 효과를 적용한 스킬</param>
    public StatusEffect GetEffect(Skill skill, StatusEffectContainerType containerType)
    {
        // Returns the first effect whose IsEqual(skill) is true, searching lists in index order
        // and oldest first within a list; null when nothing matches.
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var statusEffectList = this.effectLists[i];

            foreach (var effect in statusEffectList)
            {
                if (effect.IsEqual(skill) == true)
                {
                    return effect;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 특정 효과타입을 가진 스킬로부터 자신에게 적용된 효과를 가져온다
    /// </summary>
    public StatusEffect GetEffect(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        // Matches on the effect data alone, without the IsTakable check that GetTakableEffect
        // uses, so it can return an effect that the takable queries would skip.
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var statusEffectList = this.effectLists[i];

            foreach (var effect in statusEffectList)
            {
                if (effect.statusEffectData.IsEqual(effectType) == true)
                {
                    return effect;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 특정 상태의 리스트를 가져온다
    /// </summary>
    public List<StatusEffect> GetEffectList(byte effectType, int preconValue, StatusEffectContainerType containerType)
    {
        // An effect is included only when both preconValue2 and the raw skillEffectType byte
        // match; a new list is returned on each call and is empty when nothing matches.
        List<StatusEffect> takableEffectList = new List<StatusEffect>();
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }
            var statusEffectList = this.effectLists[i];

            foreach (var effect in statusEffectList)
            {
                if (effect.statusEffectData.preconValue2 != preconValue)
                    continue;

                if (effect.statusEffectData.skillEffectType == effectType)
                    takableEffectList.Add(effect);
            }
        }

        return takableEffectList;
    }

    /// <summary>
    /// 특정 상태의 리스트를 가져온다
    /// </summary>
    public List<StatusEffect> GetTakableEffectList(SkillEffectType effectType, int skillid, StatusEffectContainerType containerType)
    {
        // Keeps effects linked to the given skill id that are also takable for effectType; list
        // order follows container index, then age.
        List<StatusEffect> takableEffectList = new List<StatusEffect>();
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var statusEffectList = this.effectLists[i];
            foreach (var effect in statusEffectList)
            {
                if (effect.statusEffectData.linkSkillId != skillid)
                    continue;

                if (effect.IsTakable(effectType) == true)
                    takableEffectList.Add(effect);
            }
        }

        return takableEffectList;
    }

    /// <summary>
    /// Returns the live list of the first matching container, not a copy, so callers that add or
    /// remove entries change this container directly and bypass the bookkeeping in PushEffect and
    /// RemoveEffectAt. For All or BuffAndDebuff the result is the Buff list alone.
    /// </summary>
    public List<StatusEffect> GetEffectContainer(StatusEffectContainerType containerType)
    {
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var statusEffectList = this.effectLists[i];
            return statusEffectList;
        }

        return null;
    }

    public List<StatusEffect> GetStatusEffectListCanCopy()
    {
        // Only the Buff and Passive lists are candidates; the result lists qualifying buffs first,
        // then qualifying passives, each in age order.
        var buffList = this.GetEffectContainer(StatusEffectContainerType.Buff);
        var passiveList = this.GetEffectContainer(StatusEffectContainerType.Passive);
        List<StatusEffect>[] copyList = {buffList, passiveList};

        List<StatusEffect> resultList = new List<StatusEffect>();
        foreach (List<StatusEffect> effectList in copyList)
        {
            foreach (var statusEffect in effectList)
            {
                //활성화된 경우만 
                if (statusEffect.isInvoked == false)
                {
                    continue;
                }

                //버프 아이콘이 없는 경우도 제외
                if (Global.IsInvalidValue(statusEffect.iconName) || statusEffect.iconName.Contains("SkillIcon") == false)
                {
                    continue;
                }

                //버프인 경우만 
                if (statusEffect.IsBuff() == false)
                {
                    continue;
                }

                //받으면 죽은스킬복사저주는 복사하지 않도록 한다
                if (statusEffect.statusEffectData.IsEqual(SkillEffectType.CopyDeathCurse))
                {
                    continue;
                }

                //복사본은 제외
                if (statusEffect is StatusEffectCopied)
                {
                    continue;
                }

                // Sealed effects are excluded.
                if (statusEffect.IsSealed == true)
                {
                    continue;
                }

                // 스킬에 의한것은 복사 할 수 없도록 수정
                if (statusEffect.skillFromType != SkillFromType.Default)
                {
                    continue;
                }
                
                resultList.Add(statusEffect);
            }
        }

        return resultList;
    }

    /// <summary>
    /// 버프 아이콘을 표시할 수 있는 효과를 가져옴
    /// </summary>
    public List<StatusEffect> GetEffectContinerCanShowBuffIcon()
    {
        // Unlike the copy list above, debuffs, passives and tile effects are included here; the
        // filter is only invoked, carrying a SkillIcon icon, and not sealed.
        var buffList = this.GetEffectContainer(StatusEffectContainerType.Buff);
        var debuffList = this.GetEffectContainer(StatusEffectContainerType.Debuff);
        var passiveBuffList = this.GetEffectContainer(StatusEffectContainerType.Passive);
        var tileEffectList = this.GetEffectContainer(StatusEffectContainerType.ByTile);
        List<StatusEffect>[] tileEffectListArr = { buffList, debuffList, passiveBuffList, tileEffectList };


        List<StatusEffect> resultList = new List<StatusEffect>();
        foreach (List<StatusEffect> effectList in tileEffectListArr)
        {
            foreach (var statusEffect in effectList)
            {
                //비 활성화인 경우 제외 
                if (statusEffect.isInvoked == false)
                {
                    continue;
                }

                //버프 아이콘이 없는 경우도 제외
                if (Global.IsInvalidValue(statusEffect.iconName) || statusEffect.iconName.Contains("SkillIcon") == false)
                {
                    continue;
                }

                if (statusEffect.IsSealed == true)
                {
                    continue;
                }

                resultList.Add(statusEffect);
            }
        }

        return resultList;
    }

    /// <summary>
    /// 특정 상태이상을 보유 여부(효과가 맞는지만 확인)
    /// </summary>
    public bool HasEffect(SkillEffectType effectType, StatusEffectContainerType containerType)
    {
        // True when the data-only match in GetEffect finds anything, whether or not the effect is
        // takable.
        return (GetEffect(effectType, containerType) != null);
    }

    /// <summary>
    /// 특정 스킬에서 상태이상을 받았는가(효과가 맞는지만 확인)
    /// </summary>
    public bool HasEffect(Skill skill, StatusEffectContainerType containerType)
    {
        // True when any effect in the matching lists came from the given skill, by IsEqual.
        return (GetEffect(skill, containerType) != null);
    }

    /// <summary>
    /// 가능한 상태이상을 반환. 가장 최초로 적용된 효과만 받아준다(효과가 맞는지만 확인)
    /// </summary>
    public StatusEffect GetTakableEffect(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        // The first takable effect in index order, which within a list is the oldest one; null
        // when none is takable.
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var statusEffectList = this.effectLists[i];
            foreach (var effect in statusEffectList)
            {
                if (effect.IsTakable(effectType) == true)
                {
                    return effect;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// Same matching as GetTakableEffect, but collects every hit instead of stopping at the first.
    /// </summary>
    public List<StatusEffect> GetAllTakableEffects(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        var effects = new List<StatusEffect>();

        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var statusEffectList = this.effectLists[i];
            foreach (var effect in statusEffectList)
            {
                if (effect.IsTakable(effectType) == true)
                {
                    effects.Add(effect);
                }
            }
        }
        return effects;
    }
    /// <summary>
    /// Selects by IsDotSkill alone, with no effect-type filter.
    /// </summary>
    public List<StatusEffect> GetAllDotEffect(StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        var effects = new List<StatusEffect>();

        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var statusEffectList = this.effectLists[i];
            foreach (var effect in statusEffectList)
            {
                if (effect.IsDotSkill())
                {
                    effects.Add(effect);
                }
            }
        }
        return effects;
    }
    /// <summary>
    /// Collects every effect for which IsEqual(skill) holds, rather than only the first one that
    /// GetEffect returns.
    /// </summary>
    public List<StatusEffect> GetAllEffect(Skill skill, StatusEffectContainerType containerType)
    {
        var effects = new List<StatusEffect>();
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var statusEffectList = this.effectLists[i];
            foreach (var effect in statusEffectList)
            {
                if (effect.IsEqual(skill))
                {
                    effects.Add(effect);
                }
            }
        }
        return effects;
    }
    public StatusEffect GetTakableEffect(SkillEffectType effectType, float effectValue, StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var statusEffectList = this.effectLists[i];
            foreach (var effect in statusEffectList)
            {
                // The value comparison is exact float equality, so an effect whose
                // statusEffectValue differs by any rounding amount does not match.
                if (effect.IsTakable(effectType) == true && effect.statusEffectValue == effectValue)
                {
                    return effect;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 특정 상태 이상을 가지고 있는가?
    /// </summary>
    public bool HasTakableEffect(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        return (GetTakableEffect(effectType, containerType) != null);
    }

    public bool HasTakableEffect(SkillEffectType effectType, float effectValue, StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        return (GetTakableEffect(effectType, effectValue, containerType) != null);
    }

    /// <summary>
    /// 특정 상태이상을 횟수.
    /// </summary>
    public int GetTakableEffectCount(SkillEffectType effectType, StatusEffectContainerType containerType)
    {
        // Counts takable effects across the matching lists; zero when none.
        int takableCount = 0;
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var effectList = this.effectLists[i];
            for (int j = 0; j < effectList.Count; j++)
            {
                var statusEffect = effectList[j];
                if (statusEffect.IsTakable(effectType) == false)
                {
                    continue;
                }

                takableCount += 1;
            }
        }

        return takableCount;
    }

    /// <summary>
    /// 특정 스킬효과 ID를 가진 Takable한 상태이상의 횟수.
    /// </summary>
    public int GetTakableEffectCountWithSkillEffectId(SkillEffectType effectType, int skillEffectId, StatusEffectContainerType containerType)
    {
        int takableCount = 0;
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var effectList = this.effectLists[i];
            for (int j = 0; j < effectList.Count; j++)
            {
                var statusEffect = effectList[j];
                if (statusEffect.IsTakable(effectType) == false)
                {
                    continue;
                }

                // Only takable effects whose statusEffectId equals skillEffectId are counted.
                if (statusEffect.statusEffectId == skillEffectId)
                    takableCount += 1;
            }
        }

        return takableCount;
    }

    /// <summary>
    /// Same test as GetTakableEffectCountWithSkillEffectId, returning true at the first match
    /// instead of counting.
    /// </summary>
    public bool HasTakableEffectWithSkillEffectId(SkillEffectType effectType, int skillEffectId,
        StatusEffectContainerType containerType)
    {
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var effectList = this.effectLists[i];
            for (int j = 0; j < effectList.Count; j++)
            {
                var statusEffect = effectList[j];
                if (statusEffect.IsTakable(effectType) == false)
                {
                    continue;
                }

                if (statusEffect.statusEffectId == skillEffectId)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 가지고 있는 모든 Takable한 상태이상의 현재값의 합계를 반환한다.
    /// </summary>
    public float GetSumOfAllTakeableEffectValuesLimitMaxByMoveRange(SkillEffectType effectType,
        StatusEffectContainerType containerType, int movedRange)
    {
        // Each takable effect contributes its final value times movedRange, capped by its
        // maxParameterValue when that value is valid. Example: value 5 with movedRange 3 gives 15;
        // with a cap of 10 it contributes 10. A movedRange of 0 makes the sum 0.
        float sum = 0f;
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var effectList = this.effectLists[i];
            for (int j = 0; j < effectList.Count; j++)
            {
                var statusEffect = effectList[j];
                if (statusEffect.IsTakable(effectType) == false)
                {
                    continue;
                }

                float effectValue = statusEffect.finalEffectValue(effectType, statusEffect.statusEffectData.skillEffectId);
                effectValue *= movedRange;
                if (statusEffect.statusEffectData != null && Global.IsValidValue(statusEffect.statusEffectData.maxParameterValue))
                    effectValue = Mathf.Min(statusEffect.statusEffectData.maxParameterValue, effectValue);

                sum += effectValue;
            }
        }

        return sum;
    }

    /// <summary>
    /// 가지고 있는 모든 Takable한 상태이상의 현재값의 합계를 반환한다.
    /// </summary>
    public float GetSumOfAllTakableEffectValues(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        // Sums finalEffectValue over takable effects; zero when none match.
        float sum = 0f;

        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var effectList = this.effectLists[i];
            for (int j = 0; j < effectList.Count; j++)
            {
                var statusEffect = effectList[j];
                if (statusEffect.IsTakable(effectType) == false)
                {
                    continue;
                }

                if (effectType == SkillEffectType.MoveDown || effectType == SkillEffectType.MoveUp)
                {
                    float effectValue = statusEffect.finalEffectValue(effectType, statusEffect.statusEffectData.skillEffectId);
                    if (effectValue - Mathf.RoundToInt(effectValue) != 0) // 이동버프나 이동디버프는 무조건 정수값, 소수값일 경우는 내부연산 오류로 판단
                    {
                    }
                }

                // Each effect's value is computed on its own so the Showbuff_Reverse scaling below
                // applies per effect before it is added.
                float resultValue = 0f;

                resultValue += statusEffect.finalEffectValue(effectType, statusEffect.statusEffectData.skillEffectId);

                //GetSumOfAllTakableEffectValues의 재귀함수 부분
                if (!Global.IsInvalidValue(statusEffect.iconName) && statusEffect.iconName.Contains("SkillIcon") 
                    && effectType != SkillEffectType.Showbuff_Reverse)
                {
                    // Effects with a SkillIcon icon are scaled by one plus the total
                    // Showbuff_Reverse value. Example: value 10 with a reverse total of 0.5 adds
                    // 15; with a reverse total of -2 it adds -10. The effectType check stops the
                    // recursion after one level.
                    resultValue *= ( 1 + GetSumOfAllTakableEffectValues(SkillEffectType.Showbuff_Reverse, StatusEffectContainerType.All));
                }

                sum += resultValue;

            }
        }
        
        return sum;
    }

    /// <summary>
    /// 가지고 있는 모든 Takable한 상태이상의 현재값의 최소값.
    /// </summary>
    public float GetMinOfAllTakableEffectValues(SkillEffectType effectType, StatusEffectContainerType containerType)
    {
        // Starts at positive infinity, which is returned unchanged when no effect is takable.
        float min = Mathf.Infinity;

        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var effectList = this.effectLists[i];
            for (int j = 0; j < effectList.Count; j++)
            {
                var statusEffect = effectList[j];
                if (statusEffect.IsTakable(effectType) == false)
                {
                    continue;
                }

                // This query and the maximum below pass -1 as the second argument of
                // finalEffectValue instead of the effect's own skillEffectId.
                min = Mathf.Min(statusEffect.finalEffectValue(effectType, -1), min);
            }
        }
        return min;
    }

    /// <summary>
    /// 가지고 있는 모든 Takable한 상태이상의 현재값의 최대값.
    /// </summary>
    public float GetMaxOfAllTakableEffectValues(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        // Starts at negative infinity, which is returned unchanged when no effect is takable.
        float max = -Mathf.Infinity;

        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var effectList = this.effectLists[i];
            for (int j = 0; j < effectList.Count; j++)
            {
                var statusEffect = effectList[j];
                if (statusEffect.IsTakable(effectType) == false)
                {
                    continue;
                }

                max = Mathf.Max(statusEffect.finalEffectValue(effectType, -1), max);
            }
        }
        return max;
    }

    public StatusEffect GetMaxEffectOfAllTakableEffectValues(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
    {
        StatusEffect resultEffect = null;
        float max = -Mathf.Infinity;

        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            var effectList = this.effectLists[i];
            for (int j = 0; j < effectList.Count; j++)
            {
                var statusEffect = effectList[j];
                if (statusEffect.IsTakable(effectType) == false)
                {
                    continue;
                }

                var finalEffectValue = statusEffect.finalEffectValue(effectType, statusEffect.statusEffectData.skillEffectId);
                // The first takable effect is always taken; a later one replaces it only with a
                // strictly larger value, so ties keep the earlier effect. Returns null when none
                // is takable.
                if (resultEffect == null || finalEffectValue > max)
                {
                    max = finalEffectValue;
                    resultEffect = statusEffect;
                }
            }
        }
        return resultEffect;
    }

    /// <summary>
    /// 가지고 있는 모든 Takable한 타겟 수 비례 데미지 증가 효과의 현재값의 합계를 반환한다.
    /// </summary>
    public float damageRate(int skillTargetNum)
    {
        // Sums each DamageUpWithTargetNumBuff effect's own damageRate for the given target count;
        // matching against All lets every list take part.
        float sum = 0f;

        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, StatusEffectContainerType.All) == false)
            {
                continue;
            }

            var effectList = this.effectLists[i];
            foreach (var statusEffect in effectList)
            {
                if (statusEffect.IsTakable(SkillEffectType.DamageUpWithTargetNumBuff) == false)
                {
                    continue;
                }

                sum += statusEffect.damageRate(skillTargetNum);
            }
        }

        return sum;
    }

    /// <summary>
    /// Only passive effects track condition counts; null entries are skipped and each remaining
    /// passive gets the same increase.
    /// </summary>
    public void IncreaseConditionCount(EffectConditionType conditionType, int increaseValue = 1)
    {
        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        for (int i = 0; i < passiveEffect.Count; i++)
        {
            if (passiveEffect[i] != null)
            {
                passiveEffect[i].IncreaseConditionCount(conditionType, increaseValue);
            }
        }
    }

    /// <summary>
    /// Overwrites the count for the condition type on every passive instead of adding to it.
    /// </summary>
    public void SetConditionCount(EffectConditionType conditionType, int setValue)
    {
        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        for (int i = 0; i < passiveEffect.Count; i++)
        {
            if (passiveEffect[i] != null)
            {
                passiveEffect[i].SetConditionCount(conditionType, setValue);
            }
        }
    }

    public void SetEquipCountCondition(int equipGrade)
    {
        // Example: with equipGrade 3, only passives whose precondition is Count_equip_quality and
        // whose preconValue is 3 get their Count_equip_quality count raised by 1.
        byte condition = (byte) SkillEffectConditionType.Count_equip_quality;
        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        for (int i = 0; i < passiveEffect.Count; i++)
        {
            if (passiveEffect[i] == null)
                continue;

            bool isSameCondition = passiveEffect[i].statusEffectData.precondition == condition;

            if (isSameCondition && passiveEffect[i].statusEffectData.preconValue == equipGrade)
            {
                passiveEffect[i].IncreaseConditionCount(EffectConditionType.Count_equip_quality, 1);
            }
        }
    }
    
    /// <summary>
    /// Ignored unless seData is a Stigma effect. It refreshes passives whose precondition is
    /// StigmasCount and whose preconValue2 names this stigma's effect id.
    /// </summary>
    public void SetStigmaCount(SkillEffectTable seData)
    {
        if (seData.skillEffectType != (byte)SkillEffectType.Stigma)
        {
            return;
        }

        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        for (int i = 0; i < passiveEffect.Count; i++)
        {
            if (passiveEffect[i] == null)
            {
                continue;
            }
            if (passiveEffect[i].statusEffectData.precondition != (byte) SkillEffectConditionType.StigmasCount)
            {
                continue;
            }
            if (passiveEffect[i].statusEffectData.preconValue2 != seData.skillEffectId)
            {
                continue;
            }

            // The count comes from the stage for the passive's own caster and stigma id, so it is
            // recomputed, not incremented.
            int stigmaCount = GameStage.instance.GetCountOfStigma(passiveEffect[i].caster, passiveEffect[i].statusEffectData.preconValue2);
            passiveEffect[i].SetConditionCount(EffectConditionType.StigmaCount, stigmaCount);
        }
    }

    /// <summary>
    /// Like SetStigmaCount, but for AmountStigmasWithCaster passives from the given caster only,
    /// and it stores the count the caller passes as StigmaCount2.
    /// </summary>
    public void SetStigmaCountWithCaster(SkillEffectTable seData, Character caster, int stigmaCount)
    {
        if (seData.skillEffectType != (byte)SkillEffectType.Stigma)
        {
            return;
        }

        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        for (int i = 0; i < passiveEffect.Count; i++)
        {
            if (passiveEffect[i] == null)
            {
                continue;
            }
            if (passiveEffect[i].statusEffectData.precondition != (byte) SkillEffectConditionType.AmountStigmasWithCaster)
            {
                continue;
            }
            if (passiveEffect[i].statusEffectData.preconValue2 != seData.skillEffectId)
            {
                continue;
            }
            if (passiveEffect[i].caster != caster)
            {
                continue;
            }

            passiveEffect[i].SetConditionCount(EffectConditionType.StigmaCount2, stigmaCount);
        }
    }

    /// <summary>
    /// True as soon as any passive reports its count as enough; false with no passives. The two
    /// methods below follow the same pattern with equality and less-than.
    /// </summary>
    public bool IsConditionCountEnoughOf(EffectConditionType statisticType, int conditionValue)
    {
        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        for (int i = 0; i < passiveEffect.Count; i++)
        {
            if (passiveEffect[i] != null)
            {
                if (passiveEffect[i].IsConditionCountEnoughOf(statisticType, conditionValue))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsConditionCountEqualTo(EffectConditionType statisticType, int conditionValue)
    {
        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        for (int i = 0; i < passiveEffect.Count; i++)
        {
            if (passiveEffect[i] != null)
            {
                if (passiveEffect[i].IsConditionCountEqualTo(statisticType, conditionValue))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsConditionCountLessThan(EffectConditionType statisticType, int conditionValue)
    {
        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        for (int i = 0; i < passiveEffect.Count; i++)
        {
            if (passiveEffect[i] != null)
            {
                if (passiveEffect[i].IsConditionCountLessThan(statisticType, conditionValue))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 스테이터스 상태(효과)를 추가한다.
    /// </summary>
    public void PushEffect(SkillEffectTable buffCopySkillEffect, StatusEffectCopied copiedEffect)
    {
        // Copied buffs always go into the Buff list, whatever list they came from.
        const StatusEffectContainerType containerType = StatusEffectContainerType.Buff;

        // Trims stacks of the same effect id applied by the copy's owner. With effectOverlap 3, up
        // to 2 older stacks are kept, so after the push there are at most 3.
        int removedEffectCount = this.RemoveEffectWithEffectDataId(copiedEffect.statusEffectData.skillEffectId, copiedEffect.statusEffectData.effectOverlap - 1, containerType, copiedEffect.owner);

        // 복사 한계량
        if (Global.IsValidValue(buffCopySkillEffect.maxParameterValue) && this.copiedEffectLists.Count > 0 &&
            (float) this.copiedEffectLists.Count >= buffCopySkillEffect.maxParameterValue)
        {
            StatusEffectCopied firstCopiedEffect = this.copiedEffectLists[0];
            RemoveEffectWithEffectInstance(firstCopiedEffect);
        }

        // The capacity check runs after both trims, so a slot freed there may spare the oldest
        // buff from eviction.
        if (this.IsContainerFull(containerType))
        {
            this.RemoveEffectAt(0, containerType);
        }


        // The copy is registered in the tracking list and the Buff list before TakeEffect(true)
        // and the invocation refresh run.
        this.copiedEffectLists.Add(copiedEffect);
        this.effectLists[(int)containerType].Add(copiedEffect);
        copiedEffect.TakeEffect(true);
        UpdateInvocations(UpdatingInvocationTiming.Update);
        // The popup is shown only when no stack was trimmed for overlap; otherwise an error is
        // logged with the number removed.
        if (removedEffectCount == 0)
        {
            this.ShowEffectString(copiedEffect, copiedEffect.statusEffectData);
        }
        else
        {
            Debug.LogError("중첩상태 초과이므로 팝업을 표시하지 않음. removedEffectCount: " + removedEffectCount);
        }
        
        // For each non-null effect data entry, the owner's exhaustion is rechecked and an Affect
        // event is raised with that entry's effect type.
        for (int i = 0; i < copiedEffect.effectData.Length; i++)
        {
            if (copiedEffect.effectData[i] == null)
            {
                continue;
            }

            copiedEffect.owner.CheckExhuastion();
            EventGenerator.instance.UpdateStatusEffectUpdate(StatusEffectEventType.Affect, copiedEffect.owner, (SkillEffectType)copiedEffect.effectData[i].skillEffectType);
        }

    }

/// <summary>
    /// 스테이터스 상태(효과)를 추가한다.
    /// </summary>
    public StatusEffect PushEffect(StatusEffectContainerType containerType, Skill pushedSkill, int effectIndex, float effectPower, bool iOverlapAdd = false)
    {
        // Permitted older stacks: effectOverlap when iOverlapAdd is set, otherwise effectOverlap
        // minus 1. Example: effectOverlap 2 keeps 1 older stack normally, so 2 exist after the
        // push; with iOverlapAdd it keeps 2, giving 3.
        int effectOverlapCount = (int)(iOverlapAdd ? pushedSkill.effectData[effectIndex].effectOverlap : pushedSkill.effectData[effectIndex].effectOverlap -1);
        
        // Stacks count as the same when they share the effect id and were applied by the pushing
        // skill's owner, or come from equipment skills.
        int removedEffectCount = this.RemoveEffectWithEffectDataId(pushedSkill.effectData[effectIndex].skillEffectId, effectOverlapCount, containerType, pushedSkill.owner);

        // A full list loses its oldest entry, index 0, so the new effect always gets in.
        if (IsContainerFull(containerType))
        {
            this.RemoveEffectAt(0, containerType);
        }


        // The effect is built for this container's owner, then appended, applied and announced in
        // the same order as the copied-buff overload.
        StatusEffect statusEffect = new StatusEffect(this.owner, pushedSkill, effectIndex, effectPower);
        this.effectLists[(int)containerType].Add(statusEffect);
        statusEffect.TakeEffect(true);
        UpdateInvocations(UpdatingInvocationTiming.Update);
        if (removedEffectCount == 0)
        {
            this.ShowEffectString(statusEffect, statusEffect.effectData[effectIndex]);
        }

        for (int i = 0; i < statusEffect.effectData.Length; i++)
        {
            if (statusEffect.effectData[i] == null)
            {
                continue;
            }

            statusEffect.owner.CheckExhuastion();
            EventGenerator.instance.UpdateStatusEffectUpdate(StatusEffectEventType.Affect, statusEffect.owner, (SkillEffectType)statusEffect.effectData[i].skillEffectType);
        }

        // Blood curse effects placed by another character are tied to that caster's death event so
        // they can be cleared when it dies.
        if (statusEffect.owner != statusEffect.caster)
        {
            if (statusEffect.statusEffectData.skillEffectType == (byte)SkillEffectType.BloodCurse1 || // 혈마의 저주 
                statusEffect.statusEffectData.skillEffectType == (byte)SkillEffectType.BloodCurse2) // 피흡수의 저주 
            { // 시전자 사망시 혈마의 저주 상태이상 제거

                // Removing before adding keeps exactly one handler from this container on the
                // caster, even when the caster applies the curse several times.
                statusEffect.caster.OnDeadEvent -= RemoveBloodCurseEffectOnDead;
                statusEffect.caster.OnDeadEvent += RemoveBloodCurseEffectOnDead;
            }
        }

        return statusEffect;
    }

    private void RemoveBloodCurseEffectOnDead(Character diedCaster)
    {
        // Unsubscribing first makes the handler run once per death, and it stays off until a new
        // curse subscribes it again.
        diedCaster.OnDeadEvent -= RemoveBloodCurseEffectOnDead;

        // An owner that has dropped out or been destroyed is left untouched.
        if (this.owner.DropOut || this.owner.IsDestroyed())
        {
            return;
        }
        // Passing the dead caster removes only curses from that caster while it is not yet
        // Destroyed; once Destroyed, the caster filter in RemoveEffectWithSkillEffectType lets
        // every curse of the type through.
        RemoveEffectWithSkillEffectType(SkillEffectType.BloodCurse1, StatusEffectContainerType.All, diedCaster);
        RemoveEffectWithSkillEffectType(SkillEffectType.BloodCurse2, StatusEffectContainerType.All, diedCaster);
    }

    /// <summary>
    /// Popups are skipped for passive effects, for tile-targeted effects and for effects whose
    /// panel type is None.
    /// </summary>
    private void ShowEffectString(StatusEffect statusEffect, SkillEffectTable effectTable)
    {
        if (statusEffect.IsPassive())
            return;
        EffectTargetType targetType = (EffectTargetType)(effectTable.effectTarget);
        string targetName = UtilFunc.GetEnumName(typeof(EffectTargetType), effectTable.effectTarget);
        // Tile targets are recognised by the enum name of effectTarget containing "Tile".
        if (targetName.Contains("Tile") == true)
        {
            return;
        }

        if (effectTable.panelType == (byte)StatusEffectContainerPanelType.None)
        {
            return;
        }

        // The first argument is true when the panel type is Buff, so any other panel type is shown
        // as not a buff.
        GUIManager.instance.uiGameGUI.AddBuffTitle(effectTable.panelType == (byte)StatusEffectContainerPanelType.Buff,
            statusEffect.effectString,
            effectTable.skillEffectId, this.owner);
    }

    /// <summary>
    /// Removes every effect whose skill data id matches and returns how many were removed.
    /// </summary>
    public int RemoveEffectWithSkillDataId(int skillDataId, StatusEffectContainerType containerType)
    {
        int removedCount = 0;
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            // Walking each list from the end keeps the indices of unvisited entries valid while
            // RemoveEffectAt shifts the list.
            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j].data.skillId != skillDataId)
                    continue;

                RemoveEffectAt(j, (StatusEffectContainerType)i);
                removedCount += 1;
            }
        }

        return removedCount;
    }

    public int RemoveEffectWithSkillEffectType(SkillEffectType skillEffectType,
        StatusEffectContainerType containerType, Character caster)
    {
        int removedCount = 0;
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j].statusEffectData.skillEffectType != (byte)skillEffectType)
                    continue;

                // The caster filter applies only when a caster is given and not Destroyed; with
                // null or a destroyed caster, every effect of the type is removed.
                if (caster != null && caster.Destroyed == false && caster != effectLists[i][j].caster)
                {
                    continue;
                }

                RemoveEffectAt(j, (StatusEffectContainerType)i);
                removedCount += 1;
            }
        }

        return removedCount;
    }

    /// <summary>
    /// Removes every effect of the type in the matching lists, regardless of caster.
    /// </summary>
    public int RemoveEffectWithSkillEffectType(SkillEffectType skillEffectType, StatusEffectContainerType containerType)
    {
        int removedCount = 0;
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j].statusEffectData.skillEffectType != (byte)skillEffectType)
                    continue;

                RemoveEffectAt(j, (StatusEffectContainerType)i);
                removedCount += 1;
            }
        }

        return removedCount;
    }

    /// <summary>
    /// Both the effect type and the statusEffectId must match for an effect to be removed.
    /// </summary>
    public int RemoveEffectWithSkillEffectType(SkillEffectType skillEffectType, int skillEffectId, StatusEffectContainerType containerType)
    {
        int removedCount = 0;
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j].statusEffectData.skillEffectType != (byte)skillEffectType)
                    continue;

                if (this.effectLists[i][j].statusEffectId != skillEffectId)
                    continue;

                RemoveEffectAt(j, (StatusEffectContainerType)i);
                removedCount += 1;
            }
        }

        return removedCount;
    }

    /// <summary>
    /// Keeps at most permittedOverLapCount matching stacks and removes the rest. Because lists are
    /// walked from the end, the newest stacks are kept. Example: permitted 2 with stacks A, B, C
    /// (oldest first): C and B are counted and kept, A is the third and is removed, so the method
    /// returns 1.
    /// </summary>
    private int RemoveEffectWithEffectDataId(int effectDataId, int permittedOverLapCount, StatusEffectContainerType containerType, Character caster)
    {
        int removedCount = 0;
        int effectCount = 0;
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j].statusEffectId != effectDataId)
                    continue;

                // Stacks from other casters are ignored unless they come from equipment skills,
                // which count toward the limit whoever applied them.
                if (this.effectLists[i][j].caster != caster && this.effectLists[i][j].IsEquipmentSkill == false)
                {
                    continue;
                }

                // The counter keeps running across lists, so with All or BuffAndDebuff the limit
                // is shared by every matching list.
                if (++effectCount > permittedOverLapCount)
                {
                    RemoveEffectAt(j, (StatusEffectContainerType)i);
                    removedCount += 1;
                }
            }
        }

        return removedCount;
    }



    /// <summary>
    /// 지정한 스테이터스 상태(효과)를 제거한다.
    /// </summary>
    public int RemoveEffectWithEffectInstance(StatusEffect removeEffect)
    {
        // Searches all four lists by reference, whatever container the effect belongs to, and
        // returns 0 when the instance is not held.
        int removeCount = 0;

        for (int i = 0; i < effectLists.Length; i++)
        {
            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j] != removeEffect)
                    continue;

                RemoveEffectAt(j, (StatusEffectContainerType)i);
                removeCount += 1;
            }
        }

        return removeCount;
    }

    /// <summary>
    /// 지정한 배열의 index에 존재하는 상태이상을 제거한다.
    /// </summary>
    /// <param name="index"></param>
    private void RemoveEffectAt(int index, StatusEffectContainerType containerType)
    {
        // Any exception during removal is caught and logged, so the effect can already be out of
        // the list while the later steps (events, stigma counts, copied list) are skipped.
        try
        {

        // An index outside the list is ignored without removing anything.
        if (index < 0 || index >= this.effectLists[(int)containerType].Count)
        {
            return;
        }

        StatusEffect removeEffect = this.effectLists[(int)containerType][index];

        this.effectLists[(int)containerType].Remove(removeEffect);
        // The effect is taken out of the list before its effect is reverted.
        removeEffect.UntakeEffect();


        // 상태이상 제거시, caster의 속한 비교 대상들에 대한 상태이상 효과를 최신화 한다
        // remove 당시엔 2가지중 하나의 조건을 만족시키지 않으므로 다른 효과들을 제거시켜버리는일은 없을 것 같다
        for (int i = 0; i < removeEffect.effectData.Length; i++)
        {
            if (removeEffect.effectData[i] == null)
            {
                continue;
            }

            // As on push, each non-null effect data entry triggers an exhaustion check and a
            // Remove event with that entry's effect type.
            removeEffect.owner.CheckExhuastion();
            EventGenerator.instance.UpdateStatusEffectUpdate(StatusEffectEventType.Remove, removeEffect.owner, (SkillEffectType)removeEffect.effectData[i].skillEffectType);

        }


        // 스탬프 제거시 조건 갱신
        if (removeEffect.statusEffectData.skillEffectType == (byte)SkillEffectType.Stigma)
        {
            // Removing a stigma recounts the stigma conditions on the caster's own passives and,
            // through GameRule, the per-caster counts.
            removeEffect.caster.effects.SetStigmaCount(removeEffect.statusEffectData);
            GameRule.SetStigmaCountWithCaster(removeEffect.caster, removeEffect.statusEffectData);
        }

        // Copies also leave the tracking list, so the copy limit in PushEffect counts only copies
        // still held.
        if (removeEffect is StatusEffectCopied)
        {
            this.copiedEffectLists.Remove(removeEffect as StatusEffectCopied);
        }

        // Passive invocations are refreshed after every single removal.
        UpdateInvocations(UpdatingInvocationTiming.Update);

        }
        catch (Exception e)
        {

            string test = string.Format("RemoveEffectAt() Exception e : {0}", e.ToString());
            Debug.LogError(test);

        }

    }


    /// <summary>
    /// With useForDispel set, effects whose IsDispelPossible is false are kept; the return value
    /// counts only removed effects.
    /// </summary>
    public int RemoveAllEffects(StatusEffectContainerType containerType = StatusEffectContainerType.All, bool useForDispel = false)
    {
        int removeCount = 0;

        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (useForDispel && this.effectLists[i][j].IsDispelPossible() == false)
                {
                    continue;
                }

                RemoveEffectAt(j, (StatusEffectContainerType)i);
                removeCount += 1;
            }
        }

        return removeCount;
    }

    /// <summary>
    /// Removes up to removeNum effects, newest first within each list and lists in index order.
    /// </summary>
    public int RemoveEffectsWithNum(StatusEffectContainerType containerType, int removeNum, bool useForDispel = false)
    {
        int removeCount = 0;

        for (int i = 0; i < this.effectLists.Length; i++)
        {
            if (this.IsMatchContainerType(i, containerType) == false)
            {
                continue;
            }

            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (useForDispel && this.effectLists[i][j].IsDispelPossible() == false)
                {
                    continue;
                }

                RemoveEffectAt(j, (StatusEffectContainerType)i);
                removeCount += 1;

                // The limit is checked after each removal, so when any removable effect exists at
                // least one is removed, even with removeNum 0 or less.
                if (removeCount >= removeNum)
                {
                    return removeCount;
                }
            }
        }

        return removeCount;
    }

    /// <summary>
    /// 철수 = 지속단계에서 발동하는 지속단계 스테이터스 효과 발동
    /// </summary>
    public void TakeEOTEffects()
    {
        // Runs turn-end effects. Only effects whose data is marked as a turn-end effect are
        // processed, newest first so expired ones can be removed during the walk.
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j] == null)
                {
                    continue;
                }

                if (this.effectLists[i][j].statusEffectData.IsTurnEndEffect() == false)
                {
                    continue;
                }

                this.effectLists[i][j].TakeEOTEffect();
                // Turn progress is advanced twice with separate flags: the first is true for
                // effects applied at turn start but not at phase-turn start, the second for
                // effects that need a turn at turn end.
                this.effectLists[i][j].IncreaseProgressTurn(this.effectLists[i][j].IsNeedToApplyWhenStartTurn() && this.effectLists[i][j].IsNeedToApplyWhenStartPhaseTurn() == false);
                this.effectLists[i][j].IncreaseProgressTurn(this.effectLists[i][j].IsNeedTurnToApplyWhenEndTurn());


                // Effects past their turn limit are removed right after their final application.
                if (this.effectLists[i][j].IsOverProgressTurn())
                {
                    RemoveEffectAt(j, (StatusEffectContainerType)i);
                }
            }
        }
    }

    /// <summary>
    /// 수맥(루틴) = 루틴단계에서 작용하는 스테이터스 상태 이상 효과 발동
    /// </summary>
    public void TakeEffects()
    {
        // Applies every effect with TakeEffect(false), advances turn progress with the same
        // turn-start flag as TakeEOTEffects, and removes expired ones.
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j] == null)
                {
                    continue;
                }

                this.effectLists[i][j].TakeEffect(false);
                this.effectLists[i][j].IncreaseProgressTurn(this.effectLists[i][j].IsNeedToApplyWhenStartTurn() && this.effectLists[i][j].IsNeedToApplyWhenStartPhaseTurn() == false);
                if (this.effectLists[i][j].IsOverProgressTurn())
                {
                    RemoveEffectAt(j, (StatusEffectContainerType)i);
                }
            }
        }

        //죽는 중에는 스탬프 비적용
        if (this.owner.camp.campType == GameCampType.User || this.owner.camp.campType == GameCampType.Opponent0)
        {
            // Only User and Opponent0 camps are checked, and revival is attempted only when the
            // owner is neither moribund nor dying.
            if (this.owner.states.HasState<MoribundState>() == false && GameRule.HasDyingState(this.owner) == false)
            {
                this.owner.ProcessRevive();
            }
        }
    }

    /// <summary>
    /// Forwards the timing and any extra parameters to every non-null passive effect; other lists
    /// are not touched.
    /// </summary>
    public void UpdateInvocations(UpdatingInvocationTiming callingTimeType, params object[] parameters)
    {
        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        for (int i = 0; i < passiveEffect.Count; i++)
        {
            if (passiveEffect[i] != null)
            {
                passiveEffect[i].UpdateInvocation(callingTimeType, parameters);
            }
        }
    }
    
    /// <summary>
    /// 이미 적용된 다른 스킬을 발동시키는 특정한 효과(EffectInvocation)가 등록되어 있는지 확인하고
    /// 해당 효과(EffectInvocation)를 반환한다.
    /// </summary>
    public StatusEffect GetTakableCastOtherSkillEffect(CastOtherSkillTiming castTiming)
    {
        // Returns the first passive that is takable as CastOtherSkillWhenTimingPassive and whose
        // linkSkillType, read as a CastOtherSkillTiming, equals the requested timing; null when
        // none does.
        var passiveEffect = this.effectLists[(int)StatusEffectContainerType.Passive];
        foreach (var effect in passiveEffect)
        {
            if (effect == null)
            {
                continue;
            }

            if (effect.IsTakable(SkillEffectType.CastOtherSkillWhenTimingPassive))
            {
                CastOtherSkillTiming timing = (CastOtherSkillTiming) effect.statusEffectData.linkSkillType;
                if (timing == castTiming)
                {
                    return effect;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same test as GetTakableCastOtherSkillEffect, collecting every matching passive.
    /// </summary>
    public List<StatusEffect> GetTakableCastOtherSkillEffects(CastOtherSkillTiming castTiming)
    {
        List<StatusEffect> effects = new List<StatusEffect>();
        var passiveEffect = this.effectLists[(int) StatusEffectContainerType.Passive];
        foreach (var effect in passiveEffect)
        {
            if (effect == null)
            {
                continue;
            }

            if (effect.IsTakable(SkillEffectType.CastOtherSkillWhenTimingPassive))
            {
                CastOtherSkillTiming timing = (CastOtherSkillTiming) effect.statusEffectData.linkSkillType;
                if (timing == castTiming)
                {
                    effects.Add(effect);
                }
            }
        }

        return effects;
    }

    #region BaseSkillEffectData

    /// <summary>
    /// The lifecycle methods in this region that use foreach only forward the call. An effect
    /// callback that adds or removes entries in the list being walked would make the enumeration
    /// throw.
    /// </summary>
    public void StartGame()
    {
        foreach (var effectList in this.effectLists)
        {
            foreach (var effect in effectList)
            {
                if (effect != null)
                {
                    effect.StartGame();
                }
            }
        }
    }

    public void GameOver()
    {
        foreach (var effectList in this.effectLists)
        {
            foreach (var effect in effectList)
            {
                if (effect != null)
                {
                    effect.GameOver();
                }
            }
        }
    }

    public void StartCampTurn()
    {
        foreach (var effectList in this.effectLists)
        {
            foreach (var effect in effectList)
            {
                if (effect != null)
                {
                    effect.StartCampTurn();
                }
            }
        }
    }

    public void EndCampTurn()
    {
        foreach (var effectList in this.effectLists)
        {
            foreach (var effect in effectList)
            {
                if (effect != null)
                {
                    effect.EndCampTurn();
                }
            }
        }
    }

    /// <summary>
    /// Walks from the end because targeting effects and one specific skill's effects may be removed
    /// here after their StartTurn call.
    /// </summary>
    public void StartTurn()
    {
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j] == null)
                {
                    continue;
                }

                this.effectLists[i][j].StartTurn();

                StatusEffect statusEffect = this.effectLists[i][j];
                if (statusEffect.statusEffectData.IsEqual(SkillEffectType.OtherCampAiTargeting) || statusEffect.statusEffectData.IsEqual(SkillEffectType.ChangeAiTargeting))
                {
                    Character caster = statusEffect.caster;
                    // AI targeting effects are removed as soon as their caster is missing, dead or
                    // dropped out.
                    if (caster == null || caster.stats.IsDead() || caster.DropOut)
                    {
                        this.RemoveEffectAt(j, (StatusEffectContainerType)i);
                        continue;
                    }
                }

                // An effect of skill id 8388609 is removed at turn start when one turn remains.
                if (this.effectLists[i][j].skillId == 8388609 && this.effectLists[i][j].remainTurnNum == 1)
                {
                    this.RemoveEffectAt(j, (StatusEffectContainerType)i);
                }
            }
        }
    }

    public void ClearTurn()
    {
        foreach (var effectList in this.effectLists)
        {
            foreach (var effect in effectList)
            {
                if (effect != null)
                {
                    effect.ClearTurn();
                }
            }
        }
    }

    /// <summary>
    /// Calls EndTurn on each effect, removes expired ones from the end of each list, then advances
    /// the per-end-turn counters on passives.
    /// </summary>
    public void EndTurn()
    {
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j] == null)
                {
                    continue;
                }

                this.effectLists[i][j].EndTurn();

                // The Suppression rule is checked before the general turn limit, so a suppression
                // with one turn left goes at this turn end.
                if (IsOverTurnOtherCaseAtTurnEnd(this.effectLists[i][j]))
                {
                    RemoveEffectAt(j, (StatusEffectContainerType)i);
                }
                else if (this.effectLists[i][j].IsOverProgressTurn())
                {
                    RemoveEffectAt(j, (StatusEffectContainerType)i);
                }
            }
        }

        // Both end-turn counters advance by 1 after the removals, so only passives still held are
        // counted.
        IncreaseConditionCount(EffectConditionType.PerEndTurn, 1);
        IncreaseConditionCount(EffectConditionType.PerEndTurn2, 1);
    }

    /// <summary>
    /// Null effects or effects without data are never treated as expired here.
    /// </summary>
    bool IsOverTurnOtherCaseAtTurnEnd(StatusEffect statusEffect)
    {
        if (statusEffect == null)
            return false;
        if (statusEffect.statusEffectData == null)
            return false;

        // 제압
        if (statusEffect.statusEffectData.skillEffectType == (byte) SkillEffectType.Suppression &&
            statusEffect.remainTurnNum == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Forward walk, since nothing is removed in this pass.
    /// </summary>
    public void StartSystemTurn()
    {
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            for (int j = 0; j < this.effectLists[i].Count; j++)
            {
                if (this.effectLists[i][j] != null)
                {
                    this.effectLists[i][j].StartSystemTurn();
                }
            }
        }
    }

    /// <summary>
    /// Invocations are refreshed before each effect's own Update runs.
    /// </summary>
    public void Update()
    {
        this.UpdateInvocations(UpdatingInvocationTiming.Update);

        foreach (var effectList in this.effectLists)
        {
            foreach (var effect in effectList)
            {
                if (effect != null)
                {
                    effect.Update();
                }
            }
        }
    }

    public void ResumeGame()
    {
        foreach (var effectList in this.effectLists)
        {
            foreach (var effect in effectList)
            {
                if (effect != null)
                {
                    effect.ResumeGame();
                }
            }
        }
    }
    #endregion


    /// <summary>
    /// 상태이상을 복구한다.
    /// </summary>
    public void RestoreEffect(StatusEffectContainerType containerType, Skill pushedSkill, int effectIndex, 
        float effectPower, byte turnNo, bool isInvoked, int conditionCount, 
        SkillFromType skillFromType, bool isCopiedEffect, int copyBuffSkillId, Character copyBuffSkillOwner, string trapTileName)
    {
        // Rebuilds an effect from saved state; without a skill nothing is restored.
        if (pushedSkill == null)
        {
            return;
        }

        StatusEffect effect = null;
        if (isCopiedEffect)
        {
            // Copied effects need the copy skill's data, looked up by its id and this owner's
            // instance id.
            var skillData = SkillDataOverlappedManager.GetData(copyBuffSkillId, this.owner.instanceID);
            // When the copy skill's data cannot be found, effect stays null and nothing is
            // restored.
            if (skillData != null)
            {
                effect = new StatusEffectCopied(
                    this.owner, pushedSkill, effectIndex, effectPower, turnNo, isInvoked, conditionCount,
                    skillFromType: skillFromType, copyBuffSkillData: skillData, copyBuffSkillOwner: copyBuffSkillOwner);

                if (Global.IsValidValue(trapTileName))
                    effect.SetTrapTileForTrapSkill(GameStage.currentMap.FindTileWithText(trapTileName));

                // Restored copies are tracked again so the copy limit and removal bookkeeping
                // still see them.
                this.copiedEffectLists.Add(effect as StatusEffectCopied);
            }
        }
        else
        {
            effect = new StatusEffect(this.owner, pushedSkill, effectIndex, effectPower, 
                turnNo, isInvoked, conditionCount, 
                skillFromType: skillFromType);

            // A valid trap tile name is resolved to a tile on the current map and attached to the
            // effect.
            if (Global.IsValidValue(trapTileName))
                effect.SetTrapTileForTrapSkill(GameStage.currentMap.FindTileWithText(trapTileName));
        }
        if (effect == null)
        {
            return;
        }

        // Restoration skips the overlap and capacity trims, TakeEffect, the popup and the Affect
        // events that PushEffect performs; it only appends the effect and calls ApplyInvocation.
        this.effectLists[(int)containerType].Add(effect);
        effect.ApplyInvocation();
    }

    /// <summary>
    /// True when any held effect, in any list, has a statusEffectId equal to any non-null effect
    /// data id of the skill.
    /// </summary>
    public bool HasEqualBuffEffectId(Skill takenSkill)
    {
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            foreach(var effect in this.effectLists[i])
            {
                foreach (var data in takenSkill.effectData)
                {
                    if (data == null)
                        continue;

                    if (effect.statusEffectId == data.skillEffectId)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 상태이상 효과 타입을 가지고 있는지 확인한다.
    /// </summary>
    public bool HasStatusEffect(StatusEffectType effectType)
    {
        // Only the Buff and Debuff request types are handled; any other StatusEffectType value
        // scans every effect and returns false.
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            for (int j = 0; j < this.effectLists[i].Count; j++)
            {
                switch (effectType)
                {
                    case StatusEffectType.Buff:
                        {
                            if (this.effectLists[i][j].IsBuff())
                            {
                                return true;
                            }
                        }
                        break;

                    case StatusEffectType.Debuff:
                        {
                            if (this.effectLists[i][j].IsDebuff())
                            {
                                return true;
                            }
                        }
                        break;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only the first takable DummyFX effect in the Buff and Debuff lists is checked; later DummyFX
    /// effects are not consulted.
    /// </summary>
    public bool HasTakableDummyFx(int skillEffectId)
    {
        var t1 = GetTakableEffect(SkillEffectType.DummyFX, StatusEffectContainerType.BuffAndDebuff);
        if (t1 == null)
            return false;

        return t1.IsEqualPreconValue2ForSkillEffectID(skillEffectId);
    }

    public void UpdatePhaseTurnEffect()
    {
        //1턴 1액션 변경 턴제에 맞춰야 하므로 IsNeedToApplyWhenStartTurn && IsNeedToApplyWhenStartPhaseTurn == true 인 경우, Start턴에서는 처리하지 않고, Update에서 처리하기로 기획 결정.
        for (int i = 0; i < this.effectLists.Length; i++)
        {
            for (int j = this.effectLists[i].Count - 1; j >= 0; j--)
            {
                if (this.effectLists[i][j] == null)
                {
                    continue;
                }

                if (this.effectLists[i][j].IsNeedToApplyWhenStartPhaseTurn() == false)
                {
                    continue;
                }

                // Effects applied at phase-turn start are removed here once their phase turns are
                // over, instead of in StartTurn.
                if (this.effectLists[i][j].IsOverPhaseTurn())
                {
                    RemoveEffectAt(j, (StatusEffectContainerType)i);
                }
            }
        }
    }
}
