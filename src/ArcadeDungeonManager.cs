public class ArcadeDungeonManager
{
	public static ArcadeDungeonManager instance;
}
