using UnityEngine;

/// <summary>
/// Jewelry shop popup: the first list item is the tutorial's target.
/// </summary>
public class ShopEquipPopupJewerly : WindowGUI
{
	[SerializeField]
	private UIButton uiFirstListItemButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.ShopGachaFirstListItemButton:
				target = uiFirstListItemButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
