using UnityEngine;

/// <summary>
/// Soul gear window: weapon check box, examine and summon buttons are the tutorial's targets.
/// </summary>
public class SoulGearGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiWeaponCheckBox;

	[SerializeField]
	private UIButton uiExamineButton;

	[SerializeField]
	private UIButton uiSummonButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.SoulGearWeaponeCheckBox:
				target = uiWeaponCheckBox;
				break;
			case TutorialUIBtnPhase.SoulGearExaminButton:
				target = uiExamineButton;
				break;
			case TutorialUIBtnPhase.SoulGearSummonButton:
				target = uiSummonButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
