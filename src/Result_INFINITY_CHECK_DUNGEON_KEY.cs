/// <summary>
/// The key check reply carries only the infinity season, in yymm.
/// </summary>
public class Result_INFINITY_CHECK_DUNGEON_KEY: ResultPacket
{
	public int yymm = 0;	// 인피니티 던전 시즌
}
