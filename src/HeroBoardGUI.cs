/// <summary>
/// The board of one hero: its posts read, liked, reported, written and deleted through the hero
/// board requests.
/// </summary>
public class HeroBoardGUI : SingleBoardGUI
{
	/// <summary>
	/// Tells SingleBoardGUI which window this is: WindowType.HeroBoard.
	/// </summary>
	protected override WindowType windowType
	{
		get { return WindowType.HeroBoard; }
	}

	/// <summary>
	/// The text key for the input's default text on this board.
	/// </summary>
	protected override UIText inputDefaultText
	{
		get { return UIText.HeroBoardInputDefaultText; }
	}

	/// <summary>
	/// Each Send override passes its arguments unchanged to the hero board request for the same
	/// action, and nothing here waits for or handles a reply.
	/// </summary>
	protected override void SendRegisterBoardContent(string boardCode, string content)
	{
		NetworkManager.instance.SendRegisterHeroBoardContent(boardCode, content);
	}

	public override void SendReadBoardContents(string boardCode, long nextBoardContentId)
	{
		NetworkManager.instance.SendReadHeroBoardContents(boardCode, nextBoardContentId);
	}

	public override void SendLikeBoardContent(string boardCode, long boardContentId)
	{
		NetworkManager.instance.SendLikeHeroBoardContent(boardCode, boardContentId);
	}

	/// <summary>
	/// reportType is a BoardLike value and is forwarded as given.
	/// </summary>
	public override void SendReportBoardContent(string boardCode, long boardContentId, BoardLike reportType)
	{
		NetworkManager.instance.SendReportHeroBoardContent(boardCode, boardContentId, reportType);
	}

	public override void SendDeleteBoardContent(string boardCode, long boardContentId)
	{
		NetworkManager.instance.SendDeleteHeroBoardContent(boardCode, boardContentId);
	}
}
