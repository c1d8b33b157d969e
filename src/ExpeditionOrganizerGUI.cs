using UnityEngine;

/// <summary>
/// Expedition organizer: hero pick, mercenary and start buttons are the tutorial's targets.
/// </summary>
public class ExpeditionOrganizerGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiSelectHeroButton;

	[SerializeField]
	private UIButton uiMercenaryButton;

	[SerializeField]
	private UIButton uiStartButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.ExpeditionEnterSelectHero:
				target = uiSelectHeroButton;
				break;
			case TutorialUIBtnPhase.ExpeditionSelectBerna:
				target = uiMercenaryButton;
				break;
			case TutorialUIBtnPhase.ExpeditionStart:
				target = uiStartButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
