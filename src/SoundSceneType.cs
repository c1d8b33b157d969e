/// <summary>
/// Byte enum of 23 scene kinds numbered 0 to 22 in declaration order; None is last at 23, so a
/// zeroed field reads Title rather than None.
/// </summary>
public enum SoundSceneType : byte
{
	Title,
	Lobby,
	WorldMap,
	DungeonBattle,
	DungeonStart,
	DungeonEnd,
	MissionFail,
	MissionSuccess,
	CollectionMeneu,
	Intro,
	Ending,
	WorldMapInfinity,
	GuildLobby,
	GuildRaid,
	Defense,
	Epilogue,
	ArcadeDungeon,
	SceneByFileName,
	NightmareLobby,
	WorldBossLobbyPreparation,
	WorldBossLobbyBattle,
	WorldBossBattle,
	WorldBossLobbyRowing,
	None
}
