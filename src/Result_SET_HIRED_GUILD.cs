/*
 * Game result extended with hired soldier info and nested equipment deck lists.
 */
using System.Collections.Generic;

public class Result_SET_HIRED_GUILD : Result_GAME_RESULT
{
	public GuildRaidHiredSoldierInfo guild_hired_soldier_info;
	public List<List<HiredSoldierEquip>> guild_hired_soldier_decks;
}
