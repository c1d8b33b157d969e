public class AchievementManager
{
	public static AchievementManager instance;
}
