/// <summary>
/// Byte enum of seven target scopes, Caster at 0 through All at 6, numbered in declaration order.
/// </summary>
public enum SkillTargetType : byte
{
	Caster,
	Oppoenent,
	Party,
	PartyWithoutCaster,
	Tile,
	AllWithoutCaster,
	All
}
