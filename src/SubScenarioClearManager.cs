public class SubScenarioClearManager
{
	public static SubScenarioClearManager instance;
}
