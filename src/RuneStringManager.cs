using System.Text;

public class RuneStringManager
{
	/// <summary>
	/// Takes the name from the table entry for dataId and joins name, enchant text and state text;
	/// a rune named X with enchant 3 gives "X +3/15".
	/// </summary>
	public static string RuneNameWithGradeState(InventoryRuneData invenRuneData)
	{
		RuneTable data = RuneTableManager.GetData(invenRuneData.dataId);
		string fullName = string.Empty;
		string runeName = data.runeName;
		string stateText = RuneStringManager.RuneStateString(invenRuneData.data);
		if (Global.IsValidValue(stateText))
		{
			stateText = string.Format(" ({0})", stateText);
		}
		string enchantText = string.Empty;
		if (invenRuneData.isGradeUP())
		{
			// The plus sign appears only for a positive count: enchantCount 3 gives " +3/15", and
			// 0 gives " 0/15".
			enchantText += string.Format(" {0}{1}/{2}", (invenRuneData.enchantCount <= 0) ? string.Empty : "+", invenRuneData.enchantCount, 15);
		}
		fullName = string.Format("{0}{1}{2}", runeName, enchantText, stateText);
		return fullName;
	}

	/// <summary>
	/// Table-based variant: puts the colored quality string in front of the name and adds no
	/// enchant text.
	/// </summary>
	public static string RuneNameWithGradeState(RuneTable table)
	{
		string fullName = string.Empty;
		string runeName = table.runeName;
		string stateText = RuneStringManager.RuneStateString(table);
		if (Global.IsValidValue(stateText))
		{
			stateText = string.Format(" ({0})", stateText);
		}
		string runeGradeStringWithColor = StringTableManager.GetEquipQualityStringWithColor((EquipQuality)table.runeQuality, false);
		string enchantText = string.Empty;
		fullName = string.Format("{0}{1}{2}{3}", new object[]
		{
			runeGradeStringWithColor,
			runeName,
			enchantText,
			stateText
		});
		return fullName;
	}

	/// <summary>
	/// Returns an empty string for every table.
	/// </summary>
	public static string RuneStateString(RuneTable table)
	{
		return string.Empty;
	}

	/// <summary>
	/// Builds the base stat with 0 as the second argument and returns "StatName : value" for the
	/// index; index 9 and above, or a value of 0 or less, gives an empty string.
	/// </summary>
	public static string RuneStatInUnknown(RuneTable table, int index)
	{
		RuneBaseStat runeBaseStat = new RuneBaseStat();
		runeBaseStat.BuildBaseStat(table, 0);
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
		// Nine stat lines first, then four potential lines; only strings that Global.IsValidValue
		// accepts are added.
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

	/// <summary>
	/// Previews stats after additionalEnchantCount more enchants: each stat's gain is the
	/// difference between the enchant table rows for the current and the new count, added to the
	/// rune's current value. Example: an hp row of 100 now and 120 at the new count gives a gain of
	/// 20, so a rune with 500 hp shows 520.
	/// </summary>
	public static string RuneAllStatStringWithNextEnchant(InventoryRuneData invenRuneData, int additionalEnchantCount)
	{
		StringBuilder stringBuilder = new StringBuilder();
		RuneEnchantStat currentEnchantStat = RuneEnchantStatManager.GetDataAsKind(invenRuneData.data.runeSlot, invenRuneData.data.runeType, invenRuneData.enchantCount, invenRuneData.data.runeGrade);
		RuneEnchantStat nextEnchantStat = RuneEnchantStatManager.GetDataAsKind(invenRuneData.data.runeSlot, invenRuneData.data.runeType, invenRuneData.enchantCount + additionalEnchantCount, invenRuneData.data.runeGrade);
		for (int i = 0; i < 9; i++)
		{
			float gain = RuneStringManager.PredictionUpgradeRuneValue(currentEnchantStat, nextEnchantStat, i);
			if (!Global.IsInvalidValue(gain))
			{
				float statValue = invenRuneData.GetValueAtIndex(i);
				// Stats the rune does not have (value 0 or less) are left out even when the table
				// shows a gain.
				if (statValue > 0f)
				{
					statValue += gain;
					string valueText = DataFunc.ConvertEquipStatToString(i, statValue);
					string statLine = string.Format("{0} : {1}", StringTableManager.GetEquipStatName(i), valueText);
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append("\n");
					}
					stringBuilder.Append(statLine);
				}
			}
		}
		// Potential lines are not adjusted by the enchant preview.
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
	/// Returns -1 for an index outside 0 to 8, or when Global.IsInvalidValue flags the current
	/// row's value for that stat. When there is no row for the new count, the current value is used
	/// for both sides, so the gain is 0.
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
			float predicted = (predictionEnchantData != null) ? predictionEnchantData.hp : hp;
			return predicted - hp;
		}
		case 1:
		{
			if (Global.IsInvalidValue(currentEnchantData.ap))
			{
				return -1f;
			}
			float ap = currentEnchantData.ap;
			float predicted = (predictionEnchantData != null) ? predictionEnchantData.ap : ap;
			return predicted - ap;
		}
		case 2:
		{
			if (Global.IsInvalidValue(currentEnchantData.mastery))
			{
				return -1f;
			}
			float mastery = currentEnchantData.mastery;
			float predicted = (predictionEnchantData != null) ? predictionEnchantData.mastery : mastery;
			return predicted - mastery;
		}
		case 3:
		{
			if (Global.IsInvalidValue(currentEnchantData.cr))
			{
				return -1f;
			}
			float cr = currentEnchantData.cr;
			float predicted = (predictionEnchantData != null) ? predictionEnchantData.cr : cr;
			return predicted - cr;
		}
		case 4:
		{
			if (Global.IsInvalidValue(currentEnchantData.dr))
			{
				return -1f;
			}
			float dr = currentEnchantData.dr;
			float predicted = (predictionEnchantData != null) ? predictionEnchantData.dr : dr;
			return predicted - dr;
		}
		case 5:
		{
			if (Global.IsInvalidValue(currentEnchantData.dgr))
			{
				return -1f;
			}
			float dgr = currentEnchantData.dgr;
			float predicted = (predictionEnchantData != null) ? predictionEnchantData.dgr : dgr;
			return predicted - dgr;
		}
		case 6:
		{
			if (Global.IsInvalidValue(currentEnchantData.hr))
			{
				return -1f;
			}
			float hr = currentEnchantData.hr;
			float predicted = (predictionEnchantData != null) ? predictionEnchantData.hr : hr;
			return predicted - hr;
		}
		case 7:
		{
			if (Global.IsInvalidValue(currentEnchantData.car))
			{
				return -1f;
			}
			float car = currentEnchantData.car;
			float predicted = (predictionEnchantData != null) ? predictionEnchantData.car : car;
			return predicted - car;
		}
		case 8:
		{
			if (Global.IsInvalidValue(currentEnchantData.cadr))
			{
				return -1f;
			}
			float cadr = currentEnchantData.cadr;
			float predicted = (predictionEnchantData != null) ? predictionEnchantData.cadr : cadr;
			return predicted - cadr;
		}
		default:
			return -1f;
		}
	}
}
