/// <summary>
/// The server's record of one guide sub quest of the player: its quest, the sub quest and the
/// GuideQuestSubState it stands in.
/// </summary>
public class LobbyQuestInfo
{
	public int quest_code;
	public int quest_code_sub;
	public short quest_state;
}
