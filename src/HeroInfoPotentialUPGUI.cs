using UnityEngine;

/// <summary>
/// Hero potential page: the hero's potential slots, one of them selected by a tap (the one whose
/// result is shown). Up-once opens a locked slot or rolls an open one once, select keeps the roll,
/// rollback drops it, up raises the slot a phase. Up-ten rolls the slot ten times: the rolls are
/// listed (also when the lobby offers a ten-roll left unchosen) and select keeps the roll tapped
/// (none tapped: the slot keeps its own). The potential-up buttons are the tutorial's targets.
/// </summary>
public class HeroInfoPotentialUPGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiPotentialUpButton;

	[SerializeField]
	private UIButton uiPotentialUpOnceButton;

	[SerializeField]
	private UIButton uiPotentialSelectButton;

	[SerializeField]
	private UIButton uiPotentialUp10Button;

	[SerializeField]
	private UIButton uiPotentialRollbackButton;

	/// <summary>
	/// One mark per potential slot of the hero, in slot order.
	/// </summary>
	[SerializeField]
	private SpriteOnOff[] uiPotentialSlots;

	/// <summary>
	/// The ten rolls of an up-ten waiting to be chosen, one label each.
	/// </summary>
	[SerializeField]
	private UILabel[] uiPotential10Results;

	/// <summary>
	/// The roll of the ten tapped (-1: none); rolls10Waiting while a ten-roll waits.
	/// </summary>
	private int selectedRollIndex = -1;
	private bool rolls10Waiting;

	private InventoryCreatureData creature;

	/// <summary>
	/// The selected slot's instance id (-1: none).
	/// </summary>
	private long selectedPotentialID = -1;

	protected override void Awake()
	{
		UIEventListener.Get(uiPotentialUpOnceButton.gameObject).onClick += OnPotentialUpOnceButtonPressed;
		UIEventListener.Get(uiPotentialSelectButton.gameObject).onClick += OnPotentialSelectButtonPressed;
		UIEventListener.Get(uiPotentialUpButton.gameObject).onClick += OnPotentialUpButtonPressed;
		foreach (SpriteOnOff slot in uiPotentialSlots)
			UIEventListener.Get(slot.gameObject).onClick += OnPotentialSlotPressed;
		UIEventListener.Get(uiPotentialUp10Button.gameObject).onClick += OnPotentialUp10ButtonPressed;
		UIEventListener.Get(uiPotentialRollbackButton.gameObject).onClick += OnPotentialRollbackButtonPressed;
		foreach (UILabel result in uiPotential10Results)
			UIEventListener.Get(result.gameObject).onClick += OnPotential10ResultPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnPotentialPopupEventType += OnPotentialPopupEvent;
		EventGenerator.instance.OnInventoryCreature += OnInventoryCreature;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance == null)
			return;
		EventGenerator.instance.OnPotentialPopupEventType -= OnPotentialPopupEvent;
		EventGenerator.instance.OnInventoryCreature -= OnInventoryCreature;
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

	private void OnPotentialSlotPressed(GameObject go)
	{
		int index = System.Array.FindIndex(uiPotentialSlots, slot => slot.gameObject == go);
		if (creature == null || index < 0 || index >= creature.potentials.Length)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		OnPotentialSelect(creature.potentials[index].instanceID);
	}

	/// <summary>
	/// The selected slot of the hero, or null when none is.
	/// </summary>
	private PotentialData GetSelectedPotential()
	{
		if (creature == null || selectedPotentialID < 0)
			return null;
		return System.Array.Find(creature.potentials, potential => potential.instanceID == selectedPotentialID);
	}

	private void OnPotentialUpOnceButtonPressed(GameObject go)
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

	private void OnPotentialSelectButtonPressed(GameObject go)
	{
		if (rolls10Waiting)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			CreatureUpgradeResult rolls = ItemTransfromResultContainer.instance.creatureUpgradeResult;
			NetworkManager.instance.SendSelectPotentialGradeUP10Creature(rolls.baseCreature.instanceId, rolls.beforePotential.instanceID, rolls.potentialMulitiID, selectedRollIndex);
			return;
		}
		PotentialData potential = GetSelectedPotential();
		if (potential == null)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSelectPotentialGradeUPCreature(creature.instanceId, potential.instanceID);
	}

	/// <summary>
	/// The selected open slot's roll dropped: it keeps its code.
	/// </summary>
	private void OnPotentialRollbackButtonPressed(GameObject go)
	{
		PotentialData potential = GetOpenSelectedPotential();
		if (potential != null)
			NetworkManager.instance.Send_RollbackGradeUpCreature(creature.instanceId, potential.instanceID);
	}

	/// <summary>
	/// The selected open slot rolled ten times.
	/// </summary>
	private void OnPotentialUp10ButtonPressed(GameObject go)
	{
		PotentialData potential = GetOpenSelectedPotential();
		if (potential != null)
			NetworkManager.instance.SendPotential10Renovate(creature.instanceId, potential.instanceID);
	}

	private void OnPotential10ResultPressed(GameObject go)
	{
		int index = System.Array.FindIndex(uiPotential10Results, result => result.gameObject == go);
		if (!rolls10Waiting || index < 0)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		selectedRollIndex = index;
	}

	/// <summary>
	/// The ten rolls ready: listed, none tapped yet.
	/// </summary>
	private void OnPotentialPopupEvent(PotentialPopupEventType type)
	{
		if (type != PotentialPopupEventType.ResultGrade10Ready)
			return;
		CreatureUpgradeResult rolls = ItemTransfromResultContainer.instance.creatureUpgradeResult;
		rolls10Waiting = true;
		selectedRollIndex = -1;
		for (int i = 0; i < uiPotential10Results.Length; ++i)
		{
			bool isShow = i < rolls.afterPotentials.Count;
			uiPotential10Results[i].gameObject.SetActive(isShow);
			if (isShow)
				uiPotential10Results[i].text = StringTableManager.GetPotentialString(rolls.afterPotentials[i]);
		}
	}

	/// <summary>
	/// A roll chosen: the ten rolls are put away.
	/// </summary>
	private void OnInventoryCreature(CreatureInventoryEventType invenEvent, long creatureInstanceID, bool isSuccess)
	{
		if (invenEvent != CreatureInventoryEventType.PotentialUpgradeSelect || !rolls10Waiting)
			return;
		rolls10Waiting = false;
		foreach (UILabel result in uiPotential10Results)
			result.gameObject.SetActive(false);
	}

	/// <summary>
	/// The selected slot when it is open (with the OK sound); otherwise null (with the cancel sound).
	/// </summary>
	private PotentialData GetOpenSelectedPotential()
	{
		PotentialData potential = GetSelectedPotential();
		bool isOpen = potential != null && !Global.IsInvalidValue(potential.dataID);
		SoundManager.PlayTouchSound(isOpen ? UITouchSoundType.ButtonOK : UITouchSoundType.ButtonCancel);
		return isOpen ? potential : null;
	}

	private void OnPotentialUpButtonPressed(GameObject go)
	{
		PotentialData potential = GetOpenSelectedPotential();
		if (potential != null)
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
