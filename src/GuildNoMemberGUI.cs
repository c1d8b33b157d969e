using UnityEngine;

/// <summary>
/// Guild window for a lord without a guild: first tab, search and first join buttons are the tutorial's targets.
/// </summary>
public class GuildNoMemberGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiFirstTabButton;

	[SerializeField]
	private UIButton uiSearchButton;

	[SerializeField]
	private UIButton uiFirstItemJoinButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.GuildTab1:
				target = uiFirstTabButton;
				break;
			case TutorialUIBtnPhase.GuildSearchMenu:
				target = uiSearchButton;
				break;
			case TutorialUIBtnPhase.GuildFirstItemAddButton:
				target = uiFirstItemJoinButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
