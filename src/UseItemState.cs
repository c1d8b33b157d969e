/// <summary>
/// A map item casting its selected item skill on the tile of the member who took it.
/// </summary>
public class UseItemState : AttackState
{
	public override void Awake(params object[] parameters)
	{
		GameMapTile tile = (parameters != null && parameters.Length >= 1) ? parameters[0] as GameMapTile : null;

		base.Awake(tile, this.owner.skills.currentSkill, SkillAttackType.Normal);
	}
}
