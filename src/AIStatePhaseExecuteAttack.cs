/// <summary>
/// Casts the chosen skill on the chosen target, when it still reaches it.
/// </summary>
public class AIStatePhaseExecuteAttack : AIStatePhase
{
	public override bool Execute(CharactersAI ai)
	{
		if (!ai.IsUsingSkillTarget())
		{
			return false;
		}
		return ai.ExecuteTakingSkill();
	}
}
