/// <summary>
/// One buff event entry of GET_EVENT_BUFF_INFO; the client keeps the list but reads no field of it.
/// </summary>
public class EventBuffData
{
}
