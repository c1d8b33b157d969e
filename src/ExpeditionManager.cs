public class ExpeditionManager
{
	public static ExpeditionManager instance;
}
