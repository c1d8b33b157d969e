using System.Collections.Generic;

public class PresetInfo
{
	// A slot the server leaves out has no members (the preset managers fill their lists with these).
	public long[] preset_team = new long[0];
	public int preset_no;
	public List<List<HiredSoldierEquip>> preset_deck;
}
