/// <summary>
/// Attack on map objects from where the unit stands.
/// </summary>
public class AIStatePhaseFindAttackMapObject : AIStatePhaseFindAttackInPlace
{
	public AIStatePhaseFindAttackMapObject(int firstSkillIdx, int lastSkillIdx, int aggroRate, Camp mapObjectCamp)
		: base(firstSkillIdx, lastSkillIdx, aggroRate, mapObjectCamp)
	{
	}
}
