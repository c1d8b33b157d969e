/*
 * Skill level-up result returning items, updated ship info and trophy updates.
 */
using System.Collections.Generic;

public class Result_WORLDBOSS_SHIP_SKILL_LEVELUP : ResultPacket
{	
	public List<ItemInfo> items = null;
	public WorldBossPacketStructure.ShipInfo ship_info = null;
	public int[] trophy_update_arr = null;
}
