/// <summary>
/// A boss's attack on the tagged map objects with every skill from the given one down.
/// </summary>
public class AIStatePhaseFindAttackBossTagMapObject : AIStatePhaseFindAttackTagMapObject
{
	public AIStatePhaseFindAttackBossTagMapObject(int firstSkillIdx, int aggroRate, Camp mapObjectCamp, bool useportal)
		: base(firstSkillIdx, 0, aggroRate, mapObjectCamp, useportal)
	{
	}
}
