using System.Collections.Generic;

/// <summary>
/// The posts of the dungeon boards (one board per dungeon code) as the board replies bring them:
/// a read fills or extends a board with its best and ordinary posts, a like or a report updates the
/// posts it returns wherever they are shown.
/// </summary>
public class DungeonBoardManager : BoardContentBaseManager
{
	private static readonly DungeonBoardManager _instance = new DungeonBoardManager();
	public static DungeonBoardManager instance
	{
		get { return _instance; }
	}

	/// <summary>The posts the server sends in a page of a board.</summary>
	private const int BoardPageSize = 20;

	/// <summary>The boards read so far.</summary>
	private readonly HashSet<string> _boardCodes = new HashSet<string>();

	private DungeonBoardManager()
	{
	}

	/// <summary>
	/// A page of a board: a first page replaces what the board held, a further one (isAppend) adds
	/// to it. The oldest post of a full page is where the next page starts; a page of fewer posts
	/// ends the board.
	/// </summary>
	public void SetContents(string boardCode, List<BoardContents> bestContents, List<BoardContents> contents, bool isAppend)
	{
		_boardCodes.Add(boardCode);
		if (isAppend == false)
		{
			Clear(boardCode);
		}
		if (bestContents != null)
		{
			foreach (BoardContents raw in bestContents)
			{
				AddBoardContent(boardCode, new BoardBaseContent(raw, true));
			}
		}
		long nextBoardContentId = -1;
		if (contents != null)
		{
			foreach (BoardContents raw in contents)
			{
				AddBoardContent(boardCode, new BoardBaseContent(raw, false));
				if (nextBoardContentId == -1 || raw.idx < nextBoardContentId)
				{
					nextBoardContentId = raw.idx;
				}
			}
		}
		SetNextBoardContentId(boardCode, contents != null && contents.Count >= BoardPageSize ? nextBoardContentId : -1);
		SortAndDistinct(boardCode);
	}

	/// <summary>The posts a like or a report returned, updated on every board that shows them.</summary>
	public void UpdateContents(List<BoardContents> contents)
	{
		if (contents == null)
		{
			return;
		}
		foreach (BoardContents raw in contents)
		{
			foreach (string boardCode in _boardCodes)
			{
				foreach (BoardBaseContent content in FindBoardContents(boardCode, raw.idx))
				{
					content.Update(raw, content.isBestContent);
				}
			}
		}
	}
}
