public class DimensionBreakManager
{
	public static DimensionBreakManager instance;
}
