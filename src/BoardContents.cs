/// <summary>
/// One post of a dungeon board as the server lists it.
/// </summary>
public class BoardContents
{
	public long idx;
	public long lord_idx;
	public string nick_name;
	public string content;
	public int like;
	public BoardState state;
}
