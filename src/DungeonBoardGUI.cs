/// <summary>
/// The board of one dungeon: its posts read, liked, reported, written and deleted through the dungeon
/// board requests.
/// </summary>
public class DungeonBoardGUI : SingleBoardGUI
{
	/// <summary>
	/// Tells the base board which window this is, and the property below gives the text that fills
	/// its empty input.
	/// </summary>
	protected override WindowType windowType
	{
		get { return WindowType.DungeonBoard; }
	}

	protected override UIText inputDefaultText
	{
		get { return UIText.DungeonBoardInputDefaultText; }
	}

	/// <summary>
	/// Each Send method here passes its arguments unchanged to the matching dungeon board request
	/// on NetworkManager, and this class adds no other logic.
	/// </summary>
	protected override void SendRegisterBoardContent(string boardCode, string content)
	{
		NetworkManager.instance.SendRegisterDungeonBoardContent(boardCode, content);
	}

	public override void SendReadBoardContents(string boardCode, long nextBoardContentId)
	{
		NetworkManager.instance.SendReadDungeonBoardContents(boardCode, nextBoardContentId);
	}

	public override void SendLikeBoardContent(string boardCode, long boardContentId)
	{
		NetworkManager.instance.SendLikeDungeonBoardContent(boardCode, boardContentId);
	}

	/// <summary>
	/// The kind of report travels as a BoardLike value, because that is the type the base signature
	/// takes.
	/// </summary>
	public override void SendReportBoardContent(string boardCode, long boardContentId, BoardLike reportType)
	{
		NetworkManager.instance.SendReportDungeonBoardContent(boardCode, boardContentId, reportType);
	}

	public override void SendDeleteBoardContent(string boardCode, long boardContentId)
	{
		NetworkManager.instance.SendDeleteDungeonBoardContent(boardCode, boardContentId);
	}
}
