using UnityEngine;

/// <summary>
/// Hero potential page: the hero's potential slots, one of them selected (the one whose result is
/// shown); the potential-up buttons are the tutorial's targets.
/// </summary>
public class HeroInfoPotentialUPGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiPotentialUpButton;

	[SerializeField]
	private UIButton uiPotentialUpOnceButton;

	/// One mark per potential slot of the hero, in slot order.
	[SerializeField]
	private SpriteOnOff[] uiPotentialSlots;

	private InventoryCreatureData creature;

	public void SetCreature(InventoryCreatureData data)
	{
		creature = data;
		OnPotentialSelect(-1);
	}

	/// <summary>
	/// Selects the hero's potential of the instance id (-1: none).
	/// </summary>
	public void OnPotentialSelect(long potentialInstanceID)
	{
		for (int i = 0; i < uiPotentialSlots.Length; ++i)
		{
			bool isSelected = creature != null && i < creature.potentials.Length && potentialInstanceID >= 0
				&& creature.potentials[i].instanceID == potentialInstanceID;
			uiPotentialSlots[i].state = isSelected ? ButtonState.On : ButtonState.Off;
		}
	}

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
