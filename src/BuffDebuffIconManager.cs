using System.Collections.Generic;

/// <summary>
/// Fills buff and debuff icons from a character's status effects for the windows that list them
/// outside the character's own HUD (the guild raid member list, the boss HUD), in the order the HUD
/// shows them.
/// </summary>
public static class BuffDebuffIconManager
{
	/// <summary>How many of the character's effects show an icon.</summary>
	public static int GetBuffTotalCount(Character character)
	{
		if (character == null || character.effects == null)
		{
			return 0;
		}
		return character.effects.GetEffectContinerCanShowBuffIcon().Count;
	}

	/// <summary>
	/// Shows on the icon the effect that follows the ones shown so far (the three running counts
	/// together); tells whether it was a buff (the player's kind) or a debuff (the monster's kind),
	/// neither for any other effect.
	/// </summary>
	public static void ShowBuffIcon(Character character, BuffDebuffIcon icon, int otherIndex, int buffIndex, int debuffIndex, out bool isPlayer, out bool isMonster)
	{
		isPlayer = false;
		isMonster = false;
		List<StatusEffect> effects = character.effects.GetEffectContinerCanShowBuffIcon();
		int index = otherIndex + buffIndex + debuffIndex;
		if (index >= effects.Count)
		{
			return;
		}
		StatusEffect effect = effects[index];
		isPlayer = effect.statusEffectData.IsBuff();
		isMonster = effect.statusEffectData.IsDebuff();
		icon.UpdateIconSkill(effect.statusEffectData, effect.remainTurnNum);
	}
}
