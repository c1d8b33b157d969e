/// <summary>
/// A defense monster's attack: the opponents and the tagged map object it defends against.
/// </summary>
public class AIStatePhaseFindAttackDefenseMonster : AIStatePhaseFindAttackWithTag
{
	public AIStatePhaseFindAttackDefenseMonster(int skillIdx, int aggroRate, Camp opponentCamp, Camp mapObjectCamp, bool useportal, string targetTag)
		: base(skillIdx, aggroRate, opponentCamp, mapObjectCamp, useportal, targetTag)
	{
	}
}
