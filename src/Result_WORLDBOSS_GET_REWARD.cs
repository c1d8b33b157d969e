/*
 * Carries lord_info, items and trophy_update_arr, all set to null by default.
 */
using System.Collections.Generic;

public class Result_WORLDBOSS_GET_REWARD : ResultPacket
{
	public LordInfo lord_info = null;
	public List<ItemInfo> items = null;
	public int[] trophy_update_arr = null;
}
