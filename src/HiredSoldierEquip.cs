/// <summary>
/// One saved equipment or rune of a team deck: the member it belongs to (deck_no), the slot it
/// sits in (slot_no) and the item's instance id.
/// </summary>
public class HiredSoldierEquip
{
	public int deck_no;
	public int slot_no;
	public long equip_idx;
}
