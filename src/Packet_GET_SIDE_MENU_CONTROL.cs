/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_SIDE_MENU_CONTROL.
/// </summary>
public class Packet_GET_SIDE_MENU_CONTROL : PacketAuth
{
	public Packet_GET_SIDE_MENU_CONTROL()
	{
		CMD = PACKET_CMD.GET_SIDE_MENU_CONTROL;
	}
}
