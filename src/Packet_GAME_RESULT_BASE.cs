/// <summary>
/// Result base whose clear_stage starts non-null; it sets no CMD, leaving that to subclasses.
/// </summary>
public class Packet_GAME_RESULT_BASE : PacketAuth
{
	public ClearStageInfo clear_stage = new ClearStageInfo();
}
