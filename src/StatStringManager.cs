using System;
using UnityEngine;

/// <summary>
/// Builds display strings for character stats, each as a total value and as a gain over a base or a
/// past level. Ratio stats are shown either as a whole number scaled by 10000 or as a percent
/// scaled by 100.
/// </summary>
public class StatStringManager
{
	/// <summary>
	/// Maximum health including equipment extra-skill bonuses when the data is a
	/// CreatureDataContainer, and without them otherwise.
	/// </summary>
	public static int MaxHP(ICharDataContainer statData, GameLogObject log = null)
	{
		int result = StatContainer.CalculateMaxHp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), log);
		return result;
	}

	public static string MaxHPString(ICharDataContainer statData)
	{
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StatStringManager.MaxHP(statData, null));
	}

	public static string PlusHPString(ICharDataContainer statData)
	{
		int num = StatContainer.CalculateMaxHp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int num2 = Mathf.FloorToInt(StatContainer.GetBaseMaxHPAtLevel(statData, null));
		// Gain over the level's base health, floored at zero so a net penalty shows as 0 rather
		// than a negative number.
		int num3 = Mathf.Clamp(num - num2, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
	}

	/// <summary>
	/// Gain from pastLevel up to the current level. The level on statData is changed for a moment
	/// and then put back, so the caller's object is mutated during the call and is not safe to
	/// share with another thread meanwhile.
	/// </summary>
	public static string PlusHPString(ICharDataContainer statData, int pastLevel)
	{
		int num = StatContainer.CalculateMaxHp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int level = statData.level;
		statData.level = pastLevel;
		int num2 = StatContainer.CalculateMaxHp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		// Restore the level before subtracting, otherwise the caller would keep the past level.
		statData.level = level;
		// Past minus current, clamped at zero. When pastLevel is higher than the current level
		// this gives a positive number, and when it is lower the result is 0.
		int num3 = Mathf.Clamp(num2 - num, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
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

	public static string PlusMPString(ICharDataContainer statData)
	{
		int num = StatContainer.CalculateMaxMp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int num2 = Mathf.FloorToInt(StatContainer.GetBaseMaxMPAtLevel(statData, null));
		int num3 = Mathf.Clamp(num - num2, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
	}

	public static string PlusMPString(ICharDataContainer statData, int pastLevel)
	{
		int num = StatContainer.CalculateMaxMp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int level = statData.level;
		statData.level = pastLevel;
		int num2 = StatContainer.CalculateMaxMp(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		statData.level = level;
		int num3 = Mathf.Clamp(num2 - num, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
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

	public static string PlusMPRString(ICharDataContainer statData)
	{
		int num = StatContainer.CalculateMPR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		// The base subtracted here is the base maximum mana rather than a base regeneration value,
		// so the difference mixes two stats.
		int num2 = Mathf.FloorToInt(StatContainer.GetBaseMaxMPAtLevel(statData, null));
		int num3 = Mathf.Clamp(num - num2, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
	}

	public static float MaxAP(ICharDataContainer statData)
	{
		// The 1e-6 nudge stops a value stored as 41.9999995 from being floored to 41 when it
		// should show as 42.
		float num = StatContainer.CalculateAP(statData, null, 0f, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		num = UtilFunc.Floor(num);
		return num;
	}

	public static string MaxAPString(ICharDataContainer statData)
	{
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StatStringManager.MaxAP(statData));
	}

	public static string PlusAPString(ICharDataContainer statData)
	{
		float num = StatContainer.CalculateAP(statData, null, 0f, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		float num2 = StatContainer.GetBaseAPAtLevel(statData, null) + 1E-06f;
		// Each side already carries the nudge, so the extra 1e-6 keeps an exact zero gain from
		// flooring below zero.
		float num3 = Math.Max(num - num2 + 1E-06f, 0f);
		num3 = UtilFunc.Floor(num3);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
	}

	public static string PlusAPString(ICharDataContainer statData, int pastLevel)
	{
		float num = StatContainer.CalculateAP(statData, null, 0f, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		int level = statData.level;
		statData.level = pastLevel;
		float num2 = StatContainer.CalculateAP(statData, null, 0f, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		statData.level = level;
		float num3 = Math.Max(num2 - num + 1E-06f, 0f);
		num3 = UtilFunc.Floor(num3);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
	}

	public static float MaxDR(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateDR(statData, null, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		if (!isPercent)
		{
			// The raw DR value is inverted before it is scaled to integer form, while percent mode
			// scales the raw value. The two modes therefore show different quantities.
			num = StatContainer.InverceDRValue(num);
		}
		return StatStringManager.GetStatValueAsPercent(num, isPercent);
	}

	public static string MaxDRString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxDR(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	public static string PlusDRString(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateDR(statData, null, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		// The base value passes through ReviseDRValue so it is on the same scale as the
		// CalculateDR result before the two are compared.
		float num2 = StatContainer.ReviseDRValue(StatContainer.GetBaseDRAtLevel(statData, null));
		if (!isPercent)
		{
			num = StatContainer.InverceDRValue(num);
			num2 = StatContainer.InverceDRValue(num2);
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			// Integer mode scales by 10000. For example, a difference of 0.0345 becomes 345.
			num3 = num3 * 10000f + 1E-06f;
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		float num4 = Math.Max(num - num2 + 1E-06f, 0f);
		// Percent mode scales by 100 and keeps two decimals through Floor2. For example, 0.0345
		// becomes "3.45%".
		num4 = UtilFunc.Floor2(num4 * 100f + 1E-06f);
		return string.Format("{0}%", num4);
	}

	/// <summary>
	/// Unlike the DGR overload, this computes past minus current, so it shows a gain only when the
	/// past level gives a higher DR.
	/// </summary>
	public static string PlusDRString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float num = StatContainer.CalculateDR(statData, null, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		statData.level = level;
		float num2 = StatContainer.CalculateDR(statData, null, 0f, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		if (!isPercent)
		{
			num = StatContainer.InverceDRValue(num);
			num2 = StatContainer.InverceDRValue(num2);
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = num3 * 10000f + 1E-06f;
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		float num4 = Math.Max(num - num2 + 1E-06f, 0f);
		num4 = UtilFunc.Floor2(num4 * 100f + 1E-06f);
		return string.Format("{0}%", num4);
	}

	public static float MaxDGR(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateDGR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		if (!isPercent)
		{
			num = StatContainer.InverceDGRValue(num);
		}
		return StatStringManager.GetStatValueAsPercent(num, isPercent);
	}

	public static string MaxDGRString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxDGR(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	public static string PlusDGRString(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateDGR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		float num2 = StatContainer.ReviseDGRValue(StatContainer.GetBaseDGRAtLevel(statData, null));
		if (!isPercent)
		{
			num = StatContainer.InverceDGRValue(num);
			num2 = StatContainer.InverceDGRValue(num2);
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = num3 * 10000f + 1E-06f;
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		float num4 = Math.Max(num - num2 + 1E-06f, 0f);
		num4 = UtilFunc.Floor2(num4 * 100f + 1E-06f);
		return string.Format("{0}%", num4);
	}

	public static string PlusDGRString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		// Here the current value comes first and the past value second, and the result is past
		// minus current after inversion.
		float num = StatContainer.CalculateDGR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int level = statData.level;
		statData.level = pastLevel;
		float num2 = StatContainer.CalculateDGR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		statData.level = level;
		if (!isPercent)
		{
			num2 = StatContainer.InverceDGRValue(num2);
			num = StatContainer.InverceDGRValue(num);
			float num3 = Math.Max(num2 - num + 1E-06f, 0f);
			num3 = num3 * 10000f + 1E-06f;
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		float num4 = Math.Max(num2 - num + 1E-06f, 0f);
		num4 = UtilFunc.Floor2(num4 * 100f + 1E-06f);
		return string.Format("{0}%", num4);
	}

	public static float MaxCR(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return StatStringManager.GetStatValueAsPercent(num, isPercent);
	}

	public static string MaxCRString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxCR(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	public static string PlusCRString(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			float num2 = StatContainer.GetBaseCRAtLevel(statData, null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		float num4 = StatContainer.GetBaseCRAtLevel(statData, null) * 100f + 1E-06f;
		float num5 = Math.Max(num - num4 + 1E-06f, 0f);
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	/// <summary>
	/// The level stays at pastLevel until the branch restores it. Every return path restores the
	/// level before computing the current value.
	/// </summary>
	public static string PlusCRString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float num = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			statData.level = level;
			float num2 = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		statData.level = level;
		float num4 = StatContainer.CalculateCR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float num5 = Math.Max(num - num4 + 1E-06f, 0f);
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	public static float MaxMastery(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		return StatStringManager.GetStatValueAsPercent(num, isPercent);
	}

	public static string MaxMasteryString(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			// A nudge is added back after flooring, so the shown value may carry a tiny fractional
			// part if the format does not round it away.
			num = UtilFunc.Floor(num) + 1E-06f;
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num);
		}
		num = num * 100f + 1E-06f;
		num = UtilFunc.Floor2(num);
		return string.Format("{0}%", num);
	}

	public static string PlusMasteryString(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			float num2 = StatContainer.GetBaseMastery(statData, null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		float num4 = StatContainer.GetBaseMastery(statData, null) * 100f + 1E-06f;
		float num5 = Math.Max(num - num4 + 1E-06f, 0f);
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	public static string PlusMasteryString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float num = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			statData.level = level;
			float num2 = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		statData.level = level;
		float num4 = StatContainer.CalculateMastery(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float num5 = Math.Max(num - num4 + 1E-06f, 0f);
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	public static string MaxCoopPowerString(CreatureData creatureData)
	{
		// Grades are stored in reverse order against ScoreGradeType. For example, grade 0 maps to
		// enum value 4 and grade 4 maps to 0. A value outside this range gives null.
		return Enum.GetName(typeof(ScoreGradeType), 4 - creatureData.cooperationGrade);
	}

	public static int MaxMovingRange(ICharDataContainer statData)
	{
		int result = StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return result;
	}

	public static string MaxMovingRangeString(ICharDataContainer statData)
	{
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null));
	}

	public static string PlusMovingRangeString(ICharDataContainer statData)
	{
		int num = StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int num2 = StatContainer.GetBaseMovingRange(statData, null);
		int num3 = Mathf.Clamp(num - num2, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
	}

	public static string PlusMovingRangeString(ICharDataContainer statData, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		int num = StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		statData.level = level;
		int num2 = StatContainer.CalculateMovingRange(statData, null, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		int num3 = Mathf.Clamp(num - num2, 0, 2147483647);
		return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
	}

	public static string MaxGrowthString(CreatureData creatureData)
	{
		// The growth name is passed as the argument of the integer format string.
		return string.Format(StringTableManager.GetString(UIText.StatInteger), StringTableManager.GetString((GrowthType)creatureData.levelType));
	}

	public static float MaxHr(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return StatStringManager.GetStatValueAsPercent(num, isPercent);
	}

	public static string MaxHrString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxHr(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	public static string PlusHrString(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			float num2 = StatContainer.GetBaseHRAtLevel(statData, null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		float num4 = StatContainer.GetBaseHRAtLevel(statData, null) * 100f + 1E-06f;
		// The nudge is added after the clamp here, so a zero difference floors to 0 rather than
		// depending on a negative intermediate value.
		float num5 = Math.Max(num - num4, 0f) + 1E-06f;
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	public static string PlusHrString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float num = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			statData.level = level;
			float num2 = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		statData.level = level;
		float num4 = StatContainer.CalculateHR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float num5 = Math.Max(num - num4, 0f) + 1E-06f;
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	public static float MaxCar(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return StatStringManager.GetStatValueAsPercent(num, isPercent);
	}

	public static string MaxCarString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxCar(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	public static string PlusCarString(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			float num2 = StatContainer.GetBaseCARAtLevel(statData, null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		float num4 = StatContainer.GetBaseCARAtLevel(statData, null) * 100f + 1E-06f;
		float num5 = Math.Max(num - num4 + 1E-06f, 0f);
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	public static string PlusCarString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float num = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			statData.level = level;
			float num2 = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		statData.level = level;
		float num4 = StatContainer.CalculateCAR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float num5 = Math.Max(num - num4 + 1E-06f, 0f);
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	public static float MaxCadr(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null);
		return StatStringManager.GetStatValueAsPercent(num, isPercent);
	}

	public static string MaxCadrString(ICharDataContainer statData, bool isPercent = false)
	{
		float value = StatStringManager.MaxCadr(statData, isPercent);
		return StatStringManager.GetStatStringAsPercent(value, isPercent);
	}

	public static string PlusCadrString(ICharDataContainer statData, bool isPercent = false)
	{
		float num = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			float num2 = StatContainer.GetBaseCADRAtLevel(statData, null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		float num4 = StatContainer.GetBaseCADRAtLevel(statData, null) * 100f + 1E-06f;
		float num5 = Math.Max(num - num4 + 1E-06f, 0f);
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	public static string PlusCadrString(ICharDataContainer statData, bool isPercent, int pastLevel)
	{
		int level = statData.level;
		statData.level = pastLevel;
		float num = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			statData.level = level;
			float num2 = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 10000f + 1E-06f;
			float num3 = Math.Max(num - num2 + 1E-06f, 0f);
			num3 = UtilFunc.Floor(num3);
			return string.Format(StringTableManager.GetString(UIText.StatInteger), num3);
		}
		num = num * 100f + 1E-06f;
		statData.level = level;
		float num4 = StatContainer.CalculateCADR(statData, null, StatStringManager.GetCreatureBonusEffectContainer(statData), null) * 100f + 1E-06f;
		float num5 = Math.Max(num - num4 + 1E-06f, 0f);
		num5 = UtilFunc.Floor2(num5);
		return string.Format("{0}%", num5);
	}

	/// <summary>
	/// Returns null for any data that is not a CreatureDataContainer, so those stats leave out
	/// equipment extra-skill effects. A new container is built on every call.
	/// </summary>
	private static BonusEffectContainer GetCreatureBonusEffectContainer(ICharDataContainer statData)
	{
		CreatureDataContainer creatureDataContainer = statData as CreatureDataContainer;
		if (creatureDataContainer == null)
		{
			return null;
		}
		BonusEffectContainer bonusEffectContainer = new BonusEffectContainer(creatureDataContainer);
		bonusEffectContainer.PushEffects(creatureDataContainer.GetEquipmentExtraSkillIds());
		return bonusEffectContainer;
	}

	/// <summary>
	/// Integer mode floors value×10000 and percent mode floors value×100 to two decimals. For
	/// example, 0.1234 gives 1234 or 12.34. Negative results are clamped to 0.
	/// </summary>
	public static float GetStatValueAsPercent(float value, bool isPercent)
	{
		float num = value + 1E-06f;
		if (!isPercent)
		{
			num = num * 10000f + 1E-06f;
			num = UtilFunc.Floor(num);
		}
		else
		{
			num = num * 100f + 1E-06f;
			num = UtilFunc.Floor2(num);
		}
		return Mathf.Clamp(num, 0f, 3.40282347E+38f);
	}

	/// <summary>
	/// The value passed in should already be scaled by GetStatValueAsPercent with the same
	/// isPercent flag.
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
