/// <summary>
/// Result holding one EventCoin object, left null unless set.
/// </summary>
public class Result_GET_EVENT_COIN_INFO: ResultPacket
{
	public EventCoin event_coin;
}
