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
