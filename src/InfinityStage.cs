/// <summary>
/// Infinity stage settings: codes, month, end turn, extra levels and the monsters' first turn.
/// </summary>
public class InfinityStage
{
	public string dg_code;
	public int stage_month;
	public string stage_id;
	public int end_turn;
	public int extra_level;
	public int extra_skill_level;
	public int monster_first_turn;
}
