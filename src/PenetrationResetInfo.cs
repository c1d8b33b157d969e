/// <summary>
/// Holds two plain ints, potion_count and left_seconds, with no logic.
/// </summary>
public class PenetrationResetInfo
{
	public int potion_count;
	public int left_seconds;
}
