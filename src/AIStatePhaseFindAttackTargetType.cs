/// <summary>
/// A raid boss's scripted attack of this turn: the scripted skill on units of the scripted
/// combat type (any unit when none of that type is in reach).
/// </summary>
public class AIStatePhaseFindAttackTargetType : AIStatePhaseFindSkillTarget
{
	private readonly CombatType combatType;
	private bool anyCombatType;

	public AIStatePhaseFindAttackTargetType(GuildRaidActionAI action, Camp camp, bool useportal)
		: base(action.usingSkill, action.usingSkill, 0, false, true, useportal, camp)
	{
		combatType = action.combatType;
	}

	protected override bool IsTargetCandidate(CharactersAI ai, Character target)
	{
		return anyCombatType || target.data.combatType == combatType;
	}

	public override bool Execute(CharactersAI ai)
	{
		anyCombatType = false;
		if (base.Execute(ai))
		{
			return true;
		}
		anyCombatType = true;
		return base.Execute(ai);
	}
}
