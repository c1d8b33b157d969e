/*
 * Result with crs_idx, a System.DayOfWeek value and one hired soldier deck.
 */
using System;
using System.Collections.Generic;

public class Result_SET_HIRED_GUILD_DECK : ResultPacket
{
	public long crs_idx;
	public DayOfWeek day_of_week;
	public List<HiredSoldierEquip> guild_hired_soldier_deck;
}
