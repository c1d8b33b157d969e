using UnityEngine;

/// <summary>
/// World lobby: the content buttons are the tutorial's targets.
/// </summary>
public class WorldLobbyGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiLostIslandButton;

	[SerializeField]
	private UIButton uiNeptisEventDungeonButton;

	[SerializeField]
	private UIButton uiWorldConquerButton;

	[SerializeField]
	private UIButton uiTowerOfDawnButton;

	[SerializeField]
	private UIButton uiLibraryInTheSkyButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.LostIslandButton:
				target = uiLostIslandButton;
				break;
			case TutorialUIBtnPhase.NeptisEventDungeonButton:
				target = uiNeptisEventDungeonButton;
				break;
			case TutorialUIBtnPhase.WorldConquerButton:
				target = uiWorldConquerButton;
				break;
			case TutorialUIBtnPhase.TowerOfDawnButton:
				target = uiTowerOfDawnButton;
				break;
			case TutorialUIBtnPhase.LibraryIntheSky:
				target = uiLibraryInTheSkyButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
