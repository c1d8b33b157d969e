using System.Collections.Generic;

public class Packet_INFINITY_START_GAME_2ND : PacketAuth
{
	public string dg_code;
	public long friend_idx;
	public int yymm;
	public int dg_key;
	public List<int> buff_event_no;
	public List<long> attack_team;

	public Packet_INFINITY_START_GAME_2ND()
	{
		CMD = PACKET_CMD.INFINITY_START_GAME_2ND;
	}
}
