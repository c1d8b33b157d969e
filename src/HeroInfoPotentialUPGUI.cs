using UnityEngine;

/// <summary>
/// Hero potential page: the hero's potential slots, one of them selected by a tap (the one whose
/// result is shown). Up-once opens a locked slot or rolls an open one once, select keeps the roll,
/// up raises the slot a phase. The potential-up buttons are the tutorial's targets.
/// </summary>
public class HeroInfoPotentialUPGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiPotentialUpButton;

	[SerializeField]
	private UIButton uiPotentialUpOnceButton;

	[SerializeField]
	private UIButton uiPotentialSelectButton;

	/// One mark per potential slot of the hero, in slot order.
	[SerializeField]
	private SpriteOnOff[] uiPotentialSlots;

	private InventoryCreatureData creature;

	/// The selected slot's instance id (-1: none).
	private long selectedPotentialID = -1;

	protected override void Awake()
	{
		UIEventListener.Get(uiPotentialUpOnceButton.gameObject).onClick += OnPotentialUpOnceButton;
		UIEventListener.Get(uiPotentialSelectButton.gameObject).onClick += OnPotentialSelectButton;
		UIEventListener.Get(uiPotentialUpButton.gameObject).onClick += OnPotentialUpButton;
		foreach (SpriteOnOff slot in uiPotentialSlots)
			UIEventListener.Get(slot.gameObject).onClick += OnPotentialSlot;
	}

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
		selectedPotentialID = potentialInstanceID;
		for (int i = 0; i < uiPotentialSlots.Length; ++i)
		{
			bool isSelected = creature != null && i < creature.potentials.Length && potentialInstanceID >= 0
				&& creature.potentials[i].instanceID == potentialInstanceID;
			uiPotentialSlots[i].state = isSelected ? ButtonState.On : ButtonState.Off;
		}
	}

	private void OnPotentialSlot(GameObject go)
	{
		int index = System.Array.FindIndex(uiPotentialSlots, slot => slot.gameObject == go);
		if (creature == null || index < 0 || index >= creature.potentials.Length)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		OnPotentialSelect(creature.potentials[index].instanceID);
	}

	/// The selected slot of the hero, or null when none is.
	private PotentialData GetSelectedPotential()
	{
		if (creature == null || selectedPotentialID < 0)
			return null;
		return System.Array.Find(creature.potentials, potential => potential.instanceID == selectedPotentialID);
	}

	private void OnPotentialUpOnceButton(GameObject go)
	{
		PotentialData potential = GetSelectedPotential();
		if (potential == null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (Global.IsInvalidValue(potential.dataID))
			NetworkManager.instance.SendUnlockPotential(creature.instanceId, potential.instanceID);
		else
			NetworkManager.instance.SendPotentialRenovate(creature.instanceId, potential.instanceID);
	}

	private void OnPotentialSelectButton(GameObject go)
	{
		PotentialData potential = GetSelectedPotential();
		if (potential == null)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSelectPotentialGradeUPCreature(creature.instanceId, potential.instanceID);
	}

	private void OnPotentialUpButton(GameObject go)
	{
		PotentialData potential = GetSelectedPotential();
		if (potential == null || Global.IsInvalidValue(potential.dataID))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendUpgradePotentialSlot(creature.instanceId, potential.instanceID);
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
