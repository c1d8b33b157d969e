/*
 * Result pairing hired soldier info with nested lists of soldier equipment decks.
 */
using System.Collections.Generic;

public class Result_GET_HIRED_GUILD_DECK : ResultPacket
{
	public GuildRaidHiredSoldierInfo guild_hired_soldier_info;
	public List<List<HiredSoldierEquip>> guild_hired_soldier_decks;
}
