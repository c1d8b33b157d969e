/// <summary>
/// Result with a use_reborn flag for a nightmare dungeon key check.
/// </summary>
public class Result_NIGHTMARE_CHECK_DUNGEON_KEY: ResultPacket
{
	public bool use_reborn = false;
}
