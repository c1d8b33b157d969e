/// <summary>
/// Byte enum of seven spawn kinds at 0 to 6; None is last at 7, not the zero default.
/// </summary>
public enum SpawnType : byte
{
	NormalOptionType,
	MoveTelport,
	SpecialChallengeType,
	InfinityDungeonType,
	GuildRaidtype,
	DefenseType,
	WorldBossRaidType,
	None
}
