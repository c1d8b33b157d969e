/// <summary>
/// Byte enum of five tile kinds numbered 0 to 4; Max, at 5, equals the number of kinds before it.
/// </summary>
public enum SkillTargetTileType : byte
{
	EmptyTile,
	AttackTile,
	CastTile,
	Caster,
	Target,
	Max
}
