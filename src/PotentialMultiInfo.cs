/// <summary>
/// Ten rolled potentials of one slot, waiting for the player's pick: the creature, the roll's id
/// (sent back with the pick) and the ten codes.
/// </summary>
public class PotentialMultiInfo
{
	public long crs_idx;
	public long potential_multi_idx;
	public int pt_no;
	public int pt_phase;
	public int pt_level;
	public int pt_code1;
	public int pt_code2;
	public int pt_code3;
	public int pt_code4;
	public int pt_code5;
	public int pt_code6;
	public int pt_code7;
	public int pt_code8;
	public int pt_code9;
	public int pt_code10;
}
