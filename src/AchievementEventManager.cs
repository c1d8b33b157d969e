public class AchievementEventManager
{
	public static AchievementEventManager instance;
}
