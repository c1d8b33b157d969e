public class ClearStageInfo
{
	public string dg_code;
	public int score_type;
	public int score;
	public int clear_cnt;

	public ClearStageInfo()
	{
	}

	/// <summary>
	/// The clear of a dungeon, named by its id in hex as the server writes dg_code.
	/// </summary>
	public ClearStageInfo(int dungeonId)
	{
		dg_code = dungeonId.ToString("X");
	}
}
