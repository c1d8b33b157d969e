using UnityEngine;

/// <summary>
/// The board of one hero: its posts on the window's tab page, read, liked, reported and
/// deleted through the hero board requests, and the comment sent as a new post.
/// </summary>
public class HeroBoardGUI : BoardBaseGUI
{
	public override BoardContentBaseManager boardContentManager
	{
		get { return DungeonBoardManager.instance; }
	}

	protected override WindowType windowType
	{
		get { return WindowType.HeroBoard; }
	}

	protected override void LocalizeDisplayText()
	{
		base.LocalizeDisplayText();
		uiCommentInput.mDefaultText = StringTableManager.GetString(UIText.HeroBoardInputDefaultText);
	}

	/// <summary>
	/// Shows the tab page once its opener has given it the board (BoardTabPage.SetTabPageData).
	/// </summary>
	protected override void InitUI()
	{
		base.InitUI();
		if (string.IsNullOrEmpty(uiTabPages[0].boardCode))
			return;

		uiTabButton[0].gameObject.SetActive(true);
		SelectTab(0);
	}

	protected override void OnCommentSendButtonPressed(GameObject go)
	{
		if (_selectedTabIndex < 0 || _selectedTabIndex >= uiTabPages.Length || uiCommentSendButton.state != ButtonState.On)
			return;

		base.OnCommentSendButtonPressed(go);
		NetworkManager.instance.SendRegisterHeroBoardContent(uiTabPages[_selectedTabIndex].boardCode, uiCommentInput.value);
	}

	public override void SendReadBoardContents(string boardCode, long nextBoardContentId)
	{
		NetworkManager.instance.SendReadHeroBoardContents(boardCode, nextBoardContentId);
	}

	public override void SendLikeBoardContent(string boardCode, long boardContentId)
	{
		NetworkManager.instance.SendLikeHeroBoardContent(boardCode, boardContentId);
	}

	public override void SendReportBoardContent(string boardCode, long boardContentId, BoardLike reportType)
	{
		NetworkManager.instance.SendReportHeroBoardContent(boardCode, boardContentId, reportType);
	}

	public override void SendDeleteBoardContent(string boardCode, long boardContentId)
	{
		NetworkManager.instance.SendDeleteHeroBoardContent(boardCode, boardContentId);
	}
}
