/*
 * Holds the rules the lobby and the battle share: tuning values for camera, tile and critical
 * presentation, a seeded random sequence, and the damage pipeline that turns a skill cast into a
 * list of CastPowerInfo records. CalculateCastPower is the entry point. It gathers and filters the
 * targets, then walks the skill's effect rows for every target. Along the way it rolls
 * preconditions, immunity, resist, hit, sudden death and critical on the shared seeded sequence,
 * building one EffectPowerInfo per row through the private calculation steps. Protector and blood
 * curse entries are appended to the same result list as they come up, ahead of the target's own
 * entry. Every roll advances the static fixedSeed, so the number and order of rolls decide every
 * later outcome; the remaining static helpers answer matchup, terrain and dying questions for
 * other code.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GameRule : MonoBehaviour {
	private static GameRule _instance;

	/// <summary>
	/// The one rule object, used by the lobby and the battle alike; made on first use and kept
	/// across scenes.
	/// </summary>
	public static GameRule instance
	{
		get
		{
			// Unity's overloaded == treats a destroyed GameRule as null too, so a new holder
			// object is made whenever the old one was destroyed, not only on the first call.
			if (_instance == null)
			{
				GameObject go = new GameObject("GameRule");
				// Marked before the component is added so the holder and every setting on it
				// survive scene loads; because the object is built at run time, the instance
				// settings start from the field initializers below rather than from inspector
				// values.
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<GameRule>();
			}
			return _instance;
		}
	}

	#region battle presentation settings (serialized tuning values)
	/// <summary>
	/// The instance tuning values below are read through GameRule.instance, so changing one on that
	/// object changes it for every later reader.
	/// </summary>
	public float viewSizeOfGameCamera = 1.4f;
	/// <summary>
	/// Static, so unlike the instance fields around it Unity does not serialize it; it is shared by
	/// every caller and can only be changed from code.
	/// </summary>
	public static float MaxZoomInCommonSize = 1.8f;
	public static float MaxZoomOutCommonSize = 1.0f;
	public float movingTimePerTile = 0.25f;
	public float actionChangingDelay = 0.3f;
	public float turnChangingDelay = 0.5f;
	/// <summary>The delay of the turn being changed: turnChangingDelay, lengthened by a coocoo box.</summary>
	public float actualTurnChangingDelay = 0.5f;
	public float coocooBoxTurnChangingAdditionalTime = 0f;
	public float GuildRaidSpawnAlramBoxOpenTime = 1.0f;

	public float tileWaveHeight = 0.3f;
	public float tileWaveHeightOffset = 0.05f;
	public float tileWaveTime = 0.2f;
	public float tileWaveDelay = 0.05f;
	public Holoville.HOTween.EaseType tileWaveEaseType = Holoville.HOTween.EaseType.EaseOutQuad;
	public float awakeningAttackTileHeightOffset = 0.5f;
	public float awakeningAttackStartTileAnimationTime = 0.3f;
	public Holoville.HOTween.EaseType awakeningAttackStartTileAnimationTimeEaseType = Holoville.HOTween.EaseType.EaseOutBack;
	public float awakeningAttackEndTileAnimationTime = 0.3f;
	public Holoville.HOTween.EaseType awakeningAttackEndTileAnimationEaseType = Holoville.HOTween.EaseType.EaseInQuad;

	/// <summary>Shake amount and time per shake level.</summary>
	public Vector3[] cameraShakeAmount = new Vector3[] { new Vector3(0.05f, 0.05f, 0f), new Vector3(0.1f, 0.1f, 0f), new Vector3(0.2f, 0.2f, 0f) };
	/// <summary>
	/// Indexed by the same shake level as cameraShakeAmount, so both arrays describe level i
	/// together and are kept the same length, three levels by default.
	/// </summary>
	public float[] cameraShakeTime = new float[] { 0.2f, 0.3f, 0.5f };
	public List<CameraZoomInfo> cameraTagZoom = new List<CameraZoomInfo>();
	public List<CameraZoomInfo> cameraCounterAttackZoom = new List<CameraZoomInfo>();
	public List<SkillCameraZoomInfo> cameraSkillZoom = new List<SkillCameraZoomInfo>();
	/// <summary>The zoom in at the start of an awakening attack and the zoom back at its end.</summary>
	public CameraZoomInfo[] awakeningAttackZoom = new CameraZoomInfo[] { new CameraZoomInfo(), new CameraZoomInfo() };
	/// <summary>
	/// Keys at 0, 0.5 and 1 make the shake rise from nothing to full strength at the midpoint and
	/// fall back to nothing at the end.
	/// </summary>
	public AnimationCurve cameraAwakeningAttackShakeCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
	public float cameraAwakeningAttackShakeTimeScale = 1.0f;
	public float cameraAwakeningAttackShakeYPosition = 0.2f;

	public float criticalZoonInMultiple = 0.8f;
	public float criticalZoonInTime = 0.2f;
	public float criticalZoonOutTime = 0.2f;
	public float criticalTimeScale = 0.2f;
	public float criticalTimeKeepTime = 1.0f;
	/// <summary>Skills reaching farther than this use the long distance critical direction.</summary>
	public float criticalLongDistance = 3f;
	#endregion

	#region seeded random (FSR)
	/// <summary>
	/// The state of the battle's seeded random sequence; kept in the snapshot so a resumed battle
	/// rolls as the first run did.
	/// </summary>
	public static int fixedSeed = 1;

	/// <summary>
	/// Steps the linear congruential sequence once and returns a float in [0, 1) from it. Every FSR
	/// method goes through here, so each call consumes exactly one step, except the int overload on
	/// an empty range, which takes none.
	/// </summary>
	private static float NextFSR()
	{
		unchecked
		{
			// unchecked lets the 32-bit product wrap instead of throwing in a checked build; from
			// a seed of 1 one step gives 1 * 1103515245 + 12345 = 1103527590.
			fixedSeed = fixedSeed * 1103515245 + 12345;
		}
		// Drops the low 8 bits, which cycle fastest in this kind of sequence, and keeps the next
		// 24 as a fraction of 2^24: from 1103527590 that is 4310654 / 16777216, about 0.2569. The
		// mask also clears the sign bits an arithmetic shift copies in from a negative state, so
		// the result stays in [0, 1).
		return ((fixedSeed >> 8) & 0xFFFFFF) / (float)0x1000000;
	}

	/// <summary>A float in [min, max) from the seeded sequence.</summary>
	public static float RandomRangeByFSR(float min, float max)
	{
		// Min 10, max 20 and a draw of 0.25 give 12.5; equal bounds return min yet still advance
		// the sequence.
		return min + (max - min) * NextFSR();
	}

	/// <summary>An int in [min, max) from the seeded sequence; min when the range is empty.</summary>
	public static int RandomRangeByFSR(int min, int max)
	{
		// An empty or reversed range returns min without advancing the sequence, so it shifts no
		// later roll.
		if (max <= min)
		{
			return min;
		}
		// Min 0, max 3 and a draw of 0.9 give (int)2.7 = 2; the Min caps the offset at max - min -
		// 1 in case float rounding on a wide range reaches max - min.
		return min + Mathf.Min((int)((max - min) * NextFSR()), max - min - 1);
	}

	/// <summary>Rolls a chance of 0 to 1 on the seeded sequence.</summary>
	public static bool PassProbabilityByFSR(float probability, EffectPowerInfo epInfo = null)
	{
		// One step is taken whatever the chance: a probability of 0 never passes and 1 or more
		// always does, but both still shift every later roll.
		float roll = NextFSR();
		bool passed = roll < probability;
		if (epInfo != null)
		{
			epInfo.Log("[Probability] {0}(roll) < {1}(probability) = {2}", roll, probability, passed);
		}
		return passed;
	}
	#endregion

	#region clock
	/// <summary>UTC seconds at the login reply.</summary>
	public static double startSecond;

	/// <summary>The UTC clock in seconds, the one startSecond is read on.</summary>
	public static double totalSecond
	{
		// Counts the ticks of UtilFunc.GetUtcNow as a TimeSpan, so the value is seconds from the
		// origin of those ticks rather than from a Unix epoch; compare it only with values read on
		// this same clock, such as startSecond.
		get { return new TimeSpan(UtilFunc.GetUtcNow().Ticks).TotalSeconds; }
	}
	#endregion

	/// <summary>
	/// Returns one CastPowerInfo per remaining target, each holding one EffectPowerInfo per effect
	/// row that passes its checks, plus extra CastPowerInfos for protectors and blood curse hits.
	/// attackType picks the branch rules: co-op and counter keep only direct damage rows, counters
	/// use CADR as the effect value, only normal attacks can kill outright, and the caster's own
	/// double attack effects count only for normal non-awakening attacks.
	/// </summary>
	public static List<CastPowerInfo> CalculateCastPower(Character caster, GameMapTile casterTile, Skill castSkill, Character castTarget, SkillAttackType attackType, bool isIntimacyCoop = false, bool ignoreDeadTarget = false)
	{
		List<CastPowerInfo> returnValue = new List<CastPowerInfo>();
		// The range query gives the targets of this cast; the caster is appended afterwards only
		// when the skill can affect it and the query left it out, so it is never listed twice.
		List<Character> skillEffectAffectedTargets = AIManager.instance.FindMembersInSkillEffectRange(caster, casterTile, castSkill, castTarget, true, true);
		if(castSkill.CouldCasterBeAffectableTargetByEffect(caster) && skillEffectAffectedTargets.Contains(caster) == false)
		{
			skillEffectAffectedTargets.Add(caster);
		}

		// Reverse walk so removals don't shift indices still to be read; a target failing several
		// checks is removed by the first, and the later Remove calls find nothing to remove.
		if(ignoreDeadTarget == true)
		{
			for(int i = skillEffectAffectedTargets.Count - 1 ; i >= 0 ; i--)
			{
				Character skillEffectAffectedTarget = skillEffectAffectedTargets[i];

				if(skillEffectAffectedTarget.IsDestroyed() == true)
				{
					skillEffectAffectedTargets.Remove(skillEffectAffectedTarget);
				}

				if(IsDeadCharacter(skillEffectAffectedTarget) == true)
				{
					skillEffectAffectedTargets.Remove(skillEffectAffectedTarget);
				}

				// 드롭아웃된 몹도 무시
				if( skillEffectAffectedTarget.DropOut )
				{
					skillEffectAffectedTargets.Remove(skillEffectAffectedTarget);
				}
			}
		}

		//BattleManager.IsDestroyForAction()은 BA Sequence에서 Destroy된 몹을 무시하기 위한 목적이다.
		for( int i = skillEffectAffectedTargets.Count - 1; i >= 0; i-- )
		{
			Character skillEffectAffectedTarget = skillEffectAffectedTargets[i];
			// Runs whatever ignoreDeadTarget is, so targets destroyed during the current action
			// sequence are always dropped.
			if( BattleManager.instance.IsDestroyForAction( skillEffectAffectedTarget ) )
				skillEffectAffectedTargets.Remove( skillEffectAffectedTarget );
		}

		// Double attack state is per target: reset at the top of each target from the caster's
		// effects, possibly raised by DoubleAttack rows of the skill, and cleared once a hit has
		// been doubled.
		bool useDoubleAttackCastPowerMultiplier = false;
		float doubleAttackValue = -1f;
		float doubleAttackValueCanBeReplacedWithNOI = -1f;
		if(attackType == SkillAttackType.Normal && castSkill.IsAwakeningSkill == false)
		{
			// The larger of the caster's DoubleAttack and DoubleAttackPassiveBuff values; for
			// other attack types and awakening skills it stays -1, so the per-target reset leaves
			// double attack off.
			doubleAttackValueCanBeReplacedWithNOI = Math.Max(caster.effects.GetMaxOfAllTakableEffectValues(SkillEffectType.DoubleAttack),
															 caster.effects.GetMaxOfAllTakableEffectValues(SkillEffectType.DoubleAttackPassiveBuff));
		}

		for(int j = 0; j < skillEffectAffectedTargets.Count; j++)
		{
			if(0.0f < doubleAttackValueCanBeReplacedWithNOI)
			{
				useDoubleAttackCastPowerMultiplier = true;
				doubleAttackValue = doubleAttackValueCanBeReplacedWithNOI;
			}
			else
			{
				useDoubleAttackCastPowerMultiplier = false;
				doubleAttackValue = -1f;
			}

			Character affectedTarget = skillEffectAffectedTargets[j];
			// Lets effects that depend on how many targets the cast hit read the count while this
			// target's rows run; it is reset to 0 once the target is done.
			affectedTarget.effects.SetConditionCount(EffectConditionType.AttackedWithCastingTargetCountIsGTE, skillEffectAffectedTargets.Count);
			CastPowerInfo currentCPInfo = new CastPowerInfo(caster, castSkill, affectedTarget, castTarget, false, attackType);

			// -1 means no sum yet; the first divide row for this target fills it and later divide
			// rows reuse it. Declared inside the target loop, so each target computes its own sum.
			float firstCalculateDamageWhenHitSum = -1f; //divide Effect에서 사용할 다단히트의 데미지합

			// -1 until the first hit roll on this target, then 1 for a miss or 0 for a hit; later
			// damage rows, a double attack replay included, reuse that outcome instead of rolling
			// again.
			int missedFromLastEpInfo = -1;

			// One chance roll for the whole skill on this target; rows with their own invocation
			// chance roll separately below.
			bool isEffectInvocationChancePassed = PassProbabilityByFSR(castSkill.effectInvocationChance(null));
			// Invocations tied to active skill casts are switched on for the caster and the target
			// here and off again after the rows, so they apply only while this target's rows are
			// computed.
			caster.effects.UpdateInvocations(UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForCaster, affectedTarget, true, castSkill);
			affectedTarget.effects.UpdateInvocations(UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForTarget, caster, true);

			// Normally 1. A doubled hit sets it to 0 so the loop revisits the same row once more
			// as a plain hit, and every pass resets it to 1 first.
			int effectDataStepSize = 1;
			for(int k = 0; k < castSkill.effectData.Length ; k += effectDataStepSize)
			{
				effectDataStepSize = 1;
				SkillEffectTable skillEffect = castSkill.effectData[k];
				if(skillEffect == null) continue;

				if(skillEffect.IsProperSkillEffectTargetType(caster, castSkill, castTarget, affectedTarget) == false) continue;

				bool isDirectDamageSkill = skillEffect.IsDirectDamageSkill(caster, affectedTarget);
				// Co-op and counter attacks carry only direct damage rows, and never the co-op and
				// counter chance buff row.
				if( (attackType == SkillAttackType.CoOperative || attackType == SkillAttackType.Counter) && (isDirectDamageSkill == false || skillEffect.IsEqual(SkillEffectType.CoopNCounterChanceRisingBuff)) )
				{
					//협공/대응에서 직접공격이 아니거나 대응율상승버프는 제외
					continue;
				}

				// Map object targets take only direct damage and utility rows, so damage over time
				// and other status rows are dropped for them.
				if(affectedTarget.characterType == CharacterType.MapObject && isDirectDamageSkill == false && skillEffect.IsUtility() == false) // 타일몹에게 걸리는 도트대미지 무시
				{
					continue;
				}

				EffectPowerInfo epInfo = new EffectPowerInfo(k);

				epInfo.Log("===== [{0}:{1}:{2}] => [{3}] =====", caster ? caster.name : "None", castSkill.data.skillName, skillEffect.effectName, affectedTarget.name);

				// A row with its own invocation chance takes an extra step of the seeded sequence;
				// other rows reuse the skill-wide roll above.
				bool passProbability_SkillPower = castSkill.HasEffectInvocationIndividualChance(skillEffect) ? PassProbabilityByFSR(castSkill.effectInvocationChance(skillEffect)) : isEffectInvocationChancePassed;
				bool isPrecondPassed = IsPreconditionPassedWhenCast(caster, castSkill, skillEffect, affectedTarget, skillEffectAffectedTargets, passProbability_SkillPower, castTarget);
				epInfo.Log("[EffectPrecondition] {0} - [{1:x}:{2}]", isPrecondPassed ? "Passed" : "Failed", skillEffect.skillEffectId, skillEffect.effectName);
				// A failed precondition drops the row: epInfo is nulled and nothing is added for
				// it.
				if(isPrecondPassed == false)
				{
					// 발동조건에 실패하면 사용안됨
					epInfo = null;
				}
				else
				{
					float finalEffectValue;
					// Counter damage rows take the caster's counter damage rate as the effect
					// value instead of the table value.
					if(attackType == SkillAttackType.Counter && skillEffect.IsDamageTypeForCADR())
					{
						finalEffectValue = caster.stats.CalculateCADR(epInfo.log);
						epInfo.Log("[FinalEffectValue] {0}(resultCADR) = {1}(finalEffectValue)", finalEffectValue, finalEffectValue);
					}
					else
					{
						// Per the logged formula, effectValue 1.2, factor 0.1 and level 5 give 1.2
						// + 4 * 0.1 = 1.6.
						finalEffectValue = skillEffect.finalEffectValue(castSkill.level);
						epInfo.Log("[FinalEffectValue] {0}(SkillEffect:effectValue) + (({1}(Skill:level) - 1) * {2}(SkillEffect:effectValueFactor)) = {3}(finalEffectValue)", skillEffect.effectValue, castSkill.level, skillEffect.effectValueFactor, finalEffectValue);
					}

					// Starts at 0, so rows that end immune, or land in branches that set no power,
					// are recorded with no effect.
					epInfo.finalPower = 0.0f;
					// Immunity and debuff resist are only checked when the chance roll passed; on
					// a failed roll the row goes on with no immunity or resist check made.
					if(passProbability_SkillPower)
					{
						if(affectedTarget.HasImmuneEffect((SkillEffectType)skillEffect.skillEffectType))
						{
							epInfo.isImmune = true;
							epInfo.Log("[Immune] Target has '{0}' immune.", skillEffect.skillEffectType);
						}
						
						// Resist is its own roll: the sum of the target's RegistDebuff values is
						// the chance, and passing it marks the row immune just as a real immunity
						// does.
						if (epInfo.isImmune == false && skillEffect.IsDebuff() == true)
						{
							//A skill can debuff a target
							float registDebuff = affectedTarget.effects.GetSumOfAllTakableEffectValues(SkillEffectType.RegistDebuff);
							// A caster debuffing itself with a skill from equipment, directly or
							// through an equipment root passive, skips the resist roll; negative
							// infinity is only the marker for that.
							if (caster == castTarget && affectedTarget == caster)
							{
								if (castSkill.skillFromType == SkillFromType.Equipment)
								{
									registDebuff = Single.NegativeInfinity;
								}
								else if(Global.IsValidValue(castSkill.rootSkillId))
								{
									Skill rootSkill = caster.skills.GetPassiveSkillWithID(castSkill.rootSkillId);
									if(rootSkill!=null&&rootSkill.skillFromType==SkillFromType.Equipment)
									{
										registDebuff = Single.NegativeInfinity;
									}
								}
							}
							// When the resist roll is skipped, no step of the seeded sequence is
							// used.
							if (float.IsNegativeInfinity(registDebuff) == false)
							{
								epInfo.isImmune = PassProbabilityByFSR(registDebuff);
								epInfo.Log("[Register] {0}(Probability:{1})", epInfo.isImmune ? "Succeed" : "Failed", registDebuff);
							}
						}
					}

					// Only rows whose power is computed at cast time (direct, over time, turn end,
					// delayed) enter here; immune or ignored rows fall to the chain below and,
					// unless a branch there handles them, are added with power 0.
					if( epInfo.isImmune == false && epInfo.isIgnored == false && IsCalculateDamageWhenCast(skillEffect) )
					{
						// Floor for the clamp at the end of this branch: 1 for a landed effect,
						// lowered to 0 for a miss or invincibility so those stay at 0.
						float minDamage = 1.0f;

						bool isMissed = (missedFromLastEpInfo == 1);
						// Only the first direct damage row on this target rolls. Self-affectable
						// rows and moribund targets take no roll of their own and follow an
						// earlier row's outcome if there is one, else hit. Awakening skills always
						// hit without using a step.
						if( Global.IsInvalidValue(missedFromLastEpInfo) && isDirectDamageSkill && !skillEffect.IsSelfAffectable(caster) && !affectedTarget.states.HasState<MoribundState>())
						{
							if(castSkill.IsAwakeningSkill)
							{
								isMissed = false;
							}
							else
							{
								// CalculateHitRate returns the target's miss chance, so passing
								// this roll means the target dodged.
								float hitRate = CalculateHitRate(epInfo, caster, castSkill, skillEffect, affectedTarget, currentCPInfo);
								isMissed = PassProbabilityByFSR(hitRate, epInfo);
							}
							epInfo.Log("[Hits] {0}", isMissed == false ? "Succeed" : "Missed(Target has Dodged)");
							missedFromLastEpInfo = isMissed ? 1 : 0;
						}

						if(isMissed == true)
						{
							epInfo.finalPower = minDamage = 0.0f;
							epInfo.isDodged = true;
							epInfo.Log("[FinalCastDamage] 0(Hit:Missed) = 0(finalCastDamage)");
						}
						else if(isDirectDamageSkill == true && affectedTarget.effects.HasTakableEffect(SkillEffectType.Invincibility)) // 일격스킬의 무적효과면 대미지 구하지 않는다.
						{
							// Invincibility zeroes only direct damage rows; over time rows still
							// go through the calculation below.
							epInfo.finalPower = minDamage = 0.0f;
							epInfo.Log("[FinalCastDamage] 0(SkillEffect:Invincible) = 0(finalCastDamage)");
						}
						else
						{
							// 타겟의 max hp에 비례하는 대미지를 넣을수 있도록
							if(skillEffect.IsEqual(SkillEffectType.DamageDependsOnTargetMaxHp))
							{
								// The fixed kinds (max hp, current hp, fixed, per member and per
								// stigma) skip attack power, critical and damage rate and go
								// straight to the protection split; 8000 max hp and 0.05 give 400.
								epInfo.finalPower = affectedTarget.stats.maxHp * finalEffectValue;
								epInfo.Log("[FinalCastDamage] {0}(SkillEffect:DamageDependsOnMaxHp) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.maxHp, finalEffectValue, epInfo.finalPower);

								CheckProtection(caster, casterTile, castSkill, skillEffect, skillEffectAffectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnValue);
							}
							// 타겟의 cur hp에 비례하는 대미지를 넣을수 있도록
							else if(skillEffect.IsEqual(SkillEffectType.DamageDependsOnCurrentHpOfTarget))
							{
								epInfo.finalPower = affectedTarget.stats.hp * finalEffectValue;
								epInfo.Log("[FinalCastDamage] {0}(SkillEffect:DamageDependsOnCurHp) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.hp, finalEffectValue, epInfo.finalPower);

								CheckProtection(caster, casterTile, castSkill, skillEffect, skillEffectAffectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnValue);
							}
							// 고정대미지
							else if(skillEffect.IsEqual(SkillEffectType.FixedDamage))
							{
								epInfo.finalPower = finalEffectValue;
								epInfo.Log("[FinalCastDamage] {0}(SkillEffect:FixedDamage) = {1}(finalCastDamage)", finalEffectValue, epInfo.finalPower);

								CheckProtection(caster, casterTile, castSkill, skillEffect, skillEffectAffectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnValue);
							}
							// TrueDamagePerRatio
							else if(skillEffect.IsEqual(SkillEffectType.TrueDamagePerRatio))
							{
								// Scales by StartMemberCount, logged as initMemberCount: 50 with 5
								// members gives 250.
								epInfo.finalPower = finalEffectValue * caster.camp.StartMemberCount;
								epInfo.Log("[FinalCastDamage] {0}(SkillEffect:TrueDamagePerRatio) * {1}(initMemberCount) = {2}(finalCastDamage)", finalEffectValue, caster.camp.StartMemberCount, epInfo.finalPower);

								CheckProtection(caster, casterTile, castSkill, skillEffect, skillEffectAffectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnValue);
							}
							// 더미 fx 이펙트 개수에 따라 달라지는 대미지
							else if(skillEffect.IsEqual(SkillEffectType.FixedDamagePerDummyFX))
							{
								// Counts the caster's DummyFx buffs whose skill effect id is
								// preconValue2; three of them with a value of 100 make 300.
								int effectCount = caster.effects.GetTakableEffectCountWithSkillEffectId(SkillEffectType.DummyFx, skillEffect.preconValue2, StatusEffectContainerType.Buff);
								epInfo.finalPower = finalEffectValue * effectCount;
								epInfo.Log("[FinalCastDamage] {0}(SkillEffect:FixedDamagePerDummyFX) * {1}(effectCount) = {2}(finalCastDamage)", finalEffectValue, effectCount, epInfo.finalPower);

								CheckProtection(caster, casterTile, castSkill, skillEffect, skillEffectAffectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnValue);
							}
							// 맵에 나타난 더미 fx 이펙트 개수에 따라 달라지는 대미지
							else if(skillEffect.IsEqual(SkillEffectType.FixedDamagePerDummyFXMap))
							{
								// Counts matching stigma on the map instead of on the caster,
								// again keyed by preconValue2.
								int effectCount = GameStage.instance.GetCountOfStigma(caster, skillEffect.preconValue2);
								epInfo.finalPower = finalEffectValue * effectCount;
								epInfo.Log("[FinalCastDamage] {0}(SkillEffect:FixedDamagePerDummyFXMap) * {1}(effectCount) = {2}(finalCastDamage)", finalEffectValue, effectCount, epInfo.finalPower);

								CheckProtection(caster, casterTile, castSkill, skillEffect, skillEffectAffectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnValue);
							}
							// 타겟의 max hp에 비례하는 치료
							else if(skillEffect.IsEqual(SkillEffectType.HealDependsOnTargetMaxHp))
							{
								// Heals and regen use the target's max hp and skip
								// CheckProtection, so a protector never shares them.
								epInfo.finalPower = affectedTarget.stats.maxHp * finalEffectValue;
								epInfo.Log("[FinalCastDamage] {0}(SkillEffect:HealDependsOnMaxHp) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.maxHp, finalEffectValue, epInfo.finalPower);
							}
							// HP 재생효과
							else if(skillEffect.IsEqual(SkillEffectType.HPRegen))
							{
								epInfo.finalPower = affectedTarget.stats.maxHp * finalEffectValue;
								epInfo.Log("[FinalCastDamage] {0}(SkillEffect:HPRegen) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.maxHp, finalEffectValue, epInfo.finalPower);
							}
							// 마나회복, 왝션 회복, 버닝효과
							else if(skillEffect.IsEqual(SkillEffectType.RecoverMana) || 
								skillEffect.IsEqual(SkillEffectType.MotRecover) ||
								skillEffect.IsEqual(SkillEffectType.BurnMana))
							{
								// Mana and gauge values are taken as they are; only RecoverMana
								// from a crystal-tagged caster in a world boss stage adds the ship
								// part's bonus constant.
								epInfo.finalPower = finalEffectValue;
								float raidShipCrystalBonusMP = 0f;
								epInfo.Log("[FinalCastDamage] {0}(finalEffectValue<EffectType:RecoverMana|MotRecover|BurnMana>) = {1}(finalCastDamage)", finalEffectValue, epInfo.finalPower);

								if (skillEffect.IsEqual(SkillEffectType.RecoverMana) == true && GameStage.instance.stageType == GameStageType.WorldBoss &&
									caster.gametag.IsEqualTagName("crystal") == true)
								{
									raidShipCrystalBonusMP = WorldBossRaidManager.instance.worldBossShipInfo.partsMasteryPower.crystalRecoverMpUpConst;

									if (raidShipCrystalBonusMP != 0)
									{
										epInfo.finalPower = raidShipCrystalBonusMP + epInfo.finalPower;
										epInfo.Log("[FinalCastDamage] {0}(Ship Part:crystalRecoverMpUpConst) + (finalCastDamage) = {1}(finalCastDamage)", raidShipCrystalBonusMP, epInfo.finalPower);
									}
								}
							}
							// 타겟의 max mp에 비례하는 마나 회복, 왝션회복
							else if(skillEffect.IsEqual(SkillEffectType.RecoverManaByRate) || skillEffect.IsEqual(SkillEffectType.MotRecoverByRate))
							{
								// Rate versions scale the target's max mp: 200 max mp and 0.25
								// give 50.
								epInfo.finalPower = affectedTarget.stats.maxMp * finalEffectValue;
								epInfo.Log("[FinalCastDamage] {0}(SkillEffect:RecoverManaByRate|MotRecoverByRate) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.maxMp, finalEffectValue, epInfo.finalPower);
							}
							else
							{
								// Everything else is an attack power hit: sudden death chance,
								// base power, critical, damage rate, mastery spread, final buffs,
								// double attack, protection split and co-op share, in that order.
								float suddenDeathChance = 0.0f;

								// Only normal attacks can kill outright; other attack types leave
								// the chance at 0 and take no roll.
								if(attackType == SkillAttackType.Normal)
								{
									if(affectedTarget.HasImmuneEffect(SkillEffectType.SuddenDeathBuff) == false)
									{
										// [버프]기대치 즉사 대미지
										suddenDeathChance += caster ? caster.effects.GetSumOfAllTakableEffectValues(SkillEffectType.SuddenDeathBuff) : 0.0f;
										// [*타겟] 즉사저항력
										float finalSuddenDeathChance = 1.0f - Mathf.Clamp(affectedTarget.effects.GetSumOfAllTakableEffectValues(SkillEffectType.Instant_Resist), 0.0f, 1.0f);
										// Example: a buff of 0.3 and resist of 0.5 give 0.15 here;
										// a skill SuddenDeath value of 0.2 then makes 0.35, scaled
										// again by 0.5 to 0.175, so the resist applies to the buff
										// part twice.
										suddenDeathChance = Mathf.Clamp(suddenDeathChance, 0.0f, 1.0f) * finalSuddenDeathChance;
									}

									// 스킬 즉사 대미지
									if(affectedTarget.HasImmuneEffect(SkillEffectType.SuddenDeath) == false)
									{
										suddenDeathChance += castSkill.finalEffectValue(SkillEffectType.SuddenDeath);
										// [*타겟] 즉사저항력
										float finalSuddenDeathChance = 1.0f - Mathf.Clamp(affectedTarget.effects.GetSumOfAllTakableEffectValues(SkillEffectType.Instant_Resist), 0.0f, 1.0f);
										suddenDeathChance = Mathf.Clamp(suddenDeathChance, 0.0f, 1.0f) * finalSuddenDeathChance;
									}
								}


								// A zero chance takes no roll; any other chance takes one step
								// whether or not it kills.
								if(suddenDeathChance != 0.0f)
								{
									if(PassProbabilityByFSR(suddenDeathChance))
									{
										// 즉사스킬 이펙트는 대미지 무한대로 계산해서 무조건 죽게 된다.
										epInfo.finalPower = Single.PositiveInfinity;
										epInfo.Log("[FinalCastDamage] {0}(SkillEffect:SuddenDeath) = {1}(finalCastDamage)", Single.PositiveInfinity, epInfo.finalPower);

										// 즉사 액션의 경우 이펙트는 표시하고 데미지만 출력 안함, snapshot이나 FX 출력을 위해서 처리
										SkillEffectTable suddenDeathSkillEffect = castSkill.GetEffect(SkillEffectType.SuddenDeath);
										// The skill's own SuddenDeath row supplies the shown
										// effect and text. When the chance came only from the
										// caster's buff, the buff's row is used, and with neither
										// the entry keeps this row's visuals.
										if(suddenDeathSkillEffect == null)
										{
											StatusEffect suddenDeathBuffEffect = caster.effects.GetEffect(SkillEffectType.SuddenDeathBuff);

											if(suddenDeathBuffEffect != null)
												suddenDeathSkillEffect = suddenDeathBuffEffect.statusEffectData;
										}

										if(suddenDeathSkillEffect != null)
										{
											epInfo.vfxName = suddenDeathSkillEffect.effectFxPrefab;
											epInfo.hudText = suddenDeathSkillEffect.effectString;
											epInfo.panelType = suddenDeathSkillEffect.panelType;
											epInfo.skillEffectId = suddenDeathSkillEffect.skillEffectId;
										}

										currentCPInfo.Add(epInfo);

										// The entry was added just above because this continue
										// skips the floor clamp, additional damage, protection and
										// blood curse, so the infinite power is never clamped or
										// shared.
										continue; // 일반 공격 미진행 반복문 이탈
									}
									else
									{
										// A failed kill roll falls back to the plain attack power
										// calculation.
										epInfo = CalculateFinalAP(epInfo, caster, castSkill, skillEffect, finalEffectValue, attackType, currentCPInfo);
										epInfo.Log("[FinalCastDamage] Failed. Calculate Damage as the Normal Attack.");
									}
								}
								else if(skillEffect.IsEqual(SkillEffectType.DivideDamageDependsOnDamageUpBuffLevel) ||
										skillEffect.IsEqual(SkillEffectType.DivideFixedDamage))
								{
									// Divide rows share one base: the first such row computes
									// attack power times its value, and the sum is split evenly by
									// target count. AP 1000, value 1.5 and three targets give each
									// target 500 before critical and damage rate.
									if(Global.IsInvalidValue(firstCalculateDamageWhenHitSum))
									{
										epInfo = CalculateFinalAP(epInfo, caster, castSkill, skillEffect, finalEffectValue, attackType, currentCPInfo);
										firstCalculateDamageWhenHitSum = epInfo.finalPower;
									}

									epInfo = CalculateDamageDividing(epInfo, caster, castSkill, skillEffect, affectedTarget, j, skillEffectAffectedTargets.Count, firstCalculateDamageWhenHitSum);
								}
								else
								{
									epInfo = CalculateFinalAP(epInfo, caster, castSkill, skillEffect, finalEffectValue, attackType, currentCPInfo);
								}
								

								#region Calculate CriticalRate
								epInfo.Log("CalculateCriticalRate!");
								// Critical scales a copy; epInfo.finalPower keeps the non-critical
								// value until the final damage is written below.
								float finalCriticalAP = epInfo.finalPower;
								// One critical roll per row that reaches here, so a double attack
								// replay rolls its own critical.
								CalculateCriticalRate(epInfo, caster, castSkill, skillEffect, currentCPInfo);

								if(epInfo.isCritical)
								{
									float criticalDamageRate = CalculateCriticalDamageRate(epInfo, caster, castSkill, currentCPInfo);

									finalCriticalAP = epInfo.finalPower * criticalDamageRate;
									epInfo.Log("[FinalAP] {0}(finalAP) * {1}(criticalDamageRate) = {2}(finalAP)", epInfo.finalPower, criticalDamageRate, finalCriticalAP);
								}
								#endregion

								#region CalculateDamageRate

								// Job and direction compare the caster with castTarget, not
								// affectedTarget, so every target of an area skill gets the cast
								// target's matchup factors.
								float epInfoDMR = CalculateDamageRate(epInfo, caster, castSkill, skillEffect, castTarget, skillEffectAffectedTargets.Count, epInfo.log);
								#endregion
								float epInfoMastery = CalculateMastery(epInfo, caster);
								// Worked example: AP 1000 with a critical rate of 1.5 gives 1500;
								// a DMR of 1.3 makes the max 1950; mastery 0.8 makes the min 1560;
								// a draw of 0.5 gives 1755; no constant and a rate of 1.1 end at
								// 1930.5.
								float maxCastDamage = finalCriticalAP * epInfoDMR;
								float minCastDamage = maxCastDamage * epInfoMastery;
								// Mastery 1 makes min equal max, so the roll still takes a step
								// but adds no spread.
								float randomCastDamage = RandomRangeByFSR(minCastDamage, maxCastDamage);
								// The constant and rate bonuses each combine the skill's own rows
								// with the caster's current buffs.
								float castDamageByBuffConst = GetFinalEffectValue(epInfo, castSkill, SkillEffectType.FinalDamageUpByConstBuff, currentCPInfo) + caster.effects.GetSumOfAllTakableEffectValues(SkillEffectType.FinalDamageUpBuff);
								float castDamageByBuffRate = 1f + GetFinalEffectValue(epInfo, castSkill, SkillEffectType.FinalDamageUpByRateBuff, currentCPInfo) + caster.effects.GetSumOfAllTakableEffectValues(SkillEffectType.FinalDamageUpByRateBuff);

								epInfo.finalPower = (randomCastDamage + castDamageByBuffConst) * castDamageByBuffRate;
								epInfo.Log(string.Format("[MinCastDamage] {0}(finalAP) * {1}(epInfoDMR) * {2}(epInfoMastery) = {3}(minCastDamage)", finalCriticalAP, epInfoDMR, epInfoMastery, minCastDamage));
								epInfo.Log(string.Format("[MaxCastDamage] {0}(finalAP) * {1}(epInfoDMR) = {2}(maxCastDamage)", finalCriticalAP, epInfoDMR, maxCastDamage));
								epInfo.Log(string.Format("[RandomCastDamage] Random({0}(minCastDamage), {1}(maxCastDamage)) = {2}(randomCastDamage)", minCastDamage, maxCastDamage, randomCastDamage));
								epInfo.Log(string.Format("[FinalCastDamage] ({0}(randomCastDamage) + {1}(CDBC)) * {2}(CDBR) = {3}(finalCastDamage)", randomCastDamage, castDamageByBuffConst, castDamageByBuffRate, epInfo.finalPower));

								// Doubles the first direct damage row that reaches here while a
								// double attack value is set. This pass is scaled and flagged,
								// then the step of 0 replays the row once at normal power. The hit
								// outcome is reused, but preconditions and every other roll are
								// taken again.
								if(useDoubleAttackCastPowerMultiplier == true && Global.IsValidValue(doubleAttackValue) && isDirectDamageSkill == true)
								{
									// epInfo 재활용하는 상황에서 더블어텍이 적용됬음을 표시해서 뷰어에서 체크되도록 함
									effectDataStepSize = 0; // 같은 이펙트를 다음 반복에서 한번 더 처리
									
									float lastFinalPower = epInfo.finalPower;
									
									epInfo.finalPower = epInfo.finalPower * doubleAttackValue;
									epInfo.Log("=================================================================================================");
									epInfo.Log("This attack is Double Attack");
									epInfo.Log("[FinalAP] {0}(lastFinalPower) * {1}(doubleAttackValue) = {2}(finalAP)", lastFinalPower, doubleAttackValue, epInfo.finalPower);
									epInfo.Log("=================================================================================================");
									
									epInfo.isDoubleAttack = true;

									useDoubleAttackCastPowerMultiplier = false; // 혹시 해당 스킬 내에 이펙트 반복문 중 중복 배율을 방지함
								}

								// The protector's share is taken before co-op scaling and
								// additional damage, so both of those change only the target's
								// part.
								CheckProtection(caster, casterTile, castSkill, skillEffect, skillEffectAffectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnValue);
								epInfo = CalculateCastPowerForOne(epInfo, caster, casterTile, castSkill, skillEffect, affectedTarget, skillEffectAffectedTargets.Count, attackType, isIntimacyCoop, currentCPInfo);
							}

							// Runs after every hit branch above, fixed damage and heals included,
							// and after any protection split.
							AddAdditionalDamage(currentCPInfo, caster, epInfo, castSkill, attackType, affectedTarget, skillEffect);

							// Blood curse reacts only to direct hits from attacks other than
							// co-op.
							if( isDirectDamageSkill && !skillEffect.IsEqual(SkillEffectType.CoopNCounterChanceRisingBuff) && attackType != SkillAttackType.CoOperative )
							{
								CheckBloodCurse( castSkill, skillEffect, returnValue, affectedTarget, currentCPInfo, epInfo);
							}
						}

						//마지막에 강제로 1대미지 이상이 들어가도록 한다.
						epInfo.finalPower = UtilFunc.MinMax<float>( minDamage, epInfo.finalPower, float.MaxValue );
						currentCPInfo.Add(epInfo);
					}
					else if(skillEffect.IsEqual(SkillEffectType.SuddenDeath))
					{
						// A sudden death row is only recorded when the target was immune, so the
						// immunity can be shown; its kill chance is read by the hit branch of
						// another row instead.
						if( epInfo.isImmune == true )
							currentCPInfo.Add( epInfo );
					}
					else if(skillEffect.IsEqual(SkillEffectType.CopyBuff))
					{
						// Copying happens only when the chance roll passed, and acts on the
						// targets at once rather than through the result; no entry is added for
						// this row.
						if(passProbability_SkillPower == true)
							CopyBuff(caster, castSkill, skillEffect, affectedTarget, skillEffectAffectedTargets);	
					}
					else if(skillEffect.IsEqual(SkillEffectType.DoubleAttack) &&
							castSkill.IsAwakeningSkill == false)
					{
						// A DoubleAttack row arms doubling only for rows after it in effectData,
						// keeping the larger of this value and any caster value.
						useDoubleAttackCastPowerMultiplier = true;
						float currentDoubleAttackValue = skillEffect.finalEffectValue(castSkill.level);
						if(doubleAttackValue < currentDoubleAttackValue)
						{
							doubleAttackValue = currentDoubleAttackValue;
						}
					}
					else
					{
						if(skillEffect.IsEqual(SkillEffectType.MonsterKillBonusDamageIf))
						{
							// Sums, over every damage over time effect on the target, its power
							// times turnEnd - turnNo capped at preconValue: power 40 with 5 left
							// and a cap of 3 adds 120.
							List<StatusEffect> dotEffects = affectedTarget.effects.GetAllDotEffect(StatusEffectContainerType.All);
							
							epInfo.finalPower = 0;
							foreach(StatusEffect dotEffect in dotEffects)
							{
								epInfo.finalPower += dotEffect.statusEffectPower * Math.Min(dotEffect.turnEnd - dotEffect.turnNo , (int)skillEffect.preconValue);
							}
							epInfo.Log("[FinalCastDamage] {0}(SkillEffect:FixedDamage) = {1}(finalCastDamage)", finalEffectValue, epInfo.finalPower);

							CheckProtection(caster, casterTile, castSkill, skillEffect, skillEffectAffectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnValue);
						}
						else if(skillEffect.IsEqual(SkillEffectType.OverLoad))
						{
							epInfo.finalPower = finalEffectValue;
							epInfo.Log("[FinalCastDamage] {0}(SkillEffect:OverLoad) = {1}(finalCastDamage)", finalEffectValue, epInfo.finalPower);

							CheckProtection(caster, casterTile, castSkill, skillEffect, skillEffectAffectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnValue);
						}
						else if(skillEffect.IsEqual(SkillEffectType.ChargeLordGaugeWithSkillLevelUtility))
						{
							epInfo.finalPower = finalEffectValue;
							epInfo.Log("[FinalCastDamage] {0}(finalEffectValue<EffectType:ChargeLordGaugeWithSkillLevelUtility>) = {1}(finalCastDamage)", finalEffectValue, epInfo.finalPower);
						}

						// Other utility rows are recorded with the power their branch set, or 0.
						currentCPInfo.Add(epInfo);
					}
				}
			}

			// Closes the invocation window opened before the rows.
			caster.effects.UpdateInvocations(UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForCaster, affectedTarget, false);
			affectedTarget.effects.UpdateInvocations(UpdatingInvocationTiming.InovateWhileActiveSkillCastOnlyForTarget, caster, false);
			// Added after any protector and blood curse entries produced by this target's rows, so
			// those precede it in the list.
			returnValue.Add(currentCPInfo);
			affectedTarget.effects.SetConditionCount(EffectConditionType.AttackedWithCastingTargetCountIsGTE,0);
		}

		return returnValue;
	}

	/// <summary>
	/// When a directly hit target carries BloodCurseBuff effects, every live, present member of its
	/// opposing camp is checked for a matching debuff, and each match adds a separate hit to
	/// result.
	/// </summary>
	private static void CheckBloodCurse(Skill castSkill, SkillEffectTable castSkillEffect, List<CastPowerInfo> result, Character affectedTarget, CastPowerInfo cpinfo, EffectPowerInfo epInfo)
	{
		List<StatusEffect> bloodCurseBuffEffects = affectedTarget.effects.GetAllTakableEffects(SkillEffectType.BloodCurseBuff, StatusEffectContainerType.All);
		if(bloodCurseBuffEffects.Count == 0)
			return;

		Camp enemyCamp = GetEnemyCamp(affectedTarget);
		if(enemyCamp == null)
			return;

		for(int i = 0; i < enemyCamp.Count; i++)
		{
			Character targetTemp = enemyCamp[i];
			if(targetTemp == null || targetTemp.Destroyed)
				continue;

			if(targetTemp.DropOut)
				continue;

			CheckBloodCurseDebuff(castSkill, result, cpinfo, epInfo, bloodCurseBuffEffects, targetTemp);
		}
	}

	/// <summary>
	/// Pairs each BloodCurseDebuff on the member with each buff on the hit target cast by the same
	/// character; every pair adds one hit, so two matching pairs add two.
	/// </summary>
	private static void CheckBloodCurseDebuff(Skill castSkill, List<CastPowerInfo> result, CastPowerInfo cpinfo, EffectPowerInfo epInfo, List<StatusEffect> bloodCurseBuffeffects, Character targetTemp)
	{
		List<StatusEffect> bloodCurseDebuffEffects = targetTemp.effects.GetAllTakableEffects(SkillEffectType.BloodCurseDebuff, StatusEffectContainerType.All);
		if(bloodCurseDebuffEffects.Count == 0)
			return;

		for(int i = 0; i < bloodCurseDebuffEffects.Count; i++)
		{
			StatusEffect bloodCurseDebuff = bloodCurseDebuffEffects[i];
			for(int k = 0; k < bloodCurseBuffeffects.Count; k++)
			{
				StatusEffect bloodCurseBuff = bloodCurseBuffeffects[k];
				if(bloodCurseDebuff.caster != bloodCurseBuff.caster)
					continue;

				AddDirectAttackByBloodCurse(castSkill, result, cpinfo, epInfo, bloodCurseDebuff.owner, bloodCurseBuff);
			}
		}
	}

	/// <summary>
	/// The extra entry names the debuff owner as both caster and target with no cast target, and
	/// copies the triggering row's entry with a fresh log and the blood curse flag set.
	/// </summary>
	private static void AddDirectAttackByBloodCurse(Skill castSkill, List<CastPowerInfo> result, CastPowerInfo cpinfo, EffectPowerInfo epInfo, Character debuffTarget, StatusEffect bloodCurseBuffTemp)
	{
		Character bloodCurseCaster = bloodCurseBuffTemp.caster;
		CastPowerInfo bloodCurseCPInfo = new CastPowerInfo(debuffTarget, castSkill, debuffTarget, null, false, cpinfo.attackType);
		EffectPowerInfo bloodCurseEPInfo = new EffectPowerInfo(epInfo);
		bloodCurseEPInfo.isBloodCurseAttack = true;
		bloodCurseEPInfo.log.Reset();
		// Added before its power is set; the list holds the same object, so the assignment below
		// still shows in it.
		bloodCurseCPInfo.Add(bloodCurseEPInfo);

		int minDamage = 1;
		// The buff's value times the buff caster's attack power, at least 1: 0.2 and 1500 AP give
		// 300. Critical, damage rate and protection are not applied.
		float bloodCursePower = UtilFunc.MinMax<float>(minDamage, bloodCurseBuffTemp.finalStatusEffectValue() * bloodCurseCaster.stats.CalculateAP(0f, 0f, null), float.MaxValue);
		bloodCurseEPInfo.finalPower = bloodCursePower;
		bloodCurseEPInfo.Log("===== [{0}:{1}:{2}] => [{3}] =====", debuffTarget.name, castSkill.data.skillName, "BloodCurse Damage", debuffTarget.name);
		bloodCurseEPInfo.Log("=================================================================================================");
		bloodCurseEPInfo.Log("BloodCurseDebuff added bloodCurseCaster : {0} targetTemp.name : {1} boolCursePower : {2}", bloodCurseCaster.name, debuffTarget.name, bloodCursePower);
		bloodCurseEPInfo.Log("=================================================================================================");
		result.Add(bloodCurseCPInfo);
	}

	/// <summary>
	/// Only Player0 and Opponent0 have an opposing camp here; for any other camp type the result is
	/// null and blood curse does nothing.
	/// </summary>
	private static Camp GetEnemyCamp(Character affectedTarget)
	{
		Camp enemyCamp = null;
		if(affectedTarget.camp.campType == GameCampType.Player0)
		{
			enemyCamp = GameStage.instance.opponentCamp;
		}
		else if(affectedTarget.camp.campType == GameCampType.Opponent0)
		{
			enemyCamp = GameStage.instance.playerCamp;
		}
		return enemyCamp;
	}

	/// <summary>
	/// Rows whose power is computed at cast time; all other rows are recorded or acted on by the
	/// later branches of CalculateCastPower.
	/// </summary>
	private static bool IsCalculateDamageWhenCast(SkillEffectTable castSkillEffect)
	{
		return castSkillEffect.IsDirectSkill() || castSkillEffect.IsDot() || castSkillEffect.IsHot() || castSkillEffect.IsMot() || castSkillEffect.IsTurnEndDamage() || castSkillEffect.IsEqual(SkillEffectType.DelayedDamage);
	}

	/// <summary>
	/// Adds bonus damage on top of a row's power: utility bonuses from the skill for normal and
	/// passive attacks, then caster passives for rows whose skillAffectedType is 0, then the
	/// target's damage taken rate applied to the whole sum.
	/// </summary>
	private static void AddAdditionalDamage(CastPowerInfo cpinfo, Character caster, EffectPowerInfo epInfo, Skill castSkill, SkillAttackType attackType, Character affectedTarget, SkillEffectTable castSkillEffect)
	{
		float effectValue;
		// Each utility bonus is checked for immunity on its own, so a target can block one and
		// still take the others.
		if(attackType == SkillAttackType.Normal || attackType == SkillAttackType.Passive || attackType == SkillAttackType.PassiveNotAttack)
		{
			// 타겟의 max hp에 비례하는 추가 대미지
			if(affectedTarget.HasImmuneEffect(SkillEffectType.DamageDependsOnMaxHpUtility) == false)
			{
				effectValue = GetFinalEffectValue(epInfo, castSkill, SkillEffectType.DamageDependsOnMaxHpUtility, cpinfo);
				if(effectValue != 0.0f)
				{
					float additionalDamage = affectedTarget.stats.maxHp * effectValue;
					// Example: 8000 max hp and 0.05 give 400, cut to maxParameterValue when the
					// row sets one.
					if(Global.IsValidValue(castSkillEffect.maxParameterValue))
						additionalDamage = Mathf.Min(additionalDamage, castSkillEffect.maxParameterValue);

					epInfo.finalPower = epInfo.finalPower + additionalDamage;
					epInfo.Log(string.Format("[FinalCastDamage] {0}(finalCastDamage) + ({1}(targetMaxHP) * {2}(SkillEffect:DamageDependsOnMaxHpUtility)) = {3}(finalCastDamage)", epInfo.prevPower, affectedTarget.stats.maxHp, effectValue, epInfo.finalPower));
				}
			}

			// 타겟의 cur hp에 비례하는 추가 대미지
			if(affectedTarget.HasImmuneEffect(SkillEffectType.DamageDependsOnCurHpUtility) == false)
			{
				effectValue = GetFinalEffectValue(epInfo, castSkill, SkillEffectType.DamageDependsOnCurHpUtility, cpinfo);
				if(effectValue != 0.0f)
				{
					epInfo.finalPower = epInfo.finalPower + affectedTarget.stats.hp * effectValue;
					epInfo.Log(string.Format("[FinalCastDamage] {0}(finalCastDamage) + ({1}(targetCurHP) * {2}(SkillEffect:DamageDependsOnCurHpUtility)) = {3}(finalCastDamage)", epInfo.prevPower, affectedTarget.stats.hp, effectValue, epInfo.finalPower));
				}
			}

			// 시전자의 잃은 hp에 비례하는 추가 대미지
			if(affectedTarget.HasImmuneEffect(SkillEffectType.DamageHPLoss) == false)
			{
				effectValue = GetFinalEffectValue(epInfo, castSkill, SkillEffectType.DamageHPLoss, cpinfo);
				if(effectValue != 0.0f)
				{
					// The caster's missing hp, not the target's: 5000 max with 3200 left gives
					// 1800.
					int lossHp = caster.stats.maxHp - caster.stats.hp;
					epInfo.finalPower = epInfo.finalPower + lossHp * effectValue;
					epInfo.Log(string.Format("[FinalCastDamage] {0}(finalCastDamage) + ({1}(lossHp) * {2}(SkillEffect:DamageHPLoss)) = {3}(finalCastDamage)", epInfo.prevPower, lossHp, effectValue, epInfo.finalPower));
				}
			}
		}

		if(castSkillEffect.skillAffectedType == 0)
		{
			float passiveValue;
			List<StatusEffect> passiveEffects = caster.effects.GetAllTakableEffects(SkillEffectType.DamageDependsOnMaxHpPassive, StatusEffectContainerType.All);
			foreach(StatusEffect passiveEffect in passiveEffects)
			{
				passiveValue = passiveEffect.finalEffectValue(SkillEffectType.DamageDependsOnMaxHpPassive);
				if(passiveValue != 0.0f)
				{
					float additionalDamage = affectedTarget.stats.maxHp * passiveValue;
					// Each passive caps its own addition through LimitFinalEffectValue, so several
					// passives each stay within their own cap.
					additionalDamage = passiveEffect.LimitFinalEffectValue(additionalDamage);
					epInfo.finalPower = epInfo.finalPower + additionalDamage;
					epInfo.Log(string.Format("[FinalCastDamage] {0}(finalCastDamage) + ({1}(targetMaxHP) * {2}(SkillEffect:DamageDependsOnMaxHpPassive)) = {3}(finalCastDamage)", epInfo.prevPower, affectedTarget.stats.maxHp, passiveValue, epInfo.finalPower));
				}
			}

			passiveEffects = caster.effects.GetAllTakableEffects(SkillEffectType.DamageDependsOnCurrentHpPassive, StatusEffectContainerType.All);
			foreach(StatusEffect passiveEffect in passiveEffects)
			{
				passiveValue = passiveEffect.finalEffectValue(SkillEffectType.DamageDependsOnCurrentHpPassive);
				if(passiveValue != 0.0f)
				{
					float additionalDamage = affectedTarget.stats.hp * passiveValue;
					additionalDamage = passiveEffect.LimitFinalEffectValue(additionalDamage);
					epInfo.finalPower = epInfo.finalPower + additionalDamage;
					epInfo.Log(string.Format("[FinalCastDamage] {0}(finalCastDamage) + ({1}(targetHP) * {2}(SkillEffect:DamageDependsOnCurrentHpPassive)) = {3}(finalCastDamage)", epInfo.prevPower, affectedTarget.stats.hp, passiveValue, epInfo.finalPower));
				}
			}
		}

		// Applied last, to the base plus every bonus above: 1000 with a rate of 0.2 becomes 1200,
		// and a negative rate reduces it.
		effectValue = CalculateDamageTakenBonusRate(caster, castSkill, castSkillEffect, affectedTarget, epInfo.isCritical, epInfo.log);
		if(effectValue != 0.0f)
		{
			epInfo.finalPower = epInfo.finalPower + epInfo.finalPower * effectValue;
			epInfo.Log(string.Format("[FinalCastDamage] {0}(finalCastDamage) + ({1}(finalCastDamage) * {2}(SkillEffect:DamageTakenBonusRate)) = {3}(finalCastDamage)", epInfo.prevPower, epInfo.prevPower, effectValue, epInfo.finalPower));
		}
	}

	/// <summary>
	/// Copies buffs from the other targets of the same cast onto affectedTarget. It gathers the
	/// copyable effects of every other live, present target not immune to copying, and keeps one
	/// per statusEffectId. It then shuffles them on the seeded sequence and pushes up to the row's
	/// value of them.
	/// </summary>
	private static void CopyBuff(Character buffCopySkillCaster, Skill buffCopySkill, SkillEffectTable buffCopySkillEffect, Character affectedTarget, List<Character> effectAffectedTargetList)
	{
		List<StatusEffect> copyableEffects = new List<StatusEffect>();
		for(int i = 0; i < effectAffectedTargetList.Count; i++)
		{
			Character target = effectAffectedTargetList[i];
			if(target == null || target.Destroyed)
				continue;

			if(target.DropOut)
				continue;

			if(target == affectedTarget)
				continue;

			// The immunity is checked on the source target, so an immune target's buffs are not
			// taken.
			if(target.HasImmuneEffect(SkillEffectType.CopyBuff))
				continue;

			List<StatusEffect> statusEffects = target.effects.GetStatusEffectListCanCopy();
			for(int k = 0; k < statusEffects.Count; k++)
			{
				StatusEffect statusEffect = statusEffects[k];
				bool isOverlapped = CheckCopyBuffOverlap(copyableEffects, statusEffect);
				if(isOverlapped == false)
					copyableEffects.Add(statusEffect);
			}
		}

		// 복사할 버프 순서를 섞는다.
		for(int i = copyableEffects.Count - 1; i > 0; i--)
		{
			// Fisher-Yates shuffle: each i swaps with a random index in 0..i, one step per element
			// after the first; an empty or one-item list takes no steps.
			int swapIndex = RandomRangeByFSR(0, i + 1);
			StatusEffect temp = copyableEffects[i];
			copyableEffects[i] = copyableEffects[swapIndex];
			copyableEffects[swapIndex] = temp;
		}

		// The value is truncated, so 2.7 copies 2; with five gathered and a maxParameterValue of
		// 1, only one is copied.
		int copyCount = (int)buffCopySkillEffect.finalEffectValue(buffCopySkill.level);
		if(Global.IsValidValue(buffCopySkillEffect.maxParameterValue))
			copyCount = Mathf.Min(copyCount, (int)buffCopySkillEffect.maxParameterValue);

		for(int i = 0; i < copyableEffects.Count; i++)
		{
			if(i >= copyCount)
				break;

			StatusEffectCopied copiedEffect = new StatusEffectCopied(affectedTarget, buffCopySkill, copyableEffects[i]);
			affectedTarget.effects.PushEffect(buffCopySkillEffect, copiedEffect);
		}

		// Visuals are refreshed once after all pushes, even when nothing was copied.
		affectedTarget.assets.UpdateAllVFXs();
	}

	/// <summary>
	/// Whether the buffs gathered for copying already hold this status effect (the same skill
	/// effect, taken from another target).
	/// </summary>
	private static bool CheckCopyBuffOverlap(List<StatusEffect> copyableEffects, StatusEffect statusEffect)
	{
		foreach(StatusEffect copyable in copyableEffects)
		{
			if(copyable.statusEffectId == statusEffect.statusEffectId)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Damage on a protected target (one carrying its protector's ProtectionSlave effect) is
	/// shared: the protector takes the effect value's percent of it, as a cast power of its own
	/// marked targetIsProtector, and the target keeps the rest. No sharing when the protector is
	/// gone, dead, or the target itself.
	/// </summary>
	private static void CheckProtection(Character caster, GameMapTile casterTile, Skill castSkill, SkillEffectTable skillEffect, List<Character> affectedTargets, Character affectedTarget, SkillAttackType attackType, EffectPowerInfo epInfo, bool isIntimacyCoop, List<CastPowerInfo> returnValue)
	{
		// The protected target's ProtectionSlave effect names the protector as its caster.
		StatusEffect slaveEffect = affectedTarget.effects.GetTakableEffect(SkillEffectType.ProtectionSlave, StatusEffectContainerType.All);
		if(slaveEffect == null)
			return;

		Character protector = slaveEffect.caster;
		if(protector == null || protector == affectedTarget || protector.DropOut || protector.stats.IsDead())
			return;

		// The value is a percent: 30 on a 1000 hit gives the protector 300 and leaves 700, and
		// values over 100 are capped at the whole hit.
		float share = Mathf.Clamp01(slaveEffect.finalEffectValue(SkillEffectType.ProtectionSlave) / 100f);
		if(share <= 0f)
			return;

		EffectPowerInfo protectorEPInfo = new EffectPowerInfo(epInfo);
		protectorEPInfo.finalPower = epInfo.finalPower * share;
		epInfo.finalPower -= protectorEPInfo.finalPower;
		epInfo.Log("[Protection] {0}(protector:{1}) takes {2}, {3} left", share, protector.name, protectorEPInfo.finalPower, epInfo.finalPower);

		// The protector's entry keeps the original caster and skill, records the protected target
		// as its cast target, and is appended to returnValue at once.
		CastPowerInfo protectorCPInfo = new CastPowerInfo(caster, castSkill, protector, affectedTarget, true, attackType);
		protectorCPInfo.Add(protectorEPInfo);
		returnValue.Add(protectorCPInfo);
	}

	#region damage calculation steps
	/// <summary>Whether the character is null or has started its dying (DyingState marks it), not merely at 0 hp as a moribund castee is.</summary>
	public static bool IsDeadCharacter(Character character)
	{
		return character == null || character.HasDead;
	}

	/// <summary>Whether the character is already on its way out (dying or waiting to die).</summary>
	public static bool HasDyingState(Character character)
	{
		// Uses HasState for either state, whereas IsDyingState looks only at TopState and also
		// counts MoribundState.
		return character.states.HasState<DyingState>() || character.states.HasState<DeferredDyingState>();
	}

	/// <summary>Whether the character's current state is one of the dying ones.</summary>
	public static bool IsDyingState(Character character)
	{
		GameState state = character.states.TopState();
		return state is MoribundState || state is DyingState || state is DeferredDyingState;
	}

	public static bool IsAttackState(Character character)
	{
		// True only while an AttackState is the top state.
		return character.states.TopState() is AttackState;
	}

	/// <summary>Damage over time and tile damage land at once, without a hit reaction.</summary>
	public static bool IsInstantDamage(DamageType damageType)
	{
		return damageType != DamageType.Normal;
	}

	/// <summary>
	/// How a kill went this turn: from full health in one turn is a one-kill, more damage than the
	/// health left is an overkill.
	/// </summary>
	public static DamageAmountType GetDamageAmountType(int hpWhenStartingTurn, int maxHp, int totalDamage)
	{
		// One-kill is checked first, so a full-health target taking 600 of 500 max is a one-kill,
		// not an overkill; 300 hp at turn start with 400 damage is an overkill, and exactly 300 is
		// a normal kill.
		if (hpWhenStartingTurn >= maxHp && totalDamage >= maxHp)
		{
			return DamageAmountType.OneKill;
		}
		if (totalDamage > hpWhenStartingTurn)
		{
			return DamageAmountType.OverKill;
		}
		return DamageAmountType.NormalKill;
	}

	private static bool IsPreconditionPassedWhenCast(Character caster, Skill castSkill, SkillEffectTable skillEffect, Character affectedTarget, List<Character> affectedTargets, bool isProbabilityPassed, Character castTarget)
	{
		// Passes the probability result on with false for the remaining flag, in the argument
		// order CheckSkillEffectInvocationCondition takes.
		return CheckSkillEffectInvocationCondition(caster, skillEffect, affectedTarget, affectedTargets, isProbabilityPassed, false, castTarget, castSkill);
	}

	/// <summary>
	/// The chance that the target dodges: its dodge rate less the caster's hit rate, 0 to 1.
	/// </summary>
	private static float CalculateHitRate(EffectPowerInfo epInfo, Character caster, Skill castSkill, SkillEffectTable skillEffect, Character affectedTarget, CastPowerInfo cpInfo)
	{
		// Example: dodge 0.25 against hit 0.1 gives a miss chance of 0.15; a hit rate above the
		// dodge rate clamps to 0, so that roll never misses.
		float dodgeRate = affectedTarget.stats.CalculateDGR(epInfo.log) - caster.stats.CalculateHR(epInfo.log);
		float missRate = Mathf.Clamp01(dodgeRate);
		epInfo.Log("[MissRate] {0}(DGR - HR) = {1}", dodgeRate, missRate);
		return missRate;
	}

	private static void CalculateCriticalRate(EffectPowerInfo epInfo, Character caster, Skill castSkill, SkillEffectTable skillEffect, CastPowerInfo cpInfo)
	{
		// Takes one step of the seeded sequence and logs the roll in epInfo.
		epInfo.isCritical = PassProbabilityByFSR(caster.stats.CalculateCR(epInfo.log), epInfo);
	}

	private static float CalculateCriticalDamageRate(EffectPowerInfo epInfo, Character caster, Skill castSkill, CastPowerInfo cpInfo)
	{
		// The skill's CriticalDamageUp rows add to the caster's rate: 1.5 plus 0.2 gives 1.7.
		return caster.stats.CalculateCDR(epInfo.log) + GetFinalEffectValue(epInfo, castSkill, SkillEffectType.CriticalDamageUp, cpInfo);
	}

	/// <summary>The least share of the full damage a hit does.</summary>
	private static float CalculateMastery(EffectPowerInfo epInfo, Character caster)
	{
		// Clamped to [0, 1] so the low end of the damage spread never rises above the high end or
		// drops below 0.
		return Mathf.Clamp01(caster.stats.CalculateMastery(epInfo.log));
	}

	/// <summary>The attack power the effect value scales: caster AP times the effect value.</summary>
	private static EffectPowerInfo CalculateFinalAP(EffectPowerInfo epInfo, Character caster, Skill castSkill, SkillEffectTable skillEffect, float finalEffectValue, SkillAttackType attackType, CastPowerInfo cpInfo)
	{
		float ap = caster.stats.CalculateAP(0f, 0f, epInfo.log);
		epInfo.finalPower = ap * finalEffectValue;
		epInfo.Log("[FinalAP] {0}(AP) * {1}(finalEffectValue) = {2}(finalAP)", ap, finalEffectValue, epInfo.finalPower);
		return epInfo;
	}

	/// <summary>Shares the damage summed once for the target out over all the targets.</summary>
	private static EffectPowerInfo CalculateDamageDividing(EffectPowerInfo epInfo, Character caster, Skill castSkill, SkillEffectTable skillEffect, Character affectedTarget, int targetIndex, int targetCount, float damageSum)
	{
		// A zero count keeps the whole sum; otherwise 1500 over three targets gives 500.
		epInfo.finalPower = targetCount > 0 ? damageSum / targetCount : damageSum;
		epInfo.Log("[FinalAP] {0}(damageSum) / {1}(targetCount) = {2}(finalAP)", damageSum, targetCount, epInfo.finalPower);
		return epInfo;
	}

	/// <summary>
	/// The damage multiplier of the matchup: job, attack direction and the caster's terrain, with
	/// the bonus for the number of targets the skill hits.
	/// </summary>
	private static float CalculateDamageRate(EffectPowerInfo epInfo, Character caster, Skill castSkill, SkillEffectTable skillEffect, Character castTarget, int targetCount, GameLogObject log)
	{
		BattleAdvantageType jobAdvantage = CompareJobAdvantage(caster, castTarget);
		// Advantage adds 0.3 and disadvantage takes 0.3, plus the adjust term: with the adjust at
		// 0 that is 1.3, 0.7 or 1.0.
		epInfo.jobFactor = 1.0f + GetJobFactorAdjust(jobAdvantage == BattleAdvantageType.Advantage, jobAdvantage == BattleAdvantageType.Disadvantage)
			+ (jobAdvantage == BattleAdvantageType.Advantage ? JobAdvantageDamageRate : (jobAdvantage == BattleAdvantageType.Disadvantage ? -JobAdvantageDamageRate : 0f));
		// Direction can only raise the rate: an advantage gives 1.2 plus its adjust term, anything
		// else 1.0.
		epInfo.directionFactor = CompareAttackDirectionAdvantage(caster, castTarget) == BattleAdvantageType.Advantage ? 1.0f + DirectionAdvantageDamageRate + GetDirectionFactorAdjust() : 1.0f;
		epInfo.movingTypeFactor = 1.0f + caster.stats.GetDamageRateBonusWithMovingType(log);
		float targetNumRate = 1.0f + castSkill.damageRate(targetCount);
		// Example: 1.3 * 1.2 * 1.0 * 1.0 gives 1.56 for a job and direction advantage with no
		// terrain or target count bonus.
		float rate = epInfo.jobFactor * epInfo.directionFactor * epInfo.movingTypeFactor * targetNumRate;
		GameLogObject.Log(log, "[DMR] {0}(job) * {1}(direction) * {2}(movingType) * {3}(targetNum) = {4}", epInfo.jobFactor, epInfo.directionFactor, epInfo.movingTypeFactor, targetNumRate, rate);
		return rate;
	}

	private const float JobAdvantageDamageRate = 0.3f;
	private const float DirectionAdvantageDamageRate = 0.2f;

	/// <summary>The sum of the cast skill's own effects of the type at the skill's level.</summary>
	private static float GetFinalEffectValue(EffectPowerInfo epInfo, Skill castSkill, SkillEffectType effectType, CastPowerInfo cpInfo)
	{
		// Reads only the skill's own rows; the epInfo and cpInfo arguments are not used, and no
		// matching row gives 0.
		float sum = 0f;
		foreach (SkillEffectTable effect in castSkill.effectData)
		{
			if (effect != null && effect.IsEqual(effectType))
			{
				sum += effect.finalEffectValue(castSkill.level);
			}
		}
		return sum;
	}

	/// <summary>How much more (or, negative, less) damage the target takes from this kind of hit.</summary>
	private static float CalculateDamageTakenBonusRate(Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character affectedTarget, bool isCritical, GameLogObject log)
	{
		StatusEffectContainer effects = affectedTarget.effects;
		// Example: a critical hit with 0.3 up and 0.1 down gives 0.2, and an all-hit reduction of
		// 0.05 then makes 0.15.
		float rate = isCritical
			? effects.GetSumOfAllTakableEffectValues(SkillEffectType.CriticalHitDamageTakenUpRate, StatusEffectContainerType.All) - effects.GetSumOfAllTakableEffectValues(SkillEffectType.CriticalHitDamageTakenDownRate, StatusEffectContainerType.All)
			: effects.GetSumOfAllTakableEffectValues(SkillEffectType.NormalHitDamageTakenUpRate, StatusEffectContainerType.All) - effects.GetSumOfAllTakableEffectValues(SkillEffectType.NormalHitDamageTakenDownRate, StatusEffectContainerType.All);
		rate -= effects.GetSumOfAllTakableEffectValues(SkillEffectType.AllHitDamageTakenDownRate, StatusEffectContainerType.All);
		GameLogObject.Log(log, "[DamageTakenBonusRate] {0}", rate);
		return rate;
	}

	/// <summary>The cooperative attack share of the damage; other attacks keep it whole.</summary>
	private static EffectPowerInfo CalculateCastPowerForOne(EffectPowerInfo epInfo, Character caster, GameMapTile casterTile, Skill castSkill, SkillEffectTable skillEffect, Character affectedTarget, int targetCount, SkillAttackType attackType, bool isIntimacyCoop, CastPowerInfo cpInfo)
	{
		// Other attack types return the entry unchanged.
		if (attackType == SkillAttackType.CoOperative)
		{
			float coopRate = GetCoopDamageRate(isIntimacyCoop);
			epInfo.finalPower = epInfo.finalPower * coopRate;
			epInfo.Log("[FinalCastDamage] {0}(finalCastDamage) * {1}(coopRate) = {2}(finalCastDamage)", epInfo.prevPower, coopRate, epInfo.finalPower);
		}
		return epInfo;
	}

	/// <summary>The lowest damage cap on the effects; positive infinity when none caps it.</summary>
	public static float GetFixedDamage(StatusEffectContainer effects)
	{
		// Without a cap the result is infinity, so Mathf.Min with any damage keeps the damage.
		if (!effects.HasTakableEffect(SkillEffectType.MaxDamageLimit))
		{
			return float.PositiveInfinity;
		}
		return effects.GetMinOfAllTakableEffectValues(SkillEffectType.MaxDamageLimit, StatusEffectContainerType.All);
	}

	/// <summary>The share of a hit the target's damage reduction takes away, 0 to 1.</summary>
	public static float GetTargetReduceDamageRate(Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character target, bool isCoopPlay, GameLogObject log = null)
	{
		float rate = target.stats.CalculateDR(0f, log);
		// Map object casters face the extra ObjectDamageReduce; the sum is clamped so the rate
		// never increases a hit or removes more than all of it.
		if (caster != null && caster.characterType == CharacterType.MapObject)
		{
			rate += target.effects.GetSumOfAllTakableEffectValues(SkillEffectType.ObjectDamageReduce, StatusEffectContainerType.All);
		}
		return Mathf.Clamp01(rate);
	}

	/// <summary>Reflected damage is capped and reduced like a hit on the one it returns to.</summary>
	public static EffectPowerInfo AdjustReflectionDamage(EffectPowerInfo epInfo, Character owner)
	{
		// Example: 1000 reflected, a cap of 800 and a reduction of 0.25 give 600. A null caster is
		// passed, so the map object reduction never applies to reflection.
		float damage = Mathf.Min(epInfo.finalPower, GetFixedDamage(owner.effects));
		epInfo.finalPower = damage * (1.0f - GetTargetReduceDamageRate(null, null, null, owner, false));
		return epInfo;
	}
	#endregion

	#region matchups
	/// <summary>Rock beats scissors, scissors beat paper, paper beats rock.</summary>
	public static BattleAdvantageType CompareJobAdvantage(Character caster, Character target)
	{
		if (caster == null || target == null)
		{
			return BattleAdvantageType.Normal;
		}
		// GetAdvantageJopType gives the job that beats the given job. A caster with JobType.None
		// never gains the advantage, and a target with None never puts the caster at a
		// disadvantage.
		JobType casterJob = caster.data.jobType;
		JobType targetJob = target.data.jobType;
		if (casterJob != JobType.None && GetAdvantageJopType(targetJob) == casterJob)
		{
			return BattleAdvantageType.Advantage;
		}
		if (targetJob != JobType.None && GetAdvantageJopType(casterJob) == targetJob)
		{
			return BattleAdvantageType.Disadvantage;
		}
		return BattleAdvantageType.Normal;
	}

	/// <summary>An attack from outside the way the target faces (its side or back) has the advantage.</summary>
	public static BattleAdvantageType CompareAttackDirectionAdvantage(Character caster, Character target)
	{
		if (caster == null || target == null || caster.assets.tile == null || target.assets.tile == null)
		{
			return BattleAdvantageType.Normal;
		}
		// The direction from the target toward the caster is compared with the way the target
		// faces; any difference counts as an advantage, and this check never returns a
		// disadvantage.
		DirectionType towardCaster = GetReverseDirectionByTarget(target.assets.tile, caster.assets.tile, target.assets.direction);
		return towardCaster != target.assets.direction ? BattleAdvantageType.Advantage : BattleAdvantageType.Normal;
	}

	/// <summary>A caster standing on terrain it is at home in has the advantage.</summary>
	public static BattleAdvantageType CompareMovingTypeAdvantage(Character caster)
	{
		// Uses the overload without a log; any positive bonus counts as an advantage.
		return caster.stats.GetDamageRateBonusWithMovingType() > 0f ? BattleAdvantageType.Advantage : BattleAdvantageType.Normal;
	}

	/// <summary>Terrain only units of that moving type can cross (the rest block nobody).</summary>
	public static bool IsMovingTypeForMoving(MovingType movingType)
	{
		// Water and Swamp appear in both lists; Sky and DeepWater only limit movement, while
		// Glacier, Thornbush, Lava and Poison only give a damage bonus.
		return movingType == MovingType.Water || movingType == MovingType.Swamp || movingType == MovingType.Sky || movingType == MovingType.DeepWater;
	}

	/// <summary>Terrain that gives units of its moving type a damage bonus.</summary>
	public static bool IsMovingTypeForDamageRateBonus(MovingType movingType)
	{
		switch (movingType)
		{
		case MovingType.Water:
		case MovingType.Swamp:
		case MovingType.Glacier:
		case MovingType.Thornbush:
		case MovingType.Lava:
		case MovingType.Poison:
			return true;
		}
		return false;
	}

	/// <summary>One more tile of moving range on terrain of the character's own moving type.</summary>
	public static byte GetMovingRangeBonusWithMovingType(Character owner)
	{
		GameMapTile tile = owner.assets.tile;
		// Example: a unit with the Water moving type on a Water tile gets 1, and the same unit on
		// Lava gets 0, since Lava does not limit movement.
		if (tile == null || !IsMovingTypeForMoving(tile.movingType) || !owner.stats.HasMovingType(tile.movingType))
		{
			return 0;
		}
		return 1;
	}

	/// <summary>The moving type a tile resource is named after (longest name first); Land otherwise.</summary>
	public static MovingType GetMovingTypeFromString(string resName)
	{
		// A name containing both Water and DeepWater resolves to DeepWater because the longer
		// match wins; equal lengths keep the first in enum order, and no match leaves Land.
		MovingType found = MovingType.Land;
		int foundLength = 0;
		foreach (MovingType movingType in Enum.GetValues(typeof(MovingType)))
		{
			string name = movingType.ToString();
			if (movingType != MovingType.None && name.Length > foundLength && resName.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				found = movingType;
				foundLength = name.Length;
			}
		}
		return found;
	}
	#endregion

	/// <summary>All four advantages at once: cooperation, job, terrain and direction.</summary>
	public static bool IsEnableAllStrategies(Character caster, Character target)
	{
		// Checks in this order and stops at the first that fails.
		return caster.camp.CanGetCoopPlayAdvantage(caster, target)
			&& CompareJobAdvantage(caster, target) == BattleAdvantageType.Advantage
			&& CompareMovingTypeAdvantage(caster) == BattleAdvantageType.Advantage
			&& CompareAttackDirectionAdvantage(caster, target) == BattleAdvantageType.Advantage;
	}

	/// <summary>
	/// The least hp a character can start a battle with: its table's base hp (gear and bonuses only
	/// add); a start below it counts as a changed stat.
	/// </summary>
	public int GetAllowedMinHp(Character owner)
	{
		return owner.data.baseHp;
	}

	/// <summary>
	/// The mp counterpart: the table's base mp.
	/// </summary>
	public int GetAllowedMinMp(Character owner)
	{
		return owner.data.baseMp;
	}
}
