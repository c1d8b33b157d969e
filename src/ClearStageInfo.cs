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
	/// A clear of the dungeon made on the client; its code is written in hex like the server's.
	/// </summary>
	public ClearStageInfo(int dungeonId)
	{
		dg_code = dungeonId.ToString("X");
	}
}
