/// <summary>
/// Packet tagged GET_EQUIP_BOOK carrying first_book_idx, last_book_idx and equip_book_length, all
/// long.
/// </summary>
public class Packet_GET_EQUIP_BOOK : PacketAuth
{
	public long first_book_idx;
	public long last_book_idx;
	public long equip_book_length;

	public Packet_GET_EQUIP_BOOK()
	{
		CMD = PACKET_CMD.GET_EQUIP_BOOK;
	}
}
