/*
 * Turns a creature's computed stats into numbers and display strings. Each stat has a Max method
 * that gets the value from StatContainer, using the bonus effects built by
 * GetCreatureBonusEffectContainer. A Max...String wrapper formats that value. The Plus...String
 * methods show one of two things: how far the stat is above its base value for the current level,
 * or, in the overloads that take pastLevel, how far the stat at pastLevel is above the current
 * one. Those overloads write statData.level, compute, and then write the saved level back, so the
 * caller's object is changed while the call runs. Fractional stats are scaled by 10000 for integer
 * display or by 100 for percent display.
 */
using System;
using UnityEngine;

/// <summary>
/// Static helpers only; the class keeps no state, and every result is computed from the statData
/// passed in.
/// </summary>
public class StatStringManager
{
	/// <summary>
	/// The only stat method here that forwards a GameLogObject to the calculator; every other call
	/// passes null for the log.
	/// </summary>
	public static int MaxHP(ICharDataContainer statData, GameLogObject log = null)
	{
		// A null second argument is passed to every StatContainer calculator in this class.
		int result = StatContainer.CalculateMaxHp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), log);
		return result;
	}

	public static string MaxHPString(ICharDataContainer statData)
	{
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StatStringManager.MaxHP(statData, null));
	}

	public static string PlusHPString(ICharDataContainer statData)
	{
		// Gain above base: the current max HP minus the base max HP for the current level.
		// Example: a current value of 120 with a base of 99.6, floored to 99, gives 21.
		int current = StatContainer.CalculateMaxHp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int baseValue = Mathf.FloorToInt(StatContainer.GetBaseMaxHPAtLevel(statData, null));
		// A max HP below base shows 0 instead of a negative number; the upper bound is
		// int.MaxValue, so it never caps a real gain.
		int gain = Mathf.Clamp(current - baseValue, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
	}

	/// <summary>
	/// Shows how much higher max HP would be at pastLevel than at the current level. Example: 150
	/// at pastLevel against 120 now shows 30, and any drop shows 0.
	/// </summary>
	public static string PlusHPString(ICharDataContainer statData, int pastLevel)
	{
		int current = StatContainer.CalculateMaxHp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		// Saves the real level so it can be written back once the pastLevel value has been
		// computed.
		int level = statData.level;
		statData.level = pastLevel;
		// The bonus container is built again after the level swap, so both calculations get a
		// fresh one.
		int past = StatContainer.CalculateMaxHp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		// Restores the level before the result is formatted, leaving statData as it was on entry.
		statData.level = level;
		int gain = Mathf.Clamp(past - current, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
	}

	public static int MaxMP(ICharDataContainer statData)
	{
		int result = StatContainer.CalculateMaxMp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return result;
	}

	public static string MaxMPString(ICharDataContainer statData)
	{
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StatStringManager.MaxMP(statData));
	}

	/// <summary>
	/// Same steps as PlusHPString, using the MP calculator and the base MP getter.
	/// </summary>
	public static string PlusMPString(ICharDataContainer statData)
	{
		int current = StatContainer.CalculateMaxMp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int baseValue = Mathf.FloorToInt(StatContainer.GetBaseMaxMPAtLevel(statData, null));
		int gain = Mathf.Clamp(current - baseValue, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
	}

	/// <summary>
	/// Same level swap and restore as the HP overload; the result is the MP at pastLevel minus the
	/// current MP, never below 0.
	/// </summary>
	public static string PlusMPString(ICharDataContainer statData, int pastLevel)
	{
		int current = StatContainer.CalculateMaxMp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int level = statData.level;
		statData.level = pastLevel;
		int past = StatContainer.CalculateMaxMp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		statData.level = level;
		int gain = Mathf.Clamp(past - current, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
	}

	public static int MaxMPR(ICharDataContainer statData)
	{
		int result = StatContainer.CalculateMPR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return result;
	}

	public static string MaxMPRString(ICharDataContainer statData)
	{
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StatStringManager.MaxMPR(statData));
	}

	/// <summary>
	/// Gain of MPR over its floored base for the current level, clamped at 0; MPR has no pastLevel
	/// overload.
	/// </summary>
	public static string PlusMPRString(ICharDataContainer statData)
	{
		int current = StatContainer.CalculateMPR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int baseValue = Mathf.FloorToInt(StatContainer.GetBaseMPRAtLevel(statData, null));
		int gain = Mathf.Clamp(current - baseValue, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
	}

	public static float MaxAP(ICharDataContainer statData)
	{
		// Adds 1E-06 before UtilFunc.Floor so that a value stored just under a whole number, such
		// as 5.9999995, floors to 6 and not 5.
		float ap = StatContainer.CalculateAP(statData, null, 0f, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		ap = UtilFunc.Floor(ap);
		return ap;
	}

	public static string MaxAPString(ICharDataContainer statData)
	{
		// The floored float is passed to the StatInteger format.
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StatStringManager.MaxAP(statData));
	}

	public static string PlusAPString(ICharDataContainer statData)
	{
		float current = StatContainer.CalculateAP(statData, null, 0f, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		// Both sides get the same 1E-06, so the nudge cancels out in the subtraction; the extra
		// 1E-06 in the next line is what lifts a near-whole difference before flooring.
		float baseValue = StatContainer.GetBaseAPAtLevel(statData, null) + 1E-06f;
		float gain = Math.Max(current - baseValue + 1E-06f, 0f);
		gain = UtilFunc.Floor(gain);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
	}

	/// <summary>
	/// AP version of the level comparison: the AP at pastLevel minus the current AP, floored, with
	/// negative differences shown as 0.
	/// </summary>
	public static string PlusAPString(ICharDataContainer statData, int pastLevel)
	{
		float current = StatContainer.CalculateAP(statData, null, 0f, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		int level = statData.level;
		statData.level = pastLevel;
		float past = StatContainer.CalculateAP(statData, null, 0f, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		statData.level = level;
		float gain = Math.Max(past - current + 1E-06f, 0f);
		gain = UtilFunc.Floor(gain);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
	}

	/// <summary>
	/// Without isPercent the DR is first passed through InverceDRValue; with isPercent the raw
	/// calculator result is scaled instead.
	/// </summary>
	public static float MaxDR(ICharDataContainer statData, bool isPercent = false)
	{
		float dr = StatContainer.CalculateDR(statData, null, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		if (!isPercent)
		{
			// Only the integer display uses the inverted value, so the two display modes start
			// from different numbers.
			dr = StatContainer.InverceDRValue(dr);
		}
		return StatStringManager.GetStatValueAsPercent(dr, isPercent);
	}

	/// <summary>
	/// The same isPercent value controls both the scaling and the formatting, so a scaled integer
	/// is never given a percent sign.
	/// </summary>
	public static string MaxDRString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxDR(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	public static string PlusDRString(ICharDataContainer statData, bool isPercent = false)
	{
		float current = StatContainer.CalculateDR(statData, null, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		// The base DR is passed through ReviseDRValue before it is compared with the result of
		// CalculateDR.
		float baseValue = StatContainer.ReviseDRValue(StatContainer.GetBaseDRAtLevel(statData, null));
		if (!isPercent)
		{
			current = StatContainer.InverceDRValue(current);
			baseValue = StatContainer.InverceDRValue(baseValue);
			// Both sides are inverted before subtracting. Example: 0.15 against 0.12 gives 0.03,
			// which becomes 300 after scaling by 10000 and flooring.
			float gain = Math.Max(current - baseValue + 1E-06f, 0f);
			gain = gain * 10000f + 1E-06f;
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		// The percent branch subtracts the uninverted values and scales by 100. For example, a
		// difference of 0.03 is shown as 3 followed by a percent sign.
		float percentGain = Math.Max(current - baseValue + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain * 100f + 1E-06f);
		return string.Format("{0}%", percentGain);
	}

	/// <summary>
	/// Here the pastLevel value is computed first and the level is restored before the current
	/// value, so statData is already back to its level when the second calculation runs.
	/// </summary>
	public static string PlusDRString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float past = StatContainer.CalculateDR(statData, null, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		statData.level = level;
		float current = StatContainer.CalculateDR(statData, null, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		if (!isPercent)
		{
			past = StatContainer.InverceDRValue(past);
			current = StatContainer.InverceDRValue(current);
			// The difference is taken as pastLevel minus current, the reverse order of the base
			// comparison, and is clamped at 0.
			float gain = Math.Max(past - current + 1E-06f, 0f);
			gain = gain * 10000f + 1E-06f;
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		float percentGain = Math.Max(past - current + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain * 100f + 1E-06f);
		return string.Format("{0}%", percentGain);
	}

	/// <summary>
	/// Same pattern as MaxDR, using the DGR calculator and InverceDGRValue.
	/// </summary>
	public static float MaxDGR(ICharDataContainer statData, bool isPercent = false)
	{
		float dgr = StatContainer.CalculateDGR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		if (!isPercent)
		{
			dgr = StatContainer.InverceDGRValue(dgr);
		}
		return StatStringManager.GetStatValueAsPercent(dgr, isPercent);
	}

	public static string MaxDGRString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxDGR(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	public static string PlusDGRString(ICharDataContainer statData, bool isPercent = false)
	{
		float current = StatContainer.CalculateDGR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		// As with DR, the base value is passed through ReviseDGRValue before the comparison.
		float baseValue = StatContainer.ReviseDGRValue(StatContainer.GetBaseDGRAtLevel(statData, null));
		if (!isPercent)
		{
			current = StatContainer.InverceDGRValue(current);
			baseValue = StatContainer.InverceDGRValue(baseValue);
			float gain = Math.Max(current - baseValue + 1E-06f, 0f);
			gain = gain * 10000f + 1E-06f;
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		float percentGain = Math.Max(current - baseValue + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain * 100f + 1E-06f);
		return string.Format("{0}%", percentGain);
	}

	/// <summary>
	/// The current DGR is computed before the level swap; the pastLevel value is computed after it.
	/// </summary>
	public static string PlusDGRString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		float current = StatContainer.CalculateDGR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int level = statData.level;
		statData.level = pastLevel;
		float past = StatContainer.CalculateDGR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		statData.level = level;
		if (!isPercent)
		{
			past = StatContainer.InverceDGRValue(past);
			current = StatContainer.InverceDGRValue(current);
			float gain = Math.Max(past - current + 1E-06f, 0f);
			gain = gain * 10000f + 1E-06f;
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		float percentGain = Math.Max(past - current + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain * 100f + 1E-06f);
		return string.Format("{0}%", percentGain);
	}

	public static float MaxCR(ICharDataContainer statData, bool isPercent = false)
	{
		// CR has no inversion step; the raw result goes straight to GetStatValueAsPercent.
		float cr = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return StatStringManager.GetStatValueAsPercent(cr, isPercent);
	}

	public static string MaxCRString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxCR(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	/// <summary>
	/// The base CR for the level is scaled the same way as the current value before subtracting.
	/// For example, 0.25 against 0.20 gives 500 in integer mode, or 5 followed by a percent sign in
	/// percent mode.
	/// </summary>
	public static string PlusCRString(ICharDataContainer statData, bool isPercent = false)
	{
		float current = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			current = current * 10000f + 1E-06f;
			float baseValue = StatContainer.GetBaseCRAtLevel(statData, null) * 10000f + 1E-06f;
			float gain = Math.Max(current - baseValue + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		current = current * 100f + 1E-06f;
		float basePercent = StatContainer.GetBaseCRAtLevel(statData, null) * 100f + 1E-06f;
		float percentGain = Math.Max(current - basePercent + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	/// <summary>
	/// The level stays at pastLevel until a branch is chosen; each branch writes the saved level
	/// back before computing the current value.
	/// </summary>
	public static string PlusCRString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float past = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			past = past * 10000f + 1E-06f;
			statData.level = level;
			float current = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float gain = Math.Max(past - current + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		past = past * 100f + 1E-06f;
		statData.level = level;
		float currentPercent = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float percentGain = Math.Max(past - currentPercent + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	public static float MaxMastery(ICharDataContainer statData, bool isPercent = false)
	{
		// Adds 1E-06 here and again inside GetStatValueAsPercent.
		float mastery = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		return StatStringManager.GetStatValueAsPercent(mastery, isPercent);
	}

	/// <summary>
	/// Does the scaling inline instead of calling MaxMastery. Negative values are not clamped, and
	/// the floored integer gets another 1E-06 before formatting.
	/// </summary>
	public static string MaxMasteryString(ICharDataContainer statData, bool isPercent = false)
	{
		float mastery = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			mastery = mastery * 10000f + 1E-06f;
			mastery = UtilFunc.Floor(mastery) + 1E-06f;
			return string.Format(StringTableManager.GetString(UIText.StatInteger), mastery);
		}
		mastery = mastery * 100f + 1E-06f;
		mastery = UtilFunc.Floor2(mastery);
		return string.Format("{0}%", mastery);
	}

	public static string PlusMasteryString(ICharDataContainer statData, bool isPercent = false)
	{
		float current = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			current = current * 10000f + 1E-06f;
			// The base comes from GetBaseMastery and not from an ...AtLevel getter, but it is
			// scaled by 10000 just like the current value.
			float baseValue = StatContainer.GetBaseMastery(statData, null) * 10000f + 1E-06f;
			float gain = Math.Max(current - baseValue + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		current = current * 100f + 1E-06f;
		float basePercent = StatContainer.GetBaseMastery(statData, null) * 100f + 1E-06f;
		float percentGain = Math.Max(current - basePercent + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	/// <summary>
	/// Same structure as the CR pastLevel overload, using the mastery calculator.
	/// </summary>
	public static string PlusMasteryString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float past = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			past = past * 10000f + 1E-06f;
			statData.level = level;
			float current = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float gain = Math.Max(past - current + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		past = past * 100f + 1E-06f;
		statData.level = level;
		float currentPercent = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float percentGain = Math.Max(past - currentPercent + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	public static string MaxCoopPowerString(CreatureData creatureData)
	{
		// Reverses the grade against 4 to pick a ScoreGradeType name: grade 0 becomes value 4 and
		// grade 4 becomes value 0. Enum.GetName returns null when no member has the resulting
		// value.
		return Enum.GetName(typeof(ScoreGradeType), 4 - creatureData.cooperationGrade);
	}

	public static int MaxMovingRange(ICharDataContainer statData)
	{
		int result = StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return result;
	}

	public static string MaxMovingRangeString(ICharDataContainer statData)
	{
		// Calls the calculator directly instead of going through MaxMovingRange; the arguments are
		// the same.
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null));
	}

	public static string PlusMovingRangeString(ICharDataContainer statData)
	{
		int current = StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		// The base moving range is already an int, so no flooring is needed before the clamp.
		int baseValue = StatContainer.GetBaseMovingRange(statData, null);
		int gain = Mathf.Clamp(current - baseValue, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
	}

	/// <summary>
	/// The moving range at pastLevel minus the current moving range, clamped at 0, with the level
	/// restored between the two calculations.
	/// </summary>
	public static string PlusMovingRangeString(ICharDataContainer statData, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		int past = StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		statData.level = level;
		int current = StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int gain = Mathf.Clamp(past - current, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
	}

	public static string MaxGrowthString(CreatureData creatureData)
	{
		// Casts levelType to GrowthType to look up its text, then places that text into the
		// StatInteger format.
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StringTableManager.GetString((GrowthType)creatureData.levelType));
	}

	/// <summary>
	/// Same pattern as MaxCR, using the HR calculator.
	/// </summary>
	public static float MaxHr(ICharDataContainer statData, bool isPercent = false)
	{
		float hr = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return StatStringManager.GetStatValueAsPercent(hr, isPercent);
	}

	public static string MaxHrString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxHr(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	public static string PlusHrString(ICharDataContainer statData, bool isPercent = false)
	{
		float current = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			current = current * 10000f + 1E-06f;
			float baseValue = StatContainer.GetBaseHRAtLevel(statData, null) * 10000f + 1E-06f;
			float gain = Math.Max(current - baseValue + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		current = current * 100f + 1E-06f;
		float basePercent = StatContainer.GetBaseHRAtLevel(statData, null) * 100f + 1E-06f;
		// Here the 1E-06 is added after the Max, so even a zero gain reaches Floor2 as 1E-06.
		float percentGain = Math.Max(current - basePercent, 0f) + 1E-06f;
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	/// <summary>
	/// Same level swap as the other fractional stats. In the percent branch the 1E-06 is again
	/// added after clamping the difference.
	/// </summary>
	public static string PlusHrString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float past = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			past = past * 10000f + 1E-06f;
			statData.level = level;
			float current = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float gain = Math.Max(past - current + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		past = past * 100f + 1E-06f;
		statData.level = level;
		float currentPercent = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float percentGain = Math.Max(past - currentPercent, 0f) + 1E-06f;
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	/// <summary>
	/// Same pattern as MaxCR, using the CAR calculator.
	/// </summary>
	public static float MaxCar(ICharDataContainer statData, bool isPercent = false)
	{
		float car = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return StatStringManager.GetStatValueAsPercent(car, isPercent);
	}

	public static string MaxCarString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxCar(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	/// <summary>
	/// The CAR gain over its base for the current level, with the same scaling as PlusCRString.
	/// </summary>
	public static string PlusCarString(ICharDataContainer statData, bool isPercent = false)
	{
		float current = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			current = current * 10000f + 1E-06f;
			float baseValue = StatContainer.GetBaseCARAtLevel(statData, null) * 10000f + 1E-06f;
			float gain = Math.Max(current - baseValue + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		current = current * 100f + 1E-06f;
		float basePercent = StatContainer.GetBaseCARAtLevel(statData, null) * 100f + 1E-06f;
		float percentGain = Math.Max(current - basePercent + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	public static string PlusCarString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float past = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			past = past * 10000f + 1E-06f;
			statData.level = level;
			float current = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float gain = Math.Max(past - current + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		past = past * 100f + 1E-06f;
		statData.level = level;
		float currentPercent = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float percentGain = Math.Max(past - currentPercent + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	/// <summary>
	/// Same pattern as MaxCR, using the CADR calculator.
	/// </summary>
	public static float MaxCadr(ICharDataContainer statData, bool isPercent = false)
	{
		float cadr = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return StatStringManager.GetStatValueAsPercent(cadr, isPercent);
	}

	public static string MaxCadrString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxCadr(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	/// <summary>
	/// The CADR gain over its base for the current level, with the same scaling as PlusCRString.
	/// </summary>
	public static string PlusCadrString(ICharDataContainer statData, bool isPercent = false)
	{
		float current = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			current = current * 10000f + 1E-06f;
			float baseValue = StatContainer.GetBaseCADRAtLevel(statData, null) * 10000f + 1E-06f;
			float gain = Math.Max(current - baseValue + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		current = current * 100f + 1E-06f;
		float basePercent = StatContainer.GetBaseCADRAtLevel(statData, null) * 100f + 1E-06f;
		float percentGain = Math.Max(current - basePercent + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	public static string PlusCadrString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float past = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			past = past * 10000f + 1E-06f;
			statData.level = level;
			float current = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float gain = Math.Max(past - current + 1E-06f, 0f);
			gain = UtilFunc.Floor(gain);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), gain);
		}
		past = past * 100f + 1E-06f;
		statData.level = level;
		float currentPercent = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float percentGain = Math.Max(past - currentPercent + 1E-06f, 0f);
		percentGain = UtilFunc.Floor2(percentGain);
		return string.Format("{0}%", percentGain);
	}

	/// <summary>
	/// Builds a new container on every call, so no bonus state carries over between stat
	/// calculations.
	/// </summary>
	private static BonusEffectContainer GetCreatureBonusEffectContainer(ICharDataContainer statData)
	{
		// Any statData that is not a CreatureDataContainer gets null, and the calculators then
		// receive no bonus container.
		CreatureDataContainer creatureDataContainer = statData as CreatureDataContainer;
		if (creatureDataContainer == null)
		{
			return null;
		}
		BonusEffectContainer bonusEffectContainer = new BonusEffectContainer(creatureDataContainer);
		// Loads the effects of the extra skills granted by the creature's equipment into the new
		// container.
		bonusEffectContainer.PushEffects(creatureDataContainer.GetEquipmentExtraSkillIds());
		return bonusEffectContainer;
	}

	/// <summary>
	/// Converts a fractional stat into its display number. Example: 0.1234 in integer mode becomes
	/// 0.123401 × 10000 + 1E-06, which floors to 1234. In percent mode it becomes about 12.34,
	/// which is passed to Floor2.
	/// </summary>
	public static float GetStatValueAsPercent(float value, bool isPercent)
	{
		float scaled = value + 1E-06f;
		if (!isPercent)
		{
			scaled = scaled * 10000f + 1E-06f;
			scaled = UtilFunc.Floor(scaled);
		}
		else
		{
			scaled = scaled * 100f + 1E-06f;
			scaled = UtilFunc.Floor2(scaled);
		}
		// Clamps negative results to 0; the upper bound is float.MaxValue.
		return Mathf.Clamp(scaled, 0f, 3.40282347E+38f);
	}

	/// <summary>
	/// Expects a value already scaled by GetStatValueAsPercent with the same isPercent; integer
	/// mode uses the StatInteger format and percent mode adds a percent sign.
	/// </summary>
	public static string GetStatStringAsPercent(float value, bool isPercent)
	{
		if (!isPercent)
		{
			return string.Format(StringTableManager.GetString(UIText.StatInteger), value);
		}
		return string.Format("{0}%", value);
	}
}
