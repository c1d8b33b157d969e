/// <summary>
/// Attack with one skill on a camp, moving when needed.
/// </summary>
public class AIStatePhaseFindAttack : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseFindAttack(int skillIdx, int aggroRate, Camp camp, bool useportal)
		: base(skillIdx, skillIdx, aggroRate, false, true, useportal, camp)
	{
	}
}
