/// <summary>
/// A player unit's automatic attack (the AI's own skips apply).
/// </summary>
public class AIStatePhaseFindAttackPlayer : AIStatePhaseFindAttack
{
	public AIStatePhaseFindAttackPlayer(int skillIdx, int aggroRate, Camp camp, bool useportal)
		: base(skillIdx, aggroRate, camp, useportal)
	{
	}
}
