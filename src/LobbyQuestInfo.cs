public class LobbyQuestInfo
{
}
