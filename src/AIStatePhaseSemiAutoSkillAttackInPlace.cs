/// <summary>
/// Semi-auto: the player picked the tile; attack from it with the given skill.
/// </summary>
public class AIStatePhaseSemiAutoSkillAttackInPlace : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseSemiAutoSkillAttackInPlace(int skillIdx, int aggroRate, GameMapTile castTile, Camp camp)
		: base(skillIdx, skillIdx, aggroRate, false, false, false, camp)
	{
		this.castTile = castTile;
	}
}
