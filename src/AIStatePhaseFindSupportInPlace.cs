/// <summary>
/// Support from where the unit stands, over a range of skills.
/// </summary>
public class AIStatePhaseFindSupportInPlace : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseFindSupportInPlace(int firstSkillIdx, int lastSkillIdx, Camp camp)
		: base(firstSkillIdx, lastSkillIdx, 0, true, false, false, camp)
	{
	}
}
