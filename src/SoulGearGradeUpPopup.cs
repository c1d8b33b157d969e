using UnityEngine;

/// <summary>
/// Soul gear grade-up popup of an owned piece: the force button grades it up for a summon item
/// (the tutorial's grade up takes the same), the commit button closes the popup; the answer is told
/// to the soul gear rows (SuccessGradeUp or FailGradeUp) and the enchant shown. Commit and force
/// buttons are the tutorial's targets.
/// </summary>
public class SoulGearGradeUpPopup : WindowGUI
{
	[SerializeField]
	private UIButton uiCommitButton;

	[SerializeField]
	private UIButton uiForceButton;

	[SerializeField]
	private UILabel uiEnchantLabel;

	/// <summary>
	/// The summon item a grade up takes (SoulGearListItem's and the tutorial's).
	/// </summary>
	private const int GradeUpItem = 1507329;

	private InventorySoulGearData soulGear;

	protected override void Awake()
	{
		UIEventListener.Get(uiForceButton.gameObject).onClick += OnForceButtonPressed;
		UIEventListener.Get(uiCommitButton.gameObject).onClick += OnCommitButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnInventoryCreature += OnInventoryCreature;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnInventoryCreature -= OnInventoryCreature;
	}

	public void SetSoulGear(InventorySoulGearData data)
	{
		soulGear = data;
		uiEnchantLabel.text = string.Format("+{0}", soulGear.enchantCount);
	}

	/// <summary>
	/// The piece a grade up for its item; without the item the player is told.
	/// </summary>
	private void OnForceButtonPressed(GameObject go)
	{
		InventoryItemData item = InventoryItemManager.instance.GetItem(GradeUpItem);
		if (soulGear == null || item == null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(ClientMessage.SoulGearNotEnoughChangeItem);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSoulGearEnchant(soulGear.instanceId, item.instanceId);
	}

	private void OnCommitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	/// <summary>
	/// The grade up's answer: the rows redraw the piece on a success.
	/// </summary>
	private void OnInventoryCreature(CreatureInventoryEventType invenEvent, long creatureInstanceID, bool isSuccess)
	{
		if (invenEvent != CreatureInventoryEventType.UpdateSoulGearEquip || soulGear == null)
			return;
		soulGear = InventorySoulGearManager.instance.GetItem(soulGear.instanceId);
		uiEnchantLabel.text = string.Format("+{0}", soulGear.enchantCount);
		EventGenerator.instance.SoulGearEvent(isSuccess ? SoulGearEvent.SuccessGradeUp : SoulGearEvent.FailGradeUp, soulGear.dataId, soulGear.instanceId);
	}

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
