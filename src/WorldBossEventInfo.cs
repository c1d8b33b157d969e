/// <summary>An event the ship met on its voyage, with its table row.</summary>
public class WorldBossEventInfo
{
	public int cycleNo { get; private set; }
	public int eventNo { get; private set; }
	public int eventState { get; private set; }
	public WorldBossEventData data { get; private set; }

	public WorldBossEventInfo(WorldBossPacketStructure.EventInfo info)
	{
		cycleNo = info.cycle_no;
		eventNo = info.event_no;
		eventState = info.event_state;
		data = WorldBossEventDataManager.GetData(info.event_id);
	}
}
