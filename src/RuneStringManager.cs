using System.Text;

public class RuneStringManager
{
	public static string RuneNameWithGradeState(InventoryRuneData invenRuneData)
	{
		RuneTable data = RuneTableManager.GetData(invenRuneData.dataId);
		string text = string.Empty;
		string text2 = data.runeName;
		string text3 = RuneStringManager.RuneStateString(invenRuneData.data);
		if (Global.IsValidValue(text3))
		{
			text3 = string.Format(" ({0})", text3);
		}
		string text4 = string.Empty;
		if (invenRuneData.isGradeUP())
		{
			// Shown as "+n/15"; the plus sign appears only when the enchant count is above zero.
			text4 += string.Format(" {0}{1}/{2}", (invenRuneData.enchantCount <= 0) ? string.Empty : "+", invenRuneData.enchantCount, 15);
		}
		text = string.Format("{0}{1}{2}", text2, text4, text3);
		return text;
	}

	public static string RuneNameWithGradeState(RuneTable table)
	{
		string text = string.Empty;
		string text2 = table.runeName;
		string text3 = RuneStringManager.RuneStateString(table);
		if (Global.IsValidValue(text3))
		{
			text3 = string.Format(" ({0})", text3);
		}
		// The table variant puts the quality text before the name and never adds an enchant count.
		string runeGradeStringWithColor = StringTableManager.GetEquipQualityStringWithColor((EquipQuality)table.runeQuality, false);
		string text4 = string.Empty;
		text = string.Format("{0}{1}{2}{3}", new object[]
		{
			runeGradeStringWithColor,
			text2,
			text4,
			text3
		});
		return text;
	}

	public static string RuneStateString(RuneTable table)
	{
		return string.Empty;
	}

	public static string RuneStatInUnknown(RuneTable table, int index)
	{
		RuneBaseStat runeBaseStat = new RuneBaseStat();
		// Built at enchant level 0, so this shows base values only.
		runeBaseStat.BuildBaseStat(table, 0);
		// Nine stat slots, numbered 0 to 8; higher indexes give empty text.
		if (index >= 9)
		{
			return string.Empty;
		}
		float valueAtIndex = runeBaseStat.GetValueAtIndex(index);
		if (valueAtIndex <= 0f)
		{
			return string.Empty;
		}
		string value = DataFunc.ConvertEquipStatToString(index, valueAtIndex);
		return string.Format("{0} : {1}", StringTableManager.GetEquipStatName(index), value);
	}

	public static string RuneAllStatString(InventoryRuneData invenBaseRuneData)
	{
		StringBuilder stringBuilder = new StringBuilder();
		// Nine stat lines come first, then four potential lines, joined by newlines with no
		// trailing newline.
		for (int i = 0; i < 9; i++)
		{
			string statStringAtIndex = invenBaseRuneData.GetStatStringAtIndex(i);
			if (Global.IsValidValue(statStringAtIndex))
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append("\n");
				}
				stringBuilder.Append(statStringAtIndex);
			}
		}
		for (int j = 0; j < 4; j++)
		{
			string potentialStringAtIndex = invenBaseRuneData.GetPotentialStringAtIndex(j);
			if (Global.IsValidValue(potentialStringAtIndex))
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append("\n");
				}
				stringBuilder.Append(potentialStringAtIndex);
			}
		}
		return stringBuilder.ToString();
	}

	public static string RuneAllStatStringWithNextEnchant(InventoryRuneData invenRuneData, int additionalEnchantCount)
	{
		StringBuilder stringBuilder = new StringBuilder();
		RuneEnchantStat dataAsKind = RuneEnchantStatManager.GetDataAsKind(invenRuneData.data.runeSlot, invenRuneData.data.runeType, invenRuneData.enchantCount, invenRuneData.data.runeGrade);
		// A missing row for the target level predicts a gain of zero, so the current value is
		// shown unchanged.
		RuneEnchantStat dataAsKind2 = RuneEnchantStatManager.GetDataAsKind(invenRuneData.data.runeSlot, invenRuneData.data.runeType, invenRuneData.enchantCount + additionalEnchantCount, invenRuneData.data.runeGrade);
		for (int i = 0; i < 9; i++)
		{
			float num = RuneStringManager.PredictionUpgradeRuneValue(dataAsKind, dataAsKind2, i);
			if (!Global.IsInvalidValue(num))
			{
				float num2 = invenRuneData.GetValueAtIndex(i);
				// Stats that are zero or below now stay hidden, even if the next level would raise
				// them.
				if (num2 > 0f)
				{
					num2 += num;
					string arg = DataFunc.ConvertEquipStatToString(i, num2);
					string str = string.Format("{0} : {1}", StringTableManager.GetEquipStatName(i), arg);
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append("\n");
					}
					stringBuilder.Append(str);
				}
			}
		}
		for (int j = 0; j < 4; j++)
		{
			string potentialStringAtIndex = invenRuneData.GetPotentialStringAtIndex(j);
			if (Global.IsValidValue(potentialStringAtIndex))
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append("\n");
				}
				stringBuilder.Append(potentialStringAtIndex);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns the stat gain from the current level to the target level, or -1 when the current
	/// stat or the index is not valid.
	/// </summary>
	private static float PredictionUpgradeRuneValue(RuneEnchantStat currentEnchantData, RuneEnchantStat predictionEnchantData, int statIndex)
	{
		switch (statIndex)
		{
		case 0:
		{
			if (Global.IsInvalidValue(currentEnchantData.hp))
			{
				return -1f;
			}
			float hp = currentEnchantData.hp;
			float num = (predictionEnchantData != null) ? predictionEnchantData.hp : hp;
			return num - hp;
		}
		case 1:
		{
			if (Global.IsInvalidValue(currentEnchantData.ap))
			{
				return -1f;
			}
			float ap = currentEnchantData.ap;
			float num2 = (predictionEnchantData != null) ? predictionEnchantData.ap : ap;
			return num2 - ap;
		}
		case 2:
		{
			if (Global.IsInvalidValue(currentEnchantData.mastery))
			{
				return -1f;
			}
			float mastery = currentEnchantData.mastery;
			float num3 = (predictionEnchantData != null) ? predictionEnchantData.mastery : mastery;
			return num3 - mastery;
		}
		case 3:
		{
			if (Global.IsInvalidValue(currentEnchantData.cr))
			{
				return -1f;
			}
			float cr = currentEnchantData.cr;
			float num4 = (predictionEnchantData != null) ? predictionEnchantData.cr : cr;
			return num4 - cr;
		}
		case 4:
		{
			if (Global.IsInvalidValue(currentEnchantData.dr))
			{
				return -1f;
			}
			float dr = currentEnchantData.dr;
			float num5 = (predictionEnchantData != null) ? predictionEnchantData.dr : dr;
			return num5 - dr;
		}
		case 5:
		{
			if (Global.IsInvalidValue(currentEnchantData.dgr))
			{
				return -1f;
			}
			float dgr = currentEnchantData.dgr;
			float num6 = (predictionEnchantData != null) ? predictionEnchantData.dgr : dgr;
			return num6 - dgr;
		}
		case 6:
		{
			if (Global.IsInvalidValue(currentEnchantData.hr))
			{
				return -1f;
			}
			float hr = currentEnchantData.hr;
			float num7 = (predictionEnchantData != null) ? predictionEnchantData.hr : hr;
			return num7 - hr;
		}
		case 7:
		{
			if (Global.IsInvalidValue(currentEnchantData.car))
			{
				return -1f;
			}
			float car = currentEnchantData.car;
			float num8 = (predictionEnchantData != null) ? predictionEnchantData.car : car;
			return num8 - car;
		}
		case 8:
		{
			if (Global.IsInvalidValue(currentEnchantData.cadr))
			{
				return -1f;
			}
			float cadr = currentEnchantData.cadr;
			float num9 = (predictionEnchantData != null) ? predictionEnchantData.cadr : cadr;
			return num9 - cadr;
		}
		default:
			return -1f;
		}
	}
}
