/// <summary>
/// Byte enum of seven spawn move rules, None at 0 through IgnoreSkillItemTile at 6.
/// </summary>
public enum SpawnMoveType : byte
{
	None,
	IgnoreItem,
	IgnoreSkillTile,
	OnlyTarget,
	OnlyHasHealSkill,
	OccupySkillTilesForInfinity,
	IgnoreSkillItemTile
}
