/*
 * Wraps one character's copy of a skill definition (SkillData) and resolves its up-to-four effect
 * rows into the effectData slots, so callers can query effect values, type flags and cooldown
 * through one object. The constructor stores owner and data, then fills the slots through
 * SetSkillEffect, which reads effect ids back from data. Level-dependent values always go through
 * the level property, which depends on owner state and a game-rule override. Most type checks scan
 * effectData in slot order with Array.Find and stop at the first filled slot that matches, and
 * empty slots are skipped everywhere. The remaining virtual hooks do nothing here and exist for
 * derived skills to override.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 마법정보
/// </summary>
public class SkillBase : IBasicDataContainer
{
    /// <summary>
    /// 의존대상
    /// </summary>
    public Character owner { get; private set; }

    /// <summary>
    /// 마법데이터
    /// </summary>
    public SkillData data { get; private set; }

    /// <summary>
    /// 루트 마법
    /// </summary>
    public int rootSkillId { get; private set; }

    /// <summary>
    /// Id used to look up the skill level: the root skill's id when Global.IsValidValue accepts it,
    /// otherwise this skill's own id, so a derived skill can share its root's level.
    /// </summary>
    public int triggerSkillId
    {
        get { return Global.IsValidValue(rootSkillId) ? rootSkillId : data.skillId; }
    }

    /// <summary>
    /// 마법스킬 레벨
    /// </summary>
    public virtual byte level
    {
        get
        {
            // With no owner, or an owner that has dropped out, the level falls back to 1.
            if(owner != null && !owner.DropOut)
            {
                // A game-rule fixed level takes priority over the owner's learned level.
                if (GameRule.FixTargetSkillLevel())
                {
                    return GameRule.GetFixedTargetSkillLevel();
                }

                return owner.data.skillLevel(triggerSkillId);
            }

            return 1;
        }
    }

    /// <summary>
    /// 마법효과 시전체
    /// </summary>
    public SkillEffectTable[] effectData = new SkillEffectTable[4];
    /// <summary>
    /// Matches the fixed length of effectData and the four cases handled by effectId.
    /// </summary>
    public const int MaxSkillEffectNum = 4;

    /// <summary>
    /// 마법 시전 높이
    /// </summary>
    public byte castingHeight { get { return data.heightAttack; } }

    /// <summary>
    /// 마법 설명
    /// </summary>
    public string description { get { return Global.IsValidValue(data.tooltip) ? data.tooltip : string.Empty; } }

    /// <summary>
    /// 생성자
    /// </summary>
    public SkillBase(Character owner, SkillData skilldata, int rootSkillId, SkillFromType skillFromType = SkillFromType.Character)
    {
        // owner and data must be assigned before SetSkillEffect, because effectId(i) reads
        // this.data to find each slot's effect id.
        this.owner = owner;
        data = skilldata;
        SetSkillEffect(owner, skilldata);
        this.rootSkillId = rootSkillId;
        this._skillFromType = skillFromType;
    }

    public bool IsEquipmentSkill { get { return _skillFromType == SkillFromType.Equipment; } }
    public bool IsArcadeSkill { get { return _skillFromType == SkillFromType.ArcadeDungeon; } }
    public SkillFromType skillFromType { get { return _skillFromType; } }

    public bool IsAwakeningSkill { get { return data.IsAwakeningSkill; } }
    private SkillFromType _skillFromType;


    /// <summary>
    /// 쿨타임
    /// </summary>
    public int remainCooltime
    {
        get { return _remainCooltime; }
    }
    public void SetRemainCoolTime(byte value)
    {
        // A byte that Global.IsInvalidValue rejects is stored as a cooldown of 0; any other byte
        // is widened to int unchanged.
        int use_value = 0;
        if (Global.IsInvalidValue(value))
        {
            use_value = 0;
        }
        else
        {
            use_value = value;
        }
        SetRemainCoolTime(use_value);
    }
    public void SetRemainCoolTime(int value)
    {
        _remainCooltime = value;
    }
    private int _remainCooltime;

    /// <summary>
    /// 유효한 마법효과 수량 조회
    /// </summary>
    public int validEffectCount
    {
        get{
            int count = 0;
            // Counts filled slots wherever they sit, so a skill with effects in slots 0 and 3
            // reports 2.
            for(int i=0; i<this.effectData.Length; ++i)
            {
                if(this.effectData[i] != null)
                {
                    ++count;
                }
            }

            return count;
        }
    }

    /// <summary>
    /// 마법효과 아이디 조회
    /// </summary>
    public int effectId(int index)
    {
        // Maps slot index 0..3 to the four effect id fields; any other index yields -1.
        switch (index)
        {
        case 0 : return this.data.effect01;
        case 1 : return this.data.effect02;
        case 2 : return this.data.effect03;
        case 3 : return this.data.effect04;
        default : return -1;
        }
    }

    /// <summary>
    /// 마법효과 아이디 설정
    /// </summary>
    public void effectId(int index, int value)
    {
        // Indices outside 0..3 are ignored without error; a change here does not reload effectData
        // until SetSkillEffect runs again.
        switch (index)
        {
        case 0 : this.data.effect01 = value; break;
        case 1 : this.data.effect02 = value; break;
        case 2 : this.data.effect03 = value; break;
        case 3 : this.data.effect04 = value; break;
        }
    }

    /// <summary>
    /// 마법 효과 값 조회
    /// </summary>
    public float effectValue(int effectIndex)
    {
        // An empty slot yields 0, but an index outside 0..3 still throws from the array access.
        return (effectData[effectIndex] != null ? effectData[effectIndex].effectValue : 0f);
    }

    public virtual float effectValue(SkillEffectType effectType)
    {
        SkillEffectTable findData = GetEffect(effectType);

        return (findData != null ? findData.effectValue : 0f);
    }

    /// <summary>
    /// 마법효과 최종값 조회
    /// </summary>
    public virtual float finalEffectValue(int effectIndex)
    {
        // Unlike effectValue(int), this has no null check, so the slot at effectIndex must be
        // filled.
        return effectData[effectIndex].finalEffectValue(level);
    }

    public virtual float finalEffectValue(SkillEffectType effectType, int skilleffectId = -1)
    {
        SkillEffectTable findData = null;
        // With a valid skilleffectId the match must also have that exact effect id; otherwise the
        // first slot of the type is used.
        if(Global.IsValidValue(skilleffectId))
        {
            findData = GetEffect(effectType, skilleffectId);
        }
        else
        {
            findData = GetEffect(effectType);
        }

        // The level-scaled value uses the current level, so it can change when the owner's skill
        // level or the game rule changes.
        return (findData != null ? findData.finalEffectValue(level) : 0f);
    }

    /// <summary>
    /// 마법효과 계수 조회
    /// </summary>
    public float effectValueFactor(int effectIndex)
    {
        // No null check: the slot must be filled.
        return effectData[effectIndex].effectValueFactor;
    }

    /// <summary>
    /// 마법효과 발동 가능성 조회
    /// </summary>
    public float effectInvocationChance(SkillEffectTable skillEffectData)
    {
        // Chance is computed from the skill data, the current level and the given effect row.
        return SkillDataManager.GetEffectChance(data, level, skillEffectData);
    }

    /// <summary>
    /// 타겟에게 가하는 데미지 배율 조회
    /// </summary>
    public float damageRate(int skillTargetNum)
    {
        // Only the first slot of either target-count damage type counts; for example, a final
        // value of 1.5 with 3 targets returns 4.5.
        for (int i = 0; i < effectData.Length; ++i)
        {
            if (effectData[i] == null) continue;

            if(effectData[i].IsEqual(SkillEffectType.DamageBasedOnNumberOfTarget)
            || effectData[i].IsEqual(SkillEffectType.DamageBasedOnNumberOfTarget2))
            {
                // 스킬 최종 데미지 효과값만큼 배율 적용
                return effectData[i].finalEffectValue(level) * skillTargetNum;
            }
        }

        // Skills without a target-count damage effect return 0, not 1.
        return 0f;
    }

    /// <summary>
    /// skillBase 비교
    /// </summary>
    public bool IsEqual(SkillBase rhs)
    {
        // Compares skill ids only, so two instances with different owners or root skills are
        // equal; rhs must not be null.
        return data.skillId == rhs.data.skillId;
    }

    /// <summary>
    /// 유효한 마법정보 유무 판단
    /// </summary>
    public bool IsValid()
    {
        return Global.IsValidValue(data.skillId);
    }

    /// <summary>
    /// 패시브 마법정보 판단
    /// </summary>
    public bool IsPassive()
    {
        return (data.skillType == (byte)SkillType.Passive);
    }

    /// <summary>
    /// 액티브 마법정보 판단
    /// </summary>
    public bool IsActive()
    {
        return (data.skillType == (byte)SkillType.Active);
    }

    public virtual SkillEffectTable GetEffect(SkillEffectType effectType, int skilleffectId)
    {
        // Both the type and the exact effect id must match; the first such slot in array order is
        // returned.
        SkillEffectTable findData = Array.Find(effectData, (o) =>
        {
            if (o == null) return false;

            return o.IsEqual(effectType) && o.skillEffectId == skilleffectId;
        });

        return findData;
    }

    /// <summary>
    /// Get skill efect data information
    /// </summary>
    public virtual SkillEffectTable GetEffect(SkillEffectType effectType)
    {
        SkillEffectTable findData = Array.Find(effectData, (o) =>
        {
            if (o == null) return false;
            
            return o.IsEqual(effectType);
        });
        
        return findData;
    }

    /// <summary>
    /// Has skill effect data 
    /// </summary>
    public virtual bool HasEffect(SkillEffectType effectType)
    {
        return (GetEffect(effectType) != null);
    }

    /// <summary>
    /// Has skill affected data 
    /// </summary>
    public virtual bool HasEffect(SkillAffectedType affectedType)
    {
        // Checks the affected-type classification instead of the effect type.
        SkillEffectTable findData = Array.Find(effectData, (o) =>
        {
            if (o == null) return false;

            return o.IsEqual(affectedType);
        });

        return (findData != null);
    }

    /// <summary>
    /// 상태이상 마법 유무 판단
    /// </summary>
    public bool HasStatusEffect()
    {
        // Same result as IsStatusEffect.
        return (IsBuff() || IsDebuff());
    }

    public bool IsBuff()
    {
        SkillEffectTable findData = Array.Find(effectData, (o) =>
        {
            if (o == null) return false;

            return o.IsBuff();
        });

        return (findData != null);
    }

    public bool IsDebuff()
    {
        SkillEffectTable findData = Array.Find(effectData, (o) =>
        {
            if (o == null) return false;

            return o.IsDebuff();
        });

        return (findData != null);
    }

    public bool IsDirectSkill()
    {
        SkillEffectTable findData = Array.Find(effectData, (o) =>
        {
            if (o == null) return false;

            return o.IsDirectSkill();
        });

        return (findData != null);
    }

    public bool IsDamageSkill(Character caster, Character target)
    {
        // True for any debuff, even when no slot deals direct damage to this target.
        return (IsDebuff() || IsDirectDamageSkill(caster, target));
    }

    public bool IsDirectDamageSkill(Character caster, Character target)
    {
        SkillEffectTable findData = Array.Find(effectData, (o) =>
        {
            if (o == null) return false;

            return o.IsDirectDamageSkill(caster, target);
        });

        return (findData != null);
    }

    public bool IsDotSkill()
    {
        SkillEffectTable findData = Array.Find(effectData, (o) =>
        {
            if (o == null) return false;
            
            return o.IsDot();
        });
        
        return (findData != null);
    }

    public bool IsDirectHealSkill(Character caster, Character target)
    {
        SkillEffectTable findData = Array.Find(effectData, (o) =>
        {
            if (o == null) return false;

            return o.IsDirectHealSkill(caster, target);
        });

        return (findData != null);
    }

    /// <summary>
    /// 상태이상에 관련된 마법인지 판별
    /// </summary>
    public bool IsStatusEffect()
    {
        return IsBuff() || IsDebuff();
    }

    /// <summary>
    /// 마법대상 같은지 판단
    /// </summary>
    public bool IsEqualTargetType(SkillTargetType rhs)
    {
        // Compares against the raw byte stored in data.skillTarget.
        return (data.skillTarget == (byte)rhs);
    }

    /// <summary>
    /// 마법대상이 아군 팀인지 조회
    /// </summary>
    public bool IsTargetTypeAlly()
    {
        // Caster, party and party-without-caster all count as ally targeting; any other target
        // type returns false.
        return (IsEqualTargetType(SkillTargetType.Caster)
             || IsEqualTargetType(SkillTargetType.Party)
             || IsEqualTargetType(SkillTargetType.PartyWithoutCaster));
    }

    /// <summary>
    /// 효과에 대한 설명 문자열 조회
    /// </summary>
    public string GetEffectString(SkillEffectType effectType)
    {
        SkillEffectTable findData = GetEffect(effectType);

        return (findData != null ? findData.effectString : string.Empty);
    }

    /// <summary>
    /// 마법효과 발동시 개별적으로 chance 값이 설정되어 있는지 유무 판단
    /// </summary>
    public bool HasEffectInvocationIndividualChance(SkillEffectTable skillEffectData)
    {
        // A null row returns false; true only when the row carries its own chance value that
        // Global.IsValidValue accepts.
        if(skillEffectData != null && Global.IsValidValue(skillEffectData.effectChance))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 스킬 범위 조회
    /// </summary>
    public byte GetSkillEffectRange()
    {
        // Starts from the base range in the skill data and adds bonuses only for an owner still in
        // play.
        byte rangeValue = data.skillEffectRange;
        if(owner != null && !owner.DropOut)
        {
            // EffectRangeUp 효과 반영
            List<StatusEffect> list = owner.effects.GetTakableEffectList(SkillEffectType.EffectRangeUp, data.skillId, StatusEffectContainerType.All);
            foreach(StatusEffect targetEffect in list)
            {
                // Each bonus is cast to byte and added to a byte, which wraps past 255 in an
                // unchecked context: a range of 250 plus 10 gives 4.
                rangeValue += (byte)targetEffect.finalEffectValue(SkillEffectType.EffectRangeUp, -1);
            }
        }
        return rangeValue;
    }

    public void SetSkillEffect(Character skillOwner, SkillData skilldata)
    {
        int directDamageIndex = -1;
        int maxEffectIndex = -1;
        
        // Slots whose id is invalid or whose table lookup fails are skipped and keep their
        // existing content.
        for (int i = 0; i < effectData.Length; ++i)
        {
            int skillEffectId = effectId(i);
            if (Global.IsInvalidValue(skillEffectId))
                continue;

            SkillEffectTable skillEffect = null;
            
            // 캐릭터 정보가 있으면 오버랩 스킬청크 마법효과 테이블로 정보 생성
            if(skillOwner != null)
            {
                // With an owner, rows come from the per-instance overlapped table keyed by the
                // owner's instanceID; without one, the shared effect table is used.
                skillEffect = SkillEffectOverlappedManager.GetData(skillEffectId, skillOwner.instanceID);
            }
            else
            {
                skillEffect = SkillEffectTableManager.GetData(skillEffectId);
            }
            
            if (skillEffect == null)
                continue;

            // 가장 큰 인덱스 값으로 저장
            maxEffectIndex = i;
            
            // 직권 대미지 마법의 인덱스이면 저장
            if (skillEffect.IsDirectSkill())
                directDamageIndex = i;
            
            effectData[i] = skillEffect;
        }

        // Moves the direct-skill row into the highest filled slot; for example, direct at 0 and
        // last filled at 2 swaps slots 0 and 2, so first-match scans see the other rows before it.
        if (Global.IsValidValue(directDamageIndex) && Global.IsValidValue(maxEffectIndex) && directDamageIndex < maxEffectIndex)
        {
            SkillEffectTable temp = effectData[directDamageIndex];
            effectData[directDamageIndex] = effectData[maxEffectIndex];
            effectData[maxEffectIndex] = temp;
        }
    }
    
    /// <summary>
    /// Lifecycle hooks for game, camp turn and turn phases; all are empty here and only act when a
    /// derived skill overrides them.
    /// </summary>
    public virtual void StartGame() { }
    public virtual void GameOver() { }

    public virtual void StartCampTurn() { }
    public virtual void EndCampTurn() { }
    
    public virtual void StartTurn() { }
    public virtual void ClearTurn() { }
    public virtual void EndTurn() { }

    public virtual void StartSystemTurn() { }

    public virtual void Update() { }

    /// <summary>
    /// Not virtual, so derived skills cannot override it and calling it does nothing.
    /// </summary>
    public void ResumeGame() { }
}
