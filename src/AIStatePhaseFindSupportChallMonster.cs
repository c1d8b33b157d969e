/// <summary>
/// A challenge monster's support search (as the common one).
/// </summary>
public class AIStatePhaseFindSupportChallMonster : AIStatePhaseFindSupport
{
	public AIStatePhaseFindSupportChallMonster(int skillIdx, bool useportal) : base(skillIdx, useportal)
	{
	}
}
