using UnityEngine;

/// <summary>
/// Hero potential page: the potential-up buttons are the tutorial's targets.
/// </summary>
public class HeroInfoPotentialUPGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiPotentialUpButton;

	[SerializeField]
	private UIButton uiPotentialUpOnceButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.PotentialUPButton:
				target = uiPotentialUpButton;
				break;
			case TutorialUIBtnPhase.PotentialUpOnceButton:
				target = uiPotentialUpOnceButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
