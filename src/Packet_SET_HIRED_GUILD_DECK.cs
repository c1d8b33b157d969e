/*
 * Carries crs_idx and a System.DayOfWeek value under CMD SET_HIRED_GUILD_DECK.
 */
using System;

public class Packet_SET_HIRED_GUILD_DECK : PacketAuth
{
	public long crs_idx;
	public DayOfWeek day_of_week;

	public Packet_SET_HIRED_GUILD_DECK()
	{
		CMD = PACKET_CMD.SET_HIRED_GUILD_DECK;
	}
}
