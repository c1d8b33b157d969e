using UnityEngine;

/// <summary>
/// One effect line of a skill that sits on a character (buff, debuff, passive or tile effect):
/// who cast it, the skill and effect line it came from, the power it was pushed with, how many
/// turns it has run and whether it is currently invoked. Stats read it through
/// StatusEffectContainer (IsTakable, finalEffectValue); the effects that act by themselves (max
/// hp/mp changes, damage and healing over time) act here through the owner's StatContainer.
/// </summary>
public class StatusEffect : IBasicDataContainer
{
	internal readonly Skill skill;
	private readonly byte _level;
	private int _turnNo;
	private GameMapTile _trapTile;

	public Character owner { get; private set; }
	public Character caster { get; private set; }
	public int effectIndex { get; private set; }
	public float statusEffectPower { get; private set; }
	public bool isInvoked { get; private set; }
	public int conditionCount { get; private set; }
	public SkillFromType skillFromType { get; private set; }

	/// <summary>
	/// One slot per skill effect line; only the line this effect came from is filled.
	/// </summary>
	public SkillEffectTable[] effectData { get; private set; }

	public StatusEffect(Character owner, Skill pushedSkill, int effectIndex, float effectPower,
		byte turnNo = 0, bool isInvoked = false, int conditionCount = 0, SkillFromType skillFromType = SkillFromType.Default)
	{
		this.owner = owner;
		this.skill = pushedSkill;
		this.caster = pushedSkill.owner;
		this.effectIndex = effectIndex;
		this.statusEffectPower = effectPower;
		this._turnNo = turnNo;
		this.isInvoked = isInvoked;
		this.conditionCount = conditionCount;
		this.skillFromType = skillFromType;
		// The level is taken while the caster still stands; a caster that leaves later would read
		// level 1 from its skill.
		this._level = pushedSkill.level;
		this.effectData = new SkillEffectTable[SkillBase.MaxSkillEffectNum];
		this.effectData[effectIndex] = pushedSkill.effectData[effectIndex];
	}

	#region data
	public SkillEffectTable statusEffectData { get { return effectData[effectIndex]; } }
	public SkillData data { get { return skill.data; } }
	public int skillId { get { return skill.data.skillId; } }
	public int rootSkillId { get { return skill.rootSkillId; } }
	public int triggerSkillId { get { return skill.triggerSkillId; } }
	public int statusEffectId { get { return statusEffectData.skillEffectId; } }
	public byte level { get { return _level; } }
	public bool IsEquipmentSkill { get { return skill.IsEquipmentSkill; } }
	public string iconName { get { return statusEffectData.effectIcon; } }
	public string effectString { get { return statusEffectData.effectString; } }

	/// <summary>
	/// The table value of the effect line before the level factor.
	/// </summary>
	public float statusEffectValue { get { return statusEffectData.effectValue; } }

	public float finalStatusEffectValue()
	{
		return statusEffectData.finalEffectValue(_level);
	}

	/// <summary>
	/// The level-scaled value when this effect is of the given type (and, with a valid id, that
	/// effect id); 0 otherwise.
	/// </summary>
	public float finalEffectValue(SkillEffectType effectType, int skillEffectId = -1)
	{
		if (!statusEffectData.IsEqual(effectType))
		{
			return 0f;
		}

		if (Global.IsValidValue(skillEffectId) && skillEffectId != statusEffectId)
		{
			return 0f;
		}

		return finalStatusEffectValue();
	}

	/// <summary>
	/// Caps a value computed from this effect at its maxParameterValue, when the table sets one.
	/// </summary>
	public float LimitFinalEffectValue(float value)
	{
		return Global.IsValidValue(statusEffectData.maxParameterValue) ? Mathf.Min(value, statusEffectData.maxParameterValue) : value;
	}

	public float damageRate(int skillTargetNum)
	{
		return finalEffectValue(SkillEffectType.DamageUpWithTargetNumBuff) * skillTargetNum;
	}

	public string GetEffectString(SkillEffectType effectType)
	{
		return statusEffectData.IsEqual(effectType) ? effectString : string.Empty;
	}

	public bool IsEqual(Skill rhs)
	{
		return skill.IsEqual(rhs);
	}

	public bool IsEqualPreconValue2ForSkillEffectID(int skillEffectId)
	{
		return statusEffectData.preconValue2 == skillEffectId;
	}

	public bool IsPassive()
	{
		return skill.IsPassive();
	}

	public bool IsBuff()
	{
		return statusEffectData.IsBuff();
	}

	public bool IsDebuff()
	{
		return statusEffectData.IsDebuff();
	}

	public bool IsDotSkill()
	{
		return statusEffectData.IsDot();
	}

	public bool IsDispelPossible()
	{
		return statusEffectData.dispelAllow != 0;
	}

	/// <summary>
	/// A seal on the owner silences its passive effects; the seal itself is never sealed.
	/// </summary>
	public bool IsSealed
	{
		get
		{
			if (statusEffectData.IsEqual(SkillEffectType.Seal) || !IsPassive())
			{
				return false;
			}

			return owner.effects.IsSealed;
		}
	}

	/// <summary>
	/// Whether this effect counts as an active effect of the given type right now.
	/// </summary>
	public bool IsTakable(SkillEffectType effectType)
	{
		return statusEffectData.IsEqual(effectType) && isInvoked && !IsSealed;
	}
	#endregion

	#region turns
	public int turnEnd { get { return skill.data.turnEnd; } }
	// As stored and restored (snapshot, copies): a byte, as the constructor takes it.
	public byte turnNoWithoutCorrection { get { return (byte)_turnNo; } }

	/// <summary>
	/// Turns run so far, never past the effect's last turn.
	/// </summary>
	public int turnNo { get { return Mathf.Min(_turnNo, turnEnd); } }

	public int remainTurnNum { get { return turnEnd - turnNo; } }

	public void IncreaseProgressTurn(bool isNeeded)
	{
		if (isNeeded)
		{
			_turnNo += 1;
		}
	}

	public void ResetProgressTurn()
	{
		_turnNo = 0;
	}

	/// <summary>
	/// Passive effects last while their skill does; every other effect ends after turnEnd turns.
	/// </summary>
	public bool IsOverProgressTurn()
	{
		return !IsPassive() && _turnNo >= turnEnd;
	}

	public bool IsOverPhaseTurn()
	{
		return IsNeedToApplyWhenStartPhaseTurn() && _turnNo >= turnEnd;
	}

	public bool IsNeedToApplyWhenStartTurn()
	{
		return !statusEffectData.IsTurnEndEffect();
	}

	public bool IsNeedTurnToApplyWhenEndTurn()
	{
		return statusEffectData.IsTurnEndEffect();
	}

	/// <summary>
	/// Effects counted per action phase rather than per turn.
	/// </summary>
	public bool IsNeedToApplyWhenStartPhaseTurn()
	{
		return statusEffectData.IsEqual(SkillEffectType.DGRUpConstPhaseTurn)
			|| statusEffectData.IsEqual(SkillEffectType.CriticalHitDamageTakenDownRatePhaseTurn);
	}
	#endregion

	#region condition count
	private bool IsCountedCondition(EffectConditionType conditionType)
	{
		return statusEffectData.precondition == (byte)conditionType;
	}

	public void IncreaseConditionCount(EffectConditionType conditionType, int increaseValue)
	{
		if (IsCountedCondition(conditionType))
		{
			conditionCount += increaseValue;
		}
	}

	public void SetConditionCount(EffectConditionType conditionType, int setValue)
	{
		if (IsCountedCondition(conditionType))
		{
			conditionCount = setValue;
		}
	}

	public bool IsConditionCountEnoughOf(EffectConditionType conditionType, int conditionValue)
	{
		return IsCountedCondition(conditionType) && conditionCount >= conditionValue;
	}

	public bool IsConditionCountEqualTo(EffectConditionType conditionType, int conditionValue)
	{
		return IsCountedCondition(conditionType) && conditionCount == conditionValue;
	}

	public bool IsConditionCountLessThan(EffectConditionType conditionType, int conditionValue)
	{
		return IsCountedCondition(conditionType) && conditionCount < conditionValue;
	}
	#endregion

	#region trap
	public GameMapTile TrapTileForTrapSkill { get { return _trapTile; } }

	public void SetTrapTileForTrapSkill(GameMapTile tile)
	{
		_trapTile = tile;
	}
	#endregion

	#region taking
	/// <summary>
	/// Pushed (isFirst): the effect is invoked (a passive only when its precondition holds) and
	/// its stat changes apply. Each turn's routine (not isFirst): the over-time effects act.
	/// </summary>
	public void TakeEffect(bool isFirst)
	{
		if (isFirst)
		{
			isInvoked = IsPassive() ? IsInvocationConditionPassed(owner) : true;
			ApplyInvocation();
			return;
		}

		if (!isInvoked || IsSealed)
		{
			return;
		}

		StatContainer stats = owner.stats;
		switch ((SkillEffectType)statusEffectData.skillEffectType)
		{
			case SkillEffectType.DotDamage: stats.DotDamaged(this); break;
			case SkillEffectType.PoisonByMaxHP: stats.PoisonDamagedByMaxHP(this); break;
			case SkillEffectType.PoisonByCurHP: stats.PoisonDamagedByCurHP(this); break;
			case SkillEffectType.FatalInjury: stats.FatalInjuryDamage(this, stats.movedRangeNum); break;
			case SkillEffectType.Overload: stats.OverloadDamage(this); break;
			case SkillEffectType.Damage_DivisionDebuff: stats.DivisionDamage(this); break;
			case SkillEffectType.MpDamageOverTime: stats.LoseMana(statusEffectPower, effectString); break;
			case SkillEffectType.HotHeal:
				stats.Healed(statusEffectPower, StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, caster,
					StatChangeCauseKind.StatusEffect, Mathf.FloorToInt(statusEffectPower), skillId, statusEffectId), effectString);
				break;
		}
	}

	/// <summary>
	/// The turn-end action of a turn-end effect.
	/// </summary>
	public void TakeEOTEffect()
	{
		if (!isInvoked || IsSealed)
		{
			return;
		}

		if (statusEffectData.IsEqual(SkillEffectType.AffectOnTurnEnd))
		{
			owner.stats.DamagedByStatusEffectInvoke(this);
		}
		else if (statusEffectData.IsEqual(SkillEffectType.DamageMpDrainOver) || statusEffectData.IsEqual(SkillEffectType.DamageMpDrainOverBarrier))
		{
			owner.stats.LoseMana(statusEffectPower, effectString);
		}
	}

	/// <summary>
	/// Brings the owner's max hp and mp in line with this effect's invocation (a seal keeps the
	/// hp and mp ratios, other changes heal by the gain).
	/// </summary>
	public void ApplyInvocation()
	{
		if (statusEffectData.IsEqual(SkillEffectType.Seal))
		{
			owner.stats.RefreshMaxHpBySeal(this);
			owner.stats.RefreshMaxMpBySeal(this);
			return;
		}

		if (statusEffectData.IsEqual(SkillEffectType.HPUpConst) || statusEffectData.IsEqual(SkillEffectType.HPUpRate) || statusEffectData.IsEqual(SkillEffectType.HPDownRate))
		{
			owner.stats.RefreshMaxHpBySkill(this);
		}
		else if (statusEffectData.IsEqual(SkillEffectType.MPUpConst) || statusEffectData.IsEqual(SkillEffectType.MPUpRate))
		{
			owner.stats.RefreshMaxMpBySkill(this);
		}
	}

	/// <summary>
	/// Called once the effect is out of its container.
	/// </summary>
	public void UntakeEffect()
	{
		isInvoked = false;
		ApplyInvocation();
	}

	/// <summary>
	/// Re-checks a passive effect's precondition at the timings it belongs to. For the cast
	/// timings the first parameter is the other character of the cast.
	/// </summary>
	public void UpdateInvocation(UpdatingInvocationTiming callingTimeType, params object[] parameters)
	{
		if (!GameRule.IsRightPreconditionCheckTiming(this, callingTimeType))
		{
			return;
		}

		Character target = owner;
		if ((callingTimeType == UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForCaster ||
			 callingTimeType == UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForTarget) &&
			parameters != null && parameters.Length > 0 && parameters[0] is Character)
		{
			target = (Character)parameters[0];
		}

		bool invoked = IsInvocationConditionPassed(target);
		if (invoked == isInvoked)
		{
			return;
		}

		isInvoked = invoked;
		ApplyInvocation();
	}

	private bool IsInvocationConditionPassed(Character target)
	{
		if (caster == null || caster.DropOut)
		{
			return false;
		}

		return GameRule.CheckSkillEffectInvocationCondition(caster, statusEffectData, target, null, true, false, target, skill);
	}
	#endregion

	#region BaseSkillEffectData
	public virtual void StartGame() { }
	public virtual void GameOver() { }
	public virtual void StartCampTurn() { }
	public virtual void EndCampTurn() { }

	/// <summary>
	/// Phase-turn effects count one step at each of the owner's turns.
	/// </summary>
	public virtual void StartTurn()
	{
		IncreaseProgressTurn(IsNeedToApplyWhenStartPhaseTurn());
	}

	public virtual void ClearTurn() { }
	public virtual void EndTurn() { }
	public virtual void StartSystemTurn() { }
	public virtual void Update() { }
	public virtual void ResumeGame() { }
	#endregion
}
