/// <summary>
/// Scene events sent through EventGenerator.
/// </summary>
public enum GameSceneEvent
{
	ChangeLanguageOnLobby,
	DungeonToLobby,
	INITED_GAME_SCENE,
}
