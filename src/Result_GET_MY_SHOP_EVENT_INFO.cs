/// <summary>
/// Result with a first-event flag and the lord shop event object.
/// </summary>
public class Result_GET_MY_SHOP_EVENT_INFO : ResultPacket 
{

	public bool 			first_event = false;
	public LordShopEvent 	lord_shop_event = null;	
}
