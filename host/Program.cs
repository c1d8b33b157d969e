// The start: does Unity's part for the game's scripts. Filled as the start's chain comes into the build.
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
