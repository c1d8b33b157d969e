using UnityEngine;

/// <summary>
/// The chat popup. While it is open on the guild tab, new guild chat counts as read.
/// </summary>
public class ChattingPopupGUI : WindowGUI
{
#pragma warning disable 649
	[SerializeField] private UIToggle uiGuildTab;
#pragma warning restore 649

	public bool IsReadGuildChat()
	{
		return isOpened && uiGuildTab.value;
	}
}
