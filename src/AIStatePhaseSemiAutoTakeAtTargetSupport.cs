/// <summary>
/// Semi-auto: the player picked the ally; support it with the given skill, moving when needed.
/// </summary>
public class AIStatePhaseSemiAutoTakeAtTargetSupport : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseSemiAutoTakeAtTargetSupport(int skillIdx, Camp camp, Character appointedTarget, bool useportal)
		: base(skillIdx, skillIdx, 0, true, true, useportal, camp)
	{
		this.appointedTarget = appointedTarget;
	}
}
