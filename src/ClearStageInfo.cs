public class ClearStageInfo
{
	public string dg_code;
	public int score_type;
	public int score;
	public int clear_cnt;
}
