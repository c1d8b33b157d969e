public class GuideQuestManager
{
	public static GuideQuestManager instance;
}
