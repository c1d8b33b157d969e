/*
 * A guild's record of counts, state, texts, emblem parts and master; an unset reg_date stays
 * DateTime.MinValue.
 */
using System;

public class GuildInfo
{
	public int guild_count;
	public int guild_max_count;
	public int guild_state;
	public string guild_name;
	public string guild_notice;
	public string guild_intro;
	public long guild_idx;
	public DateTime reg_date;
	public int guild_emblem_panel;
	public int guild_emblem_logo;
	public string guild_master_name;
	public long guild_master_lord_idx;
}
