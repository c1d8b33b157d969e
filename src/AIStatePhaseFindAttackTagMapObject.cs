/// <summary>
/// Attack with one skill on the map objects tagged as the spawner's move target.
/// </summary>
public class AIStatePhaseFindAttackTagMapObject : AIStatePhaseFindSkillTarget
{
	/// <summary>
	/// Uses a single skill: the first and last skill index are both skillIdx.
	/// </summary>
	public AIStatePhaseFindAttackTagMapObject(int skillIdx, int aggroRate, Camp mapObjectCamp, bool useportal)
		: this(skillIdx, skillIdx, aggroRate, mapObjectCamp, useportal)
	{
	}

	/// <summary>
	/// Passes false, true, the portal flag and the map object camp to the base constructor, as its
	/// signature takes them.
	/// </summary>
	protected AIStatePhaseFindAttackTagMapObject(int firstSkillIdx, int lastSkillIdx, int aggroRate, Camp mapObjectCamp, bool useportal)
		: base(firstSkillIdx, lastSkillIdx, aggroRate, false, true, useportal, mapObjectCamp)
	{
	}

	protected override bool IsTargetCandidate(CharactersAI ai, Character target)
	{
		SpawnContainerAdditionalData spawn = ai.owner.specialspawn;
		// With no special spawn, no state data or an empty move target tag, every character is a
		// candidate.
		if (spawn == null || spawn.aIStateDataType == null || string.IsNullOrEmpty(spawn.aIStateDataType.moveToTargetTag))
		{
			return true;
		}
		// Otherwise only a character whose game tag matches the spawn's move target tag is a
		// candidate.
		return target.gametag.IsEqualTagName(spawn.aIStateDataType.moveToTargetTag);
	}
}
