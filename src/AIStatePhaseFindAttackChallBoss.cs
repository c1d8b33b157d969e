/// <summary>
/// A challenge boss's attack with one skill; the range flag lets it try every skill below too.
/// </summary>
public class AIStatePhaseFindAttackChallBoss : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseFindAttackChallBoss(int skillIdx, int aggroRate, bool isSkillRange, Camp camp, bool useportal)
		: base(skillIdx, isSkillRange ? 0 : skillIdx, aggroRate, false, true, useportal, camp)
	{
	}
}
