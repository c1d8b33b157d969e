/// <summary>
/// Semi-auto: the player picked the tile; support from it with the given skill.
/// </summary>
public class AIStatePhaseSemiAutoSkillSupportInPlace : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseSemiAutoSkillSupportInPlace(int skillIdx, GameMapTile castTile, Camp camp)
		: base(skillIdx, skillIdx, 0, true, false, false, camp)
	{
		this.castTile = castTile;
	}
}
