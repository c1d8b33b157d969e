/// <summary>
/// A challenge boss's support search with its pattern skill.
/// </summary>
public class AIStatePhaseFindSupportChallBossMonster : AIStatePhaseFindSupport
{
	public AIStatePhaseFindSupportChallBossMonster(int skillIdx, bool useportal) : base(skillIdx, useportal)
	{
	}
}
