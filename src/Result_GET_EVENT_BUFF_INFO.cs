/*
 * Result with event buff entries, a buff update flag and an index.
 */
using System.Collections.Generic;

public class Result_GET_EVENT_BUFF_INFO : ResultPacket
{
	public List<EventBuffData>	event_buff_list;
	public bool is_update_buff = false;
	public int idx = 0;
}
