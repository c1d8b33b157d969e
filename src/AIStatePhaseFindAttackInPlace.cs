/// <summary>
/// Attack from where the unit stands, over a range of skills.
/// </summary>
public class AIStatePhaseFindAttackInPlace : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseFindAttackInPlace(int firstSkillIdx, int lastSkillIdx, int aggroRate, Camp camp)
		: base(firstSkillIdx, lastSkillIdx, aggroRate, false, false, false, camp)
	{
	}
}
