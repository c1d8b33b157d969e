using UnityEngine;

/// <summary>
/// A board of one thing (a dungeon, a hero): its posts on the window's first tab page, held by the
/// dungeon board manager, and the comment sent as a new post. A subclass names its window, its
/// input hint and the requests of its board.
/// </summary>
public abstract class SingleBoardGUI : BoardBaseGUI
{
	public override BoardContentBaseManager boardContentManager
	{
		get { return DungeonBoardManager.instance; }
	}

	protected abstract UIText inputDefaultText { get; }

	protected override void LocalizeDisplayText()
	{
		base.LocalizeDisplayText();
		uiCommentInput.mDefaultText = StringTableManager.GetString(inputDefaultText);
	}

	/// <summary>
	/// Opens the board of the code given (a dungeon's, a hero's, as its window's board button names it)
	/// on the first tab page.
	/// </summary>
	public void OpenBoard(string boardCode)
	{
		uiTabPages[0].SetTabPageData(this, boardCode);
		OpenWindow();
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
		SendRegisterBoardContent(uiTabPages[_selectedTabIndex].boardCode, uiCommentInput.value);
	}

	protected abstract void SendRegisterBoardContent(string boardCode, string content);
}
