using UnityEngine;

/// <summary>
/// Defense dungeon list: the dragon lair button is the tutorial's target.
/// </summary>
public class DefenseListGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiDragonLairButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.LibraryDragonLairBtn:
				target = uiDragonLairButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
