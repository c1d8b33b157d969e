using UnityEngine;

/// <summary>
/// Hero equipment page: the first equipment slot is the tutorial's target.
/// </summary>
public class HeroInfoEquipmentGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiFirstItemBox;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.EquipSelectFirstItemBox:
				target = uiFirstItemBox;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
