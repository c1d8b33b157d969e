/// <summary>
/// A boss's attack: every skill from the given one down, moving when needed.
/// </summary>
public class AIStatePhaseFindAttackBoss : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseFindAttackBoss(int firstSkillIdx, int aggroRate, Camp camp, bool useportal)
		: base(firstSkillIdx, 0, aggroRate, false, true, useportal, camp)
	{
	}
}
