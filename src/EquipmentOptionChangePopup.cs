using UnityEngine;

/// <summary>
/// The option change popup (WindowType.EquipmentOptionChange), opened with a piece from its detail
/// popup's option button: the piece's options, a lock a row (a locked option is kept), and the
/// change button, which asks first and draws the other options anew for a stone of the piece's
/// grade (ItemManager.GetOptionChagenStoneItem); without the stone the player is told so.
/// </summary>
public class EquipmentOptionChangePopup : EquipmentActionWindow
{
	[SerializeField]
	private UILabel uiEquipName;
	[SerializeField]
	private UILabel[] uiOptions = new UILabel[4];
	[SerializeField]
	private SpriteOnOff[] uiOptionLocks = new SpriteOnOff[4];
	[SerializeField]
	private UIButton uiChangeButton;

	/// <summary>
	/// A valid value at a locked position (SendOptionChangeEquipment sends those positions).
	/// </summary>
	private int[] optionLocks = new int[4];

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < uiOptionLocks.Length; ++i)
			UIEventListener.Get(uiOptionLocks[i].gameObject).onClick += OnLockButtonPressed;
		UIEventListener.Get(uiChangeButton.gameObject).onClick += OnChangeButtonPressed;
	}

	/// <summary>
	/// A piece opened on has none of its options locked.
	/// </summary>
	protected override void UpdateEquip()
	{
		for (int i = 0; i < optionLocks.Length; ++i)
			optionLocks[i] = Global.InvalidValue;
		UpdateOptions();
	}

	private void UpdateOptions()
	{
		InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem(instanceID);
		uiEquipName.text = EquipmentStringManager.EquipmentNameWithGradeState(equipment);
		for (int i = 0; i < uiOptions.Length; ++i)
		{
			uiOptions[i].text = equipment.GetPotentialStringAtIndex(i);
			uiOptionLocks[i].state = Global.IsValidValue(optionLocks[i]) ? ButtonState.On : ButtonState.Off;
		}
	}

	private void OnLockButtonPressed(GameObject go)
	{
		int index = System.Array.FindIndex(uiOptionLocks, optionLock => optionLock.gameObject == go);
		InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem(instanceID);
		if (!Global.IsValidValue(equipment.potentials[index].instanceID))
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		optionLocks[index] = Global.IsValidValue(optionLocks[index]) ? Global.InvalidValue : index;
		UpdateOptions();
	}

	private void OnChangeButtonPressed(GameObject go)
	{
		InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem(instanceID);
		Item stone = ItemManager.GetOptionChagenStoneItem(equipment.data.equipGrade);
		if (stone == null || InventoryItemManager.instance.GetItemCount(stone.itemid) <= 0)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.NeedOptionChangeStone);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		AlarmManager.instance.AlarmClientMessageSelectType(StringTableManager.GetString(ClientMessage.ConfirmOptionChange), OnConfirmChange);
	}

	private void OnConfirmChange(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.OK)
			NetworkManager.instance.SendOptionChangeEquipment(instanceID, optionLocks);
	}

	/// <summary>
	/// The new options are shown as the change's effect plays.
	/// </summary>
	protected override void OnEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID)
	{
		if (invenEvent != EquipInventoryEventType.OptionChange || equipInstanceID != instanceID)
			return;
		GUIManager.instance.composeDirectManager.PlayComposeEquipOptionChange(instanceID, GetComponent<UIPanel>(), gameObject);
		UpdateOptions();
	}
}
