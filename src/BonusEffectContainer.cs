using System.Collections.Generic;

/// <summary>
/// The effects a creature gains outside battle from its extra skills (equipment and soul gear
/// sets), so lobby stat views count them like the battle's passive effects. Only effects whose
/// precondition the creature meets are kept.
/// </summary>
public class BonusEffectContainer
{
	private readonly CreatureDataContainer creatureData;
	private readonly List<SkillEffectTable> effects = new List<SkillEffectTable>();
	private readonly List<byte> effectLevels = new List<byte>();

	public BonusEffectContainer(CreatureDataContainer creatureData)
	{
		this.creatureData = creatureData;
	}

	/// <summary>
	/// Adds every effect of the given skills; unknown skill ids and effects whose precondition
	/// fails for the creature are skipped.
	/// </summary>
	public void PushEffects(List<int> skillIds)
	{
		if (skillIds == null)
		{
			return;
		}

		foreach (int skillId in skillIds)
		{
			SkillData skillData = SkillDataManager.GetData(skillId);
			if (skillData == null)
			{
				continue;
			}

			Skill skill = new Skill(null, skillData, -1, SkillFromType.Equipment);
			byte level = creatureData.skillLevel(skillId);
			foreach (SkillEffectTable effect in skill.effectData)
			{
				if (effect == null)
				{
					continue;
				}

				if (!GameRule.IsPreconditionPassedForBonusEffect(creatureData, (EffectConditionType)effect.precondition, effect.preconValue2))
				{
					continue;
				}

				effects.Add(effect);
				effectLevels.Add(level);
			}
		}
	}

	/// <summary>
	/// The sum of the final values of every kept effect of the given type at its skill's level.
	/// </summary>
	public float GetSumOfAllTakableEffectValues(SkillEffectType effectType)
	{
		float sum = 0f;
		for (int i = 0; i < effects.Count; i++)
		{
			if (effects[i].IsEqual(effectType))
			{
				sum += effects[i].finalEffectValue(effectLevels[i]);
			}
		}

		return sum;
	}
}
