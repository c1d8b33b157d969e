using UnityEngine;

/// <summary>
/// Lord mastery panel: the hellfire skill-up button is the tutorial's target.
/// </summary>
public class LordInfoMasteryGUI : MonoBehaviour
{
	[SerializeField]
	private UIButton uiHellFireSkillUpButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.HellFire_SkillUP:
				target = uiHellFireSkillUpButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
