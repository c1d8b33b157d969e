/*
 * Holds one row of the skill-effect table and answers rule questions about it during battle.
 * ReadData fills twenty-four fields from a CSV record by column position, while GetValueAtIndex
 * and CopyTo expose them generically. The remaining methods interpret the byte-coded fields as
 * SkillEffectType, SkillAffectedType and SkillEffectTargetType values. IsEqual is the central type
 * test: the helpers built on it see a generic StatUp or StatDown row as the specific stat effect
 * chosen by parameterKind. Targeting checks take the caster, the skill's target and the candidate
 * castee, and finalEffectValue scales the base value by skill level.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SkillEffectTable
{
  /// <summary>
  /// Zero-based CSV column positions, shared by ReadData and the GetValueAtIndex switch; each must
  /// stay unique and match the column order of the source file.
  /// </summary>
  public const byte iSkillEffectId = 0;
  public const byte iEffectName = 1;
  public const byte iSkillEffectType = 2;
  public const byte iEffectTarget = 3;
  public const byte iPrecondition = 4;
  public const byte iPreconValue = 5;
  public const byte iPreconValue2 = 6;
  public const byte iLinkSkillType = 7;
  public const byte iLinkSkillId = 8;
  public const byte iParameterKind = 9;
  public const byte iEffectValueType = 10;
  public const byte iEffectValue = 11;
  public const byte iEffectValueFactor = 12;
  public const byte iMaxParameterValue = 13;
  public const byte iEffectChance = 14;
  public const byte iEffectChanceFactor = 15;
  public const byte iSkillAffectedType = 16;
  public const byte iPanelType = 17;
  public const byte iEffectDuplicate = 18;
  public const byte iEffectOverlap = 19;
  public const byte iEffectIcon = 20;
  public const byte iEffectFxPrefab = 21;
  public const byte iDispelAllow = 22;
  public const byte iEffectString = 23;
  
  [UnityEngine.SerializeField]
  private int _skillEffectId;
  [UnityEngine.SerializeField]
  private string _effectName;
  /// <summary>
  /// Stored as a byte and cast to SkillEffectType by IsEqual and finalEffectValue.
  /// </summary>
  [UnityEngine.SerializeField]
  private byte _skillEffectType;
  /// <summary>
  /// Cast to SkillEffectTargetType by IsProperSkillEffectTargetType and IsSelfAffectable.
  /// </summary>
  [UnityEngine.SerializeField]
  private byte _effectTarget;
  [UnityEngine.SerializeField]
  private byte _precondition;
  [UnityEngine.SerializeField]
  private float _preconValue;
  [UnityEngine.SerializeField]
  private int _preconValue2;
  [UnityEngine.SerializeField]
  private byte _linkSkillType;
  [UnityEngine.SerializeField]
  private int _linkSkillId;
  /// <summary>
  /// Cast to SkillEffectParamType by IsEqual to pick the concrete stat when the effect type is
  /// StatUp or StatDown; IsEqual ignores it for other types.
  /// </summary>
  [UnityEngine.SerializeField]
  private byte _parameterKind;
  [UnityEngine.SerializeField]
  private byte _effectValueType;
  /// <summary>
  /// Base value at skill level 1; finalEffectValue adds effectValueFactor once per level above 1.
  /// </summary>
  [UnityEngine.SerializeField]
  private float _effectValue;
  [UnityEngine.SerializeField]
  private float _effectValueFactor;
  /// <summary>
  /// Cap applied by finalEffectValue, only for its two capped effect types and only when
  /// Global.IsValidValue accepts it.
  /// </summary>
  [UnityEngine.SerializeField]
  private float _maxParameterValue;
  [UnityEngine.SerializeField]
  private float _effectChance;
  [UnityEngine.SerializeField]
  private float _effectChanceFactor;
  /// <summary>
  /// Cast to SkillAffectedType; decides whether the row counts as buff, debuff, utility, or direct
  /// damage or heal.
  /// </summary>
  [UnityEngine.SerializeField]
  private byte _skillAffectedType;
  [UnityEngine.SerializeField]
  private byte _panelType;
  [UnityEngine.SerializeField]
  private byte _effectDuplicate;
  [UnityEngine.SerializeField]
  private byte _effectOverlap;
  [UnityEngine.SerializeField]
  private string _effectIcon;
  [UnityEngine.SerializeField]
  private string _effectFxPrefab;
  [UnityEngine.SerializeField]
  private byte _dispelAllow;
  [UnityEngine.SerializeField]
  private string _effectString;

  #region Properties

  public int skillEffectId
  {
    get
    {
      return _skillEffectId;
    }
    set
    {
      _skillEffectId = value;
    }
  }

  public string effectName
  {
    get
    {
      return _effectName;
    }
    set
    {
      _effectName = value;
    }
  }

  public byte skillEffectType
  {
    get
    {
      return _skillEffectType;
    }
    set
    {
      _skillEffectType = value;
    }
  }

  public byte effectTarget
  {
    get
    {
      return _effectTarget;
    }
    set
    {
      _effectTarget = value;
    }
  }

  public byte precondition
  {
    get
    {
      return _precondition;
    }
    set
    {
      _precondition = value;
    }
  }

  public float preconValue
  {
    get
    {
      return _preconValue;
    }
    set
    {
      _preconValue = value;
    }
  }

  public int preconValue2
  {
    get
    {
      return _preconValue2;
    }
    set
    {
      _preconValue2 = value;
    }
  }

  public byte linkSkillType
  {
    get
    {
      return _linkSkillType;
    }
    set
    {
      _linkSkillType = value;
    }
  }

  public int linkSkillId
  {
    get
    {
      return _linkSkillId;
    }
    set
    {
      _linkSkillId = value;
    }
  }
  
  public byte parameterKind
  {
    get
    {
      return _parameterKind;
    }
    set
    {
      _parameterKind = value;
    }
  }

  public byte effectValueType
  {
    get
    {
      return _effectValueType;
    }
    set
    {
      _effectValueType = value;
    }
  }

  public float effectValue
  {
    get
    {
      return _effectValue;
    }
    set
    {
      _effectValue = value;
    }
  }

  public float effectValueFactor
  {
    get
    {
      return _effectValueFactor;
    }
    set
    {
      _effectValueFactor = value;
    }
  }

  public float maxParameterValue
  {
    get
    {
      return _maxParameterValue;
    }
    set
    {
      _maxParameterValue = value;
    }
  }

  public float effectChance
  {
    get
    {
      return _effectChance;
    }
    set
    {
      _effectChance = value;
    }
  }

  public float effectChanceFactor
  {
    get
    {
      return _effectChanceFactor;
    }
    set
    {
      _effectChanceFactor = value;
    }
  }

  public byte skillAffectedType
  {
    get
    {
      return _skillAffectedType;
    }
    set
    {
      _skillAffectedType = value;
    }
  }

  public byte panelType
  {
    get
    {
      return _panelType;
    }
    set
    {
      _panelType = value;
    }
  }

  public byte effectDuplicate
  {
    get
    {
      return _effectDuplicate;
    }
    set
    {
      _effectDuplicate = value;
    }
  }

  public byte effectOverlap
  {
    get
    {
      return _effectOverlap;
    }
    set
    {
      _effectOverlap = value;
    }
  }

  public string effectIcon
  {
    get
    {
      return _effectIcon;
    }
    set
    {
      _effectIcon = value;
    }
  }

  public string effectFxPrefab
  {
    get
    {
      return _effectFxPrefab;
    }
    set
    {
      _effectFxPrefab = value;
    }
  }

  public byte dispelAllow
  {
    get
    {
      return _dispelAllow;
    }
    set
    {
      _dispelAllow = value;
    }
  }

  public string effectString
  {
    get
    {
      return _effectString;
    }
    set
    {
      _effectString = value;
    }
  }
  #endregion

  /// <summary>
  /// Read a data from CSV reader
  /// </summary>
  /// <param name="reader"></param>
  public void ReadData(CsvHelper.CsvReader reader)
  {
    // if there's no valid reader, no more reading activity
    if (reader == null || reader.IsRecordEmpty())
      return;

    // This column, preconValue2 and linkSkillId are the three read as raw text and converted by
    // DataFunc.ConvertHexU32 instead of by a typed GetField.
    skillEffectId = DataFunc.ConvertHexU32(reader.GetField(iSkillEffectId));
    effectName = reader.GetField<System.String>(iEffectName);
    // Byte columns are parsed straight to System.Byte, so a cell must hold a whole number from 0
    // to 255 for the conversion to succeed.
    skillEffectType = reader.GetField<System.Byte>(iSkillEffectType);
    effectTarget = reader.GetField<System.Byte>(iEffectTarget);
    precondition = reader.GetField<System.Byte>(iPrecondition);
    preconValue = reader.GetField<System.Single>(iPreconValue);
    preconValue2 = DataFunc.ConvertHexU32(reader.GetField(iPreconValue2));
    linkSkillType = reader.GetField<System.Byte>(iLinkSkillType);
    linkSkillId = DataFunc.ConvertHexU32(reader.GetField(iLinkSkillId));
    parameterKind = reader.GetField<System.Byte>(iParameterKind);
    effectValueType = reader.GetField<System.Byte>(iEffectValueType);
    effectValue = reader.GetField<System.Single>(iEffectValue);
    effectValueFactor = reader.GetField<System.Single>(iEffectValueFactor);
    maxParameterValue = reader.GetField<System.Single>(iMaxParameterValue);
    effectChance = reader.GetField<System.Single>(iEffectChance);
    effectChanceFactor = reader.GetField<System.Single>(iEffectChanceFactor);
    skillAffectedType = reader.GetField<System.Byte>(iSkillAffectedType);
    panelType = reader.GetField<System.Byte>(iPanelType);
    effectDuplicate = reader.GetField<System.Byte>(iEffectDuplicate);
    effectOverlap = reader.GetField<System.Byte>(iEffectOverlap);
    effectIcon = reader.GetField<System.String>(iEffectIcon);
    effectFxPrefab = reader.GetField<System.String>(iEffectFxPrefab);
    dispelAllow = reader.GetField<System.Byte>(iDispelAllow);
    effectString = reader.GetField<System.String>(iEffectString);
  }

  /// <summary>
  /// Get the field value of the given field index (starts from 0)
  /// </summary>
  /// <param name="index"></param>
  /// <returns></returns>
  public object GetValueAtIndex(int index)
  {
    // Values come back boxed in their field types (int, byte, float or string), so a caller
    // comparing by ToString sees a float such as 0.5 as the text 0.5; any index outside 0 to 23
    // gives null.
    switch (index)
    {
      // skillEffectId
      case iSkillEffectId:
        return skillEffectId;
      
      // effectName
      case iEffectName:
        return effectName;
      
      // skillEffectType
      case iSkillEffectType:
        return skillEffectType;
      
      // effectTarget
      case iEffectTarget:
        return effectTarget;
      
      // precondition
      case iPrecondition:
        return precondition;
      
      // preconValue
      case iPreconValue:
        return preconValue;
      
      // preconValue2
      case iPreconValue2:
        return preconValue2;
      
      // linkSkillType
      case iLinkSkillType:
        return linkSkillType;
      
      // linkSkillId
      case iLinkSkillId:
        return linkSkillId;
      
      // parameterKind
      case iParameterKind:
        return parameterKind;
      
      // effectValueType
      case iEffectValueType:
        return effectValueType;
      
      // effectValue
      case iEffectValue:
        return effectValue;
      
      // effectValueFactor
      case iEffectValueFactor:
        return effectValueFactor;
      
      // maxParameterValue
      case iMaxParameterValue:
        return maxParameterValue;
      
      // effectChance
      case iEffectChance:
        return effectChance;
      
      // effectChanceFactor
      case iEffectChanceFactor:
        return effectChanceFactor;
      
      // skillAffectedType
      case iSkillAffectedType:
        return skillAffectedType;
      
      // panelType
      case iPanelType:
        return panelType;
      
      // effectDuplicate
      case iEffectDuplicate:
        return effectDuplicate;
      
      // effectOverlap
      case iEffectOverlap:
        return effectOverlap;
      
      // effectIcon
      case iEffectIcon:
        return effectIcon;
      
      // effectFxPrefab
      case iEffectFxPrefab:
        return effectFxPrefab;
      
      // dispelAllow
      case iDispelAllow:
        return dispelAllow;
      
      // effectString
      case iEffectString:
        return effectString;

      default:
        return null;
    }
  }

  /// <summary>
  /// Copy values to the given table
  /// </summary>
  /// <param name="other"></param>
  public void CopyTo(SkillEffectTable other)
  {
    // Assumes other is not null; all twenty-four fields are overwritten, with strings shared by
    // reference.
    other.skillEffectId = skillEffectId;
    other.effectName = effectName;
    other.skillEffectType = skillEffectType;
    other.effectTarget = effectTarget;
    other.precondition = precondition;
    other.preconValue = preconValue;
    other.preconValue2 = preconValue2;
    other.linkSkillType = linkSkillType;
    other.linkSkillId = linkSkillId;
    other.parameterKind = parameterKind;
    other.effectValueType = effectValueType;
    other.effectValue = effectValue;
    other.effectValueFactor = effectValueFactor;
    other.maxParameterValue = maxParameterValue;
    other.effectChance = effectChance;
    other.effectChanceFactor = effectChanceFactor;
    other.skillAffectedType = skillAffectedType;
    other.panelType = panelType;
    other.effectDuplicate = effectDuplicate;
    other.effectOverlap = effectOverlap;
    other.effectIcon = effectIcon;
    other.effectFxPrefab = effectFxPrefab;
    other.dispelAllow = dispelAllow;
    other.effectString = effectString;
  }

  /// <summary>
  /// Compares this row's effect type with rhs. Generic StatUp and StatDown rows are translated
  /// through parameterKind into the specific stat effect, so a StatUp row with parameterKind
  /// DodgeRate matches DGRUpConst or DGRUpConstPhaseTurn. Such a row never matches rhs StatUp or
  /// StatDown itself, because these branches return before the plain comparison at the end.
  /// </summary>
  public bool IsEqual(SkillEffectType rhs)
  {
    SkillEffectType lhs = (SkillEffectType)skillEffectType;

    // Interpet StatUp and StatDown
    if (lhs == SkillEffectType.StatUp || lhs == SkillEffectType.StatDown)
    {
      SkillEffectParamType statType = (SkillEffectParamType)parameterKind;

      // Stat up
      if (lhs == SkillEffectType.StatUp)
      {
        // Each stat kind maps to its Up variant; a stat kind not listed falls out of the switch to
        // the false below.
        switch (statType)
        {
          case SkillEffectParamType.APConst:
            return rhs == SkillEffectType.APUpConst;
          case SkillEffectParamType.MovingRange:
            return rhs == SkillEffectType.MoveUp;
          case SkillEffectParamType.DefenceConst:
            return rhs == SkillEffectType.DRUpConst;
          case SkillEffectParamType.DefenceRate:
            return rhs == SkillEffectType.DRUpRate;
          case SkillEffectParamType.CriticalRate:
            return rhs == SkillEffectType.CRUpConst;
          case SkillEffectParamType.DodgeRate:
            return rhs == SkillEffectType.DGRUpConst || rhs == SkillEffectType.DGRUpConstPhaseTurn;
          case SkillEffectParamType.Mastery:
            return rhs == SkillEffectType.MasteryUpConst;
          case SkillEffectParamType.MaxHp:
            return rhs == SkillEffectType.HPUpConst;
          case SkillEffectParamType.MaxMp:
            return rhs == SkillEffectType.MPUpConst;
          case SkillEffectParamType.SkillCostPoint:
            return rhs == SkillEffectType.ManaCostUpRate;
          case SkillEffectParamType.CriticalDamageRate:
            return rhs == SkillEffectType.CriticalDamageUp;
          case SkillEffectParamType.Aggro:
            return rhs == SkillEffectType.Agrro;
          case SkillEffectParamType.APRate:
            return rhs == SkillEffectType.APUpRate;
          case SkillEffectParamType.HRConst:
            return rhs == SkillEffectType.HRUpConst;
          case SkillEffectParamType.CARConst:
            return rhs == SkillEffectType.CARUpConst;
          case SkillEffectParamType.CADRConst:
            return rhs == SkillEffectType.CADRUpConst;
        }
      }
      // Stat down
      else
      {
        switch (statType)
        {
          case SkillEffectParamType.APConst:
            return rhs == SkillEffectType.APDownConst;
          case SkillEffectParamType.MovingRange:
            return rhs == SkillEffectType.MoveDown;
          case SkillEffectParamType.DefenceConst:
            return rhs == SkillEffectType.DRDownConst;
          case SkillEffectParamType.DefenceRate:
            return rhs == SkillEffectType.DRDownRate;
          case SkillEffectParamType.CriticalRate:
            return rhs == SkillEffectType.CRDownConst;
          case SkillEffectParamType.DodgeRate:
            return rhs == SkillEffectType.DGRDownConst;
          case SkillEffectParamType.Mastery:
            return rhs == SkillEffectType.MasteryDownConst;
          // Lowering MaxHp, MaxMp or CriticalDamageRate has no specific effect type to match, so
          // these rows match nothing.
          case SkillEffectParamType.MaxHp:
            return false;
          case SkillEffectParamType.MaxMp:
            return false;
          case SkillEffectParamType.SkillCostPoint:
            return rhs == SkillEffectType.ManaCostDownRate;
          case SkillEffectParamType.CriticalDamageRate:
            return false;
          // Aggro maps to Agrro in both directions, so StatUp and StatDown rows on aggro both
          // match it.
          case SkillEffectParamType.Aggro:
            return rhs == SkillEffectType.Agrro;
          case SkillEffectParamType.APRate:
            return rhs == SkillEffectType.APDownRate;
          case SkillEffectParamType.HRConst:
            return rhs == SkillEffectType.HRDownConst;
          case SkillEffectParamType.CARConst:
            return rhs == SkillEffectType.CARDownConst;
          case SkillEffectParamType.CADRConst:
            return rhs == SkillEffectType.CADRDownConst;
        }
      }

      // Reached for a StatUp or StatDown row whose parameterKind has no case above.
      return false;
    }

    // Every other effect type is compared directly.
    return lhs == rhs;
  }

  public bool IsEqual(SkillAffectedType rhs)
  {
    // Compares the stored byte with the enum's underlying value cast to byte.
    return skillAffectedType == (byte)rhs;
  }

  // Is effect belongs to status effect.
  // If it is true, it means this effect does not invoke immediately when
  // the skill is cast by character. It should be put into target's status
  // effect list and decided when the target's status is checked.
  public bool IsStatusEffect()
  {
    return IsBuff() || IsDebuff();
  }

  /// <summary>
  /// Buff, Debuff and Utility are single value checks, so a row is at most one of them, since
  /// skillAffectedType holds one value.
  /// </summary>
  public bool IsBuff()
  {
    return skillAffectedType == (byte)SkillAffectedType.Buff;
  }

  public bool IsDebuff()
  {
    return skillAffectedType == (byte)SkillAffectedType.Debuff;
  }

  public bool IsUtility()
  {
    return skillAffectedType == (byte)SkillAffectedType.Utility;
  }

  public bool IsDirectSkill()
  {
    // Damage, Heal and DamageNHeal count as direct; every other affected type does not.
    return skillAffectedType == (byte)SkillAffectedType.Damage || skillAffectedType == (byte)SkillAffectedType.Heal || skillAffectedType == (byte)SkillAffectedType.DamageNHeal;
  }

  /// <summary>
  /// Damage rows always damage. DamageNHeal rows damage only another character, chosen by the
  /// caster's state: when charmed, allies; otherwise when confused, anyone; when provoked,
  /// opponents; in no abnormal state, opponents. An abnormal state that matches none of these
  /// yields false, as does every other affected type, Heal included. Caster and target are
  /// dereferenced on this path, so both must be non-null.
  /// </summary>
  public bool IsDirectDamageSkill(Character caster, Character target)
  {
    switch ((SkillAffectedType)skillAffectedType)
    {
      case SkillAffectedType.Damage:
        return true;
      case SkillAffectedType.DamageNHeal:
        if (target != caster)
        {
          if (caster.effects.IsAbnormalState)
          {
            if (caster.effects.IsCharmed)
            {
              // Charm, affect the recovery target
              if (target.IsAlly(caster))
                return true;
            }
            else
            {
              if (caster.effects.IsConfusion)
                return true;
              if (caster.effects.IsProvoked && target.IsOpponent(caster))
                return true;
            }
          }
          // Normal state
          else
            if (target.IsOpponent(caster))
              return true;
        }
        break;
    }
    return false;
  }

  /// <summary>
  /// Heal rows always heal. DamageNHeal rows always heal the caster itself; otherwise a charmed
  /// caster heals opponents, a provoked one heals allies, and one in no abnormal state heals
  /// allies. A caster that is confused but neither charmed nor provoked heals only itself. Together
  /// with IsDirectDamageSkill this splits DamageNHeal: in a normal state an ally is healed and an
  /// opponent is damaged.
  /// </summary>
  public bool IsDirectHealSkill(Character caster, Character target)
  {
    switch ((SkillAffectedType)skillAffectedType)
    {
      case SkillAffectedType.Heal:
        return true;
      case SkillAffectedType.DamageNHeal:
        // Heal himself
        if (target == caster)
          return true;

        if (caster.effects.IsAbnormalState)
        {
          if (caster.effects.IsCharmed)
          {
            // Charm, affect the recovery target
            if (target.IsOpponent(caster))
              return true;
          }
          else if (caster.effects.IsProvoked)
          {
            // Provoke, still affect the ally
            if (target.IsAlly(caster))
              return true;
          }
        }
        // Normal state
        else if (target.IsAlly(caster))
          return true;

        break;
    }
    return false;
  }

  /// <summary>
  /// True when the row matches any of six turn-end types through IsEqual; a StatUp or StatDown row
  /// never matches, since none of the six appears in its translation.
  /// </summary>
  public bool IsTurnEndEffect()
  {
    return IsEqual(SkillEffectType.AffectOnTurnEnd)
        || IsEqual(SkillEffectType.DamageMpDrainOver)
        || IsEqual(SkillEffectType.DamageMpDrainOverBarrier)
        || IsEqual(SkillEffectType.InstantDeathForFear)
        || IsEqual(SkillEffectType.OnSupportillust)
        || IsEqual(SkillEffectType.TurnEndSkill);
  }

  /// <summary>
  /// Narrower than IsTurnEndEffect: only AffectOnTurnEnd counts.
  /// </summary>
  public bool IsTurnEndDamage()
  {
    return IsEqual(SkillEffectType.AffectOnTurnEnd);
  }

  public bool IsDot()
  {
    return IsEqual(SkillEffectType.DamageOverTime);
  }

  public bool IsHot()
  {
    return IsEqual(SkillEffectType.HealOverTime);
  }

  public bool IsMot()
  {
    return IsEqual(SkillEffectType.DamageMpDrain)
        || IsEqual(SkillEffectType.MpDamageOverTime);
  }

  public bool IsIgnoreInvocationCondition()
  {
    // Eight types qualify; a StatUp or StatDown row never does, since none of these is in the stat
    // translation.
    return IsEqual(SkillEffectType.Damage)
        || IsEqual(SkillEffectType.Heal)
        || IsEqual(SkillEffectType.InstantDeath)
        || IsEqual(SkillEffectType.InstantDeathForQuicksand)
        || IsEqual(SkillEffectType.OnCastSkill)
        || IsEqual(SkillEffectType.AABarrier)
        || IsEqual(SkillEffectType.DamageAndShootDown)
        || IsEqual(SkillEffectType.Exchange);
  }

  public bool IsDamageTypeForCADR()
  {
    // Only Damage and InstantDeath rows count here; InstantDeathForQuicksand and other variants do
    // not.
    return IsEqual(SkillEffectType.Damage)
        || IsEqual(SkillEffectType.InstantDeath);
  }

  public float finalEffectValue(byte skillLevel)
  {
    // Linear growth per level: with effectValue 10, effectValueFactor 2 and skillLevel 3 the
    // result is 10 + 2 × 2 = 14, and level 1 gives the base value. skillLevel is promoted to int,
    // so level 0 gives 10 − 2 = 8 rather than wrapping.
    float finalValue = effectValue + (skillLevel - 1) * effectValueFactor;

    // Only UndeadHeal and SruvivalAllDamageNHealForNonZombie are capped: with maxParameterValue 12
    // accepted by Global.IsValidValue, the 14 above becomes 12; otherwise the uncapped value is
    // returned.
    if (skillEffectType == (byte)SkillEffectType.UndeadHeal || skillEffectType == (byte)SkillEffectType.SruvivalAllDamageNHealForNonZombie)
      return Global.IsValidValue(maxParameterValue) ? Mathf.Min(finalValue, maxParameterValue) : finalValue;
    else
      return finalValue;
  }

  /// <summary>
  /// Decides whether castee may receive this effect, given the caster and the skill's chosen target
  /// castTarget. Caster-relative cases need caster and castee present and not DropOut,
  /// target-relative cases need castTarget and castee, and the two Castee cases look only at
  /// castee. A missing or dropped-out character gives false, and so does any unlisted target type.
  /// </summary>
  public bool IsProperSkillEffectTargetType(Character caster, Skill castSkill, Character castTarget, Character castee)
  {
    switch ((SkillEffectTargetType)effectTarget)
    {
      case SkillEffectTargetType.SameAsSkillTarget:
        {
          // Defers to the skill's own targeting rule; castSkill is dereferenced here and must be
          // non-null.
          if (caster == null || caster.DropOut || castee == null || castee.DropOut)
            return false;
          return castSkill.IsProperSkillTargetType(caster, castee);
        }
      case SkillEffectTargetType.Caster:
        {
          if (caster == null || caster.DropOut || castee == null || castee.DropOut)
            return false;
          return caster == castee;
        }
      case SkillEffectTargetType.CasterAlly:
        {
          if (caster == null || caster.DropOut || castee == null || castee.DropOut)
            return false;
          // Whether the caster itself counts depends on IsAlly; CasterAllyWithoutCaster below
          // excludes it explicitly.
          return caster != null && caster.IsAlly(castee);
        }
      case SkillEffectTargetType.CasterEnemy:
        {
          if (caster == null || caster.DropOut || castee == null || castee.DropOut)
            return false;
          // Any castee for which IsAlly is false qualifies.
          return caster != null && !caster.IsAlly(castee);
        }
      case SkillEffectTargetType.CasterAllyScissors:
        {
          if (caster == null || caster.DropOut || castee == null || castee.DropOut)
            return false;
          // The job filter reads the castee's job, not the caster's.
          return caster != null && caster.IsAlly(castee) && castee.data.jobType == JobType.Scissors;
        }
      case SkillEffectTargetType.CasterAllyRock:
        {
          if (caster == null || caster.DropOut || castee == null || castee.DropOut)
            return false;
          return caster != null && caster.IsAlly(castee) && castee.data.jobType == JobType.Rock;
        }
      case SkillEffectTargetType.CasterAllyPaper:
        {
          if (caster == null || caster.DropOut || castee == null || castee.DropOut)
            return false;
          return caster != null && caster.IsAlly(castee) && castee.data.jobType == JobType.Paper;
        }
      case SkillEffectTargetType.Target:
        {
          if (castTarget == null || castTarget.DropOut || castee == null || castee.DropOut)
            return false;
          // Identity comparison: only the exact character chosen as the skill's target qualifies.
          return castTarget == castee;
        }
      case SkillEffectTargetType.TargetAlly:
        {
          if (castTarget == null || castTarget.DropOut || castee == null || castee.DropOut)
            return false;
          return castTarget != null && castTarget.IsAlly(castee);
        }
      case SkillEffectTargetType.TargetEnemy:
        {
          if (castTarget == null || castTarget.DropOut || castee == null || castee.DropOut)
            return false;
          return castTarget != null && !castTarget.IsAlly(castee);
        }
      case SkillEffectTargetType.TargetAllyScissors:
        {
          if (castTarget == null || castTarget.DropOut || castee == null || castee.DropOut)
            return false;
          return castTarget != null && castTarget.IsAlly(castee) && castee.data.jobType == JobType.Scissors;
        }
      case SkillEffectTargetType.TargetAllyRock:
        {
          if (castTarget == null || castTarget.DropOut || castee == null || castee.DropOut)
            return false;
          return castTarget != null && castTarget.IsAlly(castee) && castee.data.jobType == JobType.Rock;
        }
      case SkillEffectTargetType.TargetAllyPaper:
        {
          if (castTarget == null || castTarget.DropOut || castee == null || castee.DropOut)
            return false;
          return castTarget != null && castTarget.IsAlly(castee) && castee.data.jobType == JobType.Paper;
        }
      case SkillEffectTargetType.CasterAllyWithoutCaster:
        {
          if (caster == null || caster.DropOut || castee == null || castee.DropOut)
            return false;
          return caster != null && castee != caster && caster.IsAlly(castee);
        }
      case SkillEffectTargetType.CasteePlayer:
        {
          if (castee == null || castee.DropOut)
            return false;
          // Player and Monster are tested by characterType alone, with no relation to caster or
          // target.
          return castee != null && castee.characterType == CharacterType.Player;
        }
      case SkillEffectTargetType.CasteeOpponent:
        {
          if (castee == null || castee.DropOut)
            return false;
          return castee != null && castee.characterType == CharacterType.Monster;
        }
    }
    return false;
  }

  /// <summary>
  /// Check if the caster itself can be affected by this skill effect
  /// </summary>
  /// <param name="caster"></param>
  /// <returns></returns>
  public bool IsSelfAffectable(Character caster)
  {
    if (caster == null)
      return false;

    // Answers from the caster alone, without a castee; Target-based types, SameAsSkillTarget,
    // CasterEnemy and CasterAllyWithoutCaster all fall through to false.
    switch ((SkillEffectTargetType)effectTarget)
    {
      case SkillEffectTargetType.CasterAlly:
      case SkillEffectTargetType.Caster:
        return true;
      // The job variants accept the caster only when its own job matches, for example
      // CasterAllyRock for a Rock caster; otherwise break leads to the false below.
      case SkillEffectTargetType.CasterAllyScissors:
        if (caster.data.jobType == JobType.Scissors)
          return true;
        break;
      case SkillEffectTargetType.CasterAllyRock:
        if (caster.data.jobType == JobType.Rock)
          return true;
        break;
      case SkillEffectTargetType.CasterAllyPaper:
        if (caster.data.jobType == JobType.Paper)
          return true;
        break;
      // These two ignore relation and test the caster's characterType, mirroring
      // IsProperSkillEffectTargetType with the caster as castee.
      case SkillEffectTargetType.CasteePlayer:
        return caster.characterType == CharacterType.Player;
      case SkillEffectTargetType.CasteeOpponent:
        return caster.characterType == CharacterType.Monster;
    }
    return false;
  }
}
