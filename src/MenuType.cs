/// <summary>
/// Lobby menus a top info bar returns to or names.
/// </summary>
public enum MenuType
{
	Lobby,
	WorldMap,
	Shop,
	NormalShop,
	GachaShop,
	PVPLobby,
	PVPMain,
	BattleArena,
	DailyDungeon,
	InfinityDungeon,
	DefenseList,
	GuildLobby,
	GuildManager,
	GuildRaid,
	Laboratory,
	GrowStrongWayMenu,
}
