/// <summary>
/// The leading creature of a PvP ranking row (RankingList.honour_info): its instance, table code
/// in hex, level and grade, as a CreatureInfo carries them.
/// </summary>
public class HonourInfo
{
	public long crs_idx;
	public string crs_code;
	public byte crs_level;
	public byte grade;
}
