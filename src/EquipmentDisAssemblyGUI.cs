using UnityEngine;

/// <summary>
/// The equipment disassembly window, opened from the equipment menu's disassembly button: the
/// lord's pieces, any number picked by taps, and the disassemble button, which asks first and
/// breaks the picked pieces into gold and materials; with none picked the player is told to pick.
/// The list is made again once they are gone. Touches stay blocked while the alchemy window plays
/// its new alchemy effect; the effect's end frees them.
/// </summary>
public class EquipmentDisAssemblyGUI : EquipmentActionWindow
{
	[SerializeField]
	private InventoryEquipGUI uiInventory;
	[SerializeField]
	private UIButton uiDisAssemblyButton;

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiDisAssemblyButton.gameObject).onClick += OnDisAssemblyButtonPressed;
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		uiInventory.SetSellMode(true);
		return isOpened;
	}

	private void OnDisAssemblyButtonPressed(GameObject go)
	{
		if (uiInventory.selectedInstanceIds.Count == 0)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.NeedDisAssemblyMaterial);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		AlarmManager.instance.AlarmClientMessageSelectType(StringTableManager.GetString(ClientMessage.ConfirmDIsAssembly), OnConfirmDisAssembly);
	}

	private void OnConfirmDisAssembly(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.OK)
			NetworkManager.instance.SendDisAssemblyEquipment(uiInventory.selectedInstanceIds);
	}

	protected override void OnEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID)
	{
		if (invenEvent == EquipInventoryEventType.DisAssembly)
			uiInventory.SetSellMode(true);
	}

	public void EndAssemblyDirection()
	{
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
	}
}
