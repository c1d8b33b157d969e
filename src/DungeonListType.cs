/// <summary>
/// Byte-backed dungeon list kinds from Normal 0 to GuildRaid 3.
/// </summary>
public enum DungeonListType : byte
{
	Normal,
	Dimention,
	InfinityDungeon,
	GuildRaid
}
