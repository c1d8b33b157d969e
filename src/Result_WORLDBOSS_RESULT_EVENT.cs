/*
 * Result with lord info, an item list, world boss event info and trophy updates.
 */
using System.Collections.Generic;

public class Result_WORLDBOSS_RESULT_EVENT : ResultPacket
{
	public LordInfo lord_info = null;
	public List<ItemInfo> items = null;
	public WorldBossPacketStructure.EventInfo[]	event_info = null;		//이벤트 정보
	public int[] trophy_update_arr = null;

}
