/// <summary>
/// The part of the game running (GameApp.gameSceneType). The title is where the login chain runs,
/// so Login (and TITLE) name the same state as Title.
/// </summary>
public enum GameSceneType
{
	None,
	Init,
	Intro,
	Title,
	Login = Title,
	TITLE = Title,
	Loading,
	Lobby,
	Dungeon,
	PVP_MainLobby,
	lab,
}
