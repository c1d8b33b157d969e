/// <summary>
/// Result holding an array of world boss EventInfo structures.
/// </summary>
public class Result_WORLDBOSS_GET_EVENT: ResultPacket
{
	public WorldBossPacketStructure.EventInfo[]	event_info = null;		//이벤트 정보

}
