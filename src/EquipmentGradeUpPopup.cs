using UnityEngine;

/// <summary>
/// Equipment grade-up popup, opened with a piece from its detail popup's grade-up button: the
/// grade-up button grades it up one count, the auto button up to the count the automatic grade-up
/// asks; the piece's name and count follow each answer. Its close button, or a caller on its
/// behalf, shuts it.
/// </summary>
public class EquipmentGradeUpPopup : EquipmentActionWindow
{
	[SerializeField]
	private UILabel uiEquipName;
	[SerializeField]
	private SpriteOnOff uiGradeUpButton;
	[SerializeField]
	private SpriteOnOff uiAutoGradeUpButton;

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiGradeUpButton.gameObject).onClick += OnGradeUpButtonPressed;
		UIEventListener.Get(uiAutoGradeUpButton.gameObject).onClick += OnAutoGradeUpButtonPressed;
	}

	/// <summary>
	/// The buttons are off once the piece is at its highest count.
	/// </summary>
	protected override void UpdateEquip()
	{
		InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem(instanceID);
		if (equipment == null)
			return;
		uiEquipName.text = EquipmentStringManager.EquipmentNameWithGradeState(equipment);
		uiGradeUpButton.state = equipment.isGradeUP() ? ButtonState.On : ButtonState.Off;
		uiAutoGradeUpButton.state = uiGradeUpButton.state;
	}

	private void OnGradeUpButtonPressed(GameObject go)
	{
		if (uiGradeUpButton.state == ButtonState.Off)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGradeUpEquipment(instanceID, false);
	}

	private void OnAutoGradeUpButtonPressed(GameObject go)
	{
		if (uiAutoGradeUpButton.state == ButtonState.Off)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendDecidedGradeUpEquipment(instanceID);
	}

	protected override void OnEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID)
	{
		if (invenEvent == EquipInventoryEventType.Upgrade && equipInstanceID == instanceID)
			UpdateEquip();
	}
}
