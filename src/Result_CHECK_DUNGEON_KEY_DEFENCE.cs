/// <summary>
/// Result holding the wave count for a defence dungeon key check.
/// </summary>
public class Result_CHECK_DUNGEON_KEY_DEFENCE: ResultPacket
{
	public int wave_count;
}
