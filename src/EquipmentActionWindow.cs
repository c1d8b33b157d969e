using UnityEngine;

/// <summary>
/// What the equipment action windows (grade up, option change, smelt, disassembly, divert,
/// transcend) share: while shown each follows the equipment inventory's events, and its close
/// button, or a caller on its behalf, shuts it. The ones opened on a piece (grade up, option change,
/// smelt) are opened with UpdateDisplay.
/// </summary>
public abstract class EquipmentActionWindow : WindowGUI
{
	[SerializeField]
	private UIButton uiCloseButton;

	protected long instanceID = -1;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClosePressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
	}

	public void UpdateDisplay(long instanceID)
	{
		this.instanceID = instanceID;
		OpenWindow();
		UpdateEquip();
	}

	/// <summary>
	/// Shows the piece the window was opened on; the windows opened on none show nothing here.
	/// </summary>
	protected virtual void UpdateEquip()
	{
	}

	protected abstract void OnEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID);

	public void OnClosePressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
