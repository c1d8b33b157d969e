/// <summary>
/// Byte-backed skill targets; MaxNum (5) follows the five target kinds.
/// </summary>
public enum CrystalSkillTargetType : byte
{
	MonsterWithoutBoss,
	Party,
	Boss,
	MonsterAll,
	Caster,
	MaxNum
}
