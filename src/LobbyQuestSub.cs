public class LobbyQuestSub
{
}
