using UnityEngine;

/// <summary>
/// Soul gear grade-up popup: commit and force buttons are the tutorial's targets.
/// </summary>
public class SoulGearGradeUpPopup : WindowGUI
{
	[SerializeField]
	private UIButton uiCommitButton;

	[SerializeField]
	private UIButton uiForceButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.SoulGearCommitButton:
				target = uiCommitButton;
				break;
			case TutorialUIBtnPhase.SoulGearForceButton:
				target = uiForceButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
