public class DungeonTicketManager
{
	public static DungeonTicketManager instance;
}
