/// <summary>
/// A defending player unit's attack: the opponents and the one map object it is after.
/// </summary>
public class AIStatePhaseFindAttackDefensePlayer : AIStatePhaseFindSkillTarget
{
	private readonly Camp mapObjectCamp;
	private readonly MapObject targetMapObject;

	public AIStatePhaseFindAttackDefensePlayer(int skillIdx, int aggroRate, Camp opponentCamp, Camp mapObjectCamp, MapObject targetMapObject)
		: base(skillIdx, skillIdx, aggroRate, false, true, false, opponentCamp, mapObjectCamp)
	{
		this.mapObjectCamp = mapObjectCamp;
		this.targetMapObject = targetMapObject;
	}

	protected override bool IsTargetCandidate(CharactersAI ai, Character target)
	{
		return target.camp != mapObjectCamp || target == targetMapObject;
	}
}
