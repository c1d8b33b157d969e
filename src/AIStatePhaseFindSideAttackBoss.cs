/// <summary>
/// The sideways attack of a boss, with every skill from the given one down.
/// </summary>
public class AIStatePhaseFindSideAttackBoss : AIStatePhaseFindSideAttackNormal
{
	public AIStatePhaseFindSideAttackBoss(int firstSkillIdx, int aggroRate, ChangeAIType changeAiType, Camp camp, bool useportal)
		: base(firstSkillIdx, 0, aggroRate, changeAiType, camp, useportal)
	{
	}
}
