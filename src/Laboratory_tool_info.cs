/// <summary>
/// The player's state of one laboratory tool as the server keeps it: which tool (1 collection,
/// 2 draw cuts, 3 receipt, 4 gene culture, as USE_LABORATORY numbers them), its level and
/// experience, the free and paid uses taken this period, and the seconds until its wait ends.
/// </summary>
public class Laboratory_tool_info
{
	public int tool_type;
	public int level;
	public int exp;
	public int use_count;
	public int cash_count;
	public int left_seconds;
}
