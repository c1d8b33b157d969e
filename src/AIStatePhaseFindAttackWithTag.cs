/// <summary>
/// Attack with one skill on the opponents and on the map objects that carry the given tag.
/// </summary>
public class AIStatePhaseFindAttackWithTag : AIStatePhaseFindSkillTarget
{
	private readonly Camp mapObjectCamp;
	private readonly string targetTag;

	public AIStatePhaseFindAttackWithTag(int skillIdx, int aggroRate, Camp opponentCamp, Camp mapObjectCamp, bool useportal, string targetTag)
		: base(skillIdx, skillIdx, aggroRate, false, true, useportal, opponentCamp, mapObjectCamp)
	{
		this.mapObjectCamp = mapObjectCamp;
		this.targetTag = targetTag;
	}

	protected override bool IsTargetCandidate(CharactersAI ai, Character target)
	{
		if (target.camp != mapObjectCamp)
		{
			return true;
		}
		return !string.IsNullOrEmpty(targetTag) && target.gametag.IsEqualTagName(targetTag);
	}
}
