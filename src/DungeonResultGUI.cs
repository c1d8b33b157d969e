using UnityEngine;

/// <summary>
/// Dungeon result window: its exit, restart, next dungeon and home buttons are the tutorial's targets.
/// </summary>
public class DungeonResultGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiExitButton;

	[SerializeField]
	private UIButton uiRestartButton;

	[SerializeField]
	private UIButton uiNextDungeonButton;

	[SerializeField]
	private UIButton uiHomeButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.Exit:
				target = uiExitButton;
				break;
			case TutorialUIBtnPhase.ReStart:
				target = uiRestartButton;
				break;
			case TutorialUIBtnPhase.NextDungeon:
				target = uiNextDungeonButton;
				break;
			case TutorialUIBtnPhase.HomeButtonToLobbyInResult:
				target = uiHomeButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
