/// <summary>
/// Semi-auto: the player picked the target; attack it with the given skill, moving when needed.
/// </summary>
public class AIStatePhaseSemiAutoTakeAttack : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseSemiAutoTakeAttack(int skillIdx, int aggroRate, Camp camp, Character appointedTarget, bool useportal)
		: base(skillIdx, skillIdx, aggroRate, false, true, useportal, camp)
	{
		this.appointedTarget = appointedTarget;
	}
}
