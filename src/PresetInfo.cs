using System.Collections.Generic;

public class PresetInfo
{
	public long[] preset_team;
	public int preset_no;
	public List<List<HiredSoldierEquip>> preset_deck;
}
