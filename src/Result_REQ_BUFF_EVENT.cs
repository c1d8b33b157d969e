using System.Collections.Generic;

/// <summary>
/// Reply to EVENT_BUFF_INFO. The request carries the version (idx) of the buff event list the
/// client keeps; when the server's is newer, is_update is set and the whole list comes with its
/// version, else the client goes on with its saved list.
/// </summary>
public class Result_REQ_BUFF_EVENT : ResultPacket
{
	public bool is_update;
	public int idx;
	public List<BuffEvent> buff_event_list = null;
}
