using UnityEngine;

/// <summary>
/// The smelt popup (WindowType.EquipmentSmelt), opened with a piece at its highest count from its
/// detail popup's smelt button: the piece and what smelting it costs (the smelt table's row of its
/// category, quality and grade), and the smelt button. The smelted piece is shown with the
/// smelt's effect and the player is told it is done.
/// </summary>
public class EquipmentSmeltPopup : EquipmentActionWindow
{
	[SerializeField]
	private UILabel uiEquipName;
	[SerializeField]
	private UILabel uiCostMetal;
	[SerializeField]
	private UILabel uiCostGold;
	[SerializeField]
	private UIButton uiSmeltButton;

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiSmeltButton.gameObject).onClick += OnSmeltButtonPressed;
	}

	protected override void UpdateEquip()
	{
		InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem(instanceID);
		uiEquipName.text = EquipmentStringManager.EquipmentNameWithGradeState(equipment);
		uiCostMetal.text = string.Empty;
		uiCostGold.text = string.Empty;
		foreach (SmeltTable cost in SmeltTableManager.instance.data)
		{
			if (cost.equipCategory == equipment.data.equipCategory && cost.quality == equipment.data.quality && cost.equipGrade == equipment.data.equipGrade)
			{
				uiCostMetal.text = cost.count.ToString();
				uiCostGold.text = cost.gold.ToString();
			}
		}
	}

	private void OnSmeltButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		ItemTransfromResultContainer.instance.equipmentSmeltResult.SetPostBaseEquipment(InventoryEquipmentManager.instance.GetItem(instanceID));
		NetworkManager.instance.SendSmeltEquipment(instanceID);
	}

	protected override void OnEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID)
	{
		if (invenEvent != EquipInventoryEventType.Smelt || equipInstanceID != instanceID)
			return;
		ItemTransfromResultContainer.instance.equipmentSmeltResult.SetCurrentBaseEquipment(InventoryEquipmentManager.instance.GetItem(instanceID));
		GUIManager.instance.composeDirectManager.PlayComposeEquipSmelt(GetComponent<UIPanel>());
		UpdateEquip();
		AlarmManager.instance.AlarmClientMessage(ClientMessage.CompleteEquipmentSmelt);
	}
}
