/// <summary>
/// Three occupation counters that are copied by value, since this is a struct.
/// </summary>
public struct OccupyProcess
{
	public int wholeOcuppyCount;

	public int opponentOccupyCount;

	public int playerOccupyCount;
}
