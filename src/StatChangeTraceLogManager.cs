public class StatChangeTraceLogManager
{
	public static StatChangeTraceLogManager instance;
}
