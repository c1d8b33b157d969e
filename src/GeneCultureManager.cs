public class GeneCultureManager
{
	public static GeneCultureManager instance;
}
