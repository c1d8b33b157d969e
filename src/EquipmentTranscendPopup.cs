using UnityEngine;

/// <summary>
/// The transcend popup (WindowType.EquipmentTranscend), opened from the equipment menu's transcend
/// button: the first piece tapped in its list is transcended (tapped again: none), a next one is
/// its material. One button transcends with the material piece, the other with the transcend item
/// of the piece's grade, each after the transcend check popup. A piece that cannot open a count more
/// (InventoryEquipmentData.CanTranscend), a locked material or one not a legend of the same
/// equipment is refused.
/// </summary>
public class EquipmentTranscendPopup : EquipmentActionWindow
{
	[SerializeField]
	private InventoryEquipGUI uiInventory;
	[SerializeField]
	private UILabel uiBaseEquipName;
	[SerializeField]
	private UILabel uiMaterialEquipName;
	[SerializeField]
	private UIButton uiTranscendByEquipButton;
	[SerializeField]
	private UIButton uiTranscendByItemButton;

	private InventoryEquipmentData baseEquipment;
	private InventoryEquipmentData materialEquipment;

	protected override void Awake()
	{
		base.Awake();
		uiInventory.OnSelectItemEvent += OnSelectEquipment;
		UIEventListener.Get(uiTranscendByEquipButton.gameObject).onClick += OnTranscendByEquipButtonPressed;
		UIEventListener.Get(uiTranscendByItemButton.gameObject).onClick += OnTranscendByItemButtonPressed;
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		SetEquipments(null, null);
		return isOpened;
	}

	/// <summary>
	/// The list is made again with the pieces chosen.
	/// </summary>
	private void SetEquipments(InventoryEquipmentData baseEquip, InventoryEquipmentData materialEquip)
	{
		baseEquipment = baseEquip;
		materialEquipment = materialEquip;
		uiInventory.SetSellMode(false);
		uiBaseEquipName.text = baseEquip == null ? string.Empty : EquipmentStringManager.EquipmentNameWithGradeState(baseEquip);
		uiMaterialEquipName.text = materialEquip == null ? string.Empty : EquipmentStringManager.EquipmentNameWithGradeState(materialEquip);
	}

	private void OnSelectEquipment(PortraitIconBase icon)
	{
		InventoryEquipmentData equipment = icon.curItem as InventoryEquipmentData;
		if (baseEquipment == null)
			SetEquipments(equipment, null);
		else if (equipment == baseEquipment)
			SetEquipments(null, null);
		else
			SetEquipments(baseEquipment, equipment);
	}

	private bool CanTranscendBase()
	{
		if (baseEquipment == null || !baseEquipment.CanTranscend())
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipmentTranscendMaxGrade);
			return false;
		}
		return true;
	}

	private EquipmentComposeCheckPopupGUI OpenCheckPopup()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EquipmentComposeCheckPopupGUI checkPopup = GUIManager.instance.GetWindow(WindowType.EquipmentDivertCheck) as EquipmentComposeCheckPopupGUI;
		checkPopup.OpenWindow();
		return checkPopup;
	}

	private void OnTranscendByEquipButtonPressed(GameObject go)
	{
		if (!CanTranscendBase() || materialEquipment == null)
			return;
		if (materialEquipment.IsDisAssemblyLock())
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipmentTranscendLockArlam);
			return;
		}
		if (materialEquipment.data.quality != 5 || materialEquipment.data.equipId != baseEquipment.data.equipId)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipmentTranscendLegendAndSame);
			return;
		}
		EquipmentComposeCheckPopupGUI checkPopup = OpenCheckPopup();
		checkPopup.SetEquipMaterial(baseEquipment, materialEquipment, EquipComposeCheckLogicType.Transcend);
		checkPopup.OnResultHanlder += OnTranscendByEquipCheck;
	}

	private void OnTranscendByEquipCheck(bool isOK)
	{
		if (isOK)
			NetworkManager.instance.SendTranscendEquipmentByEquipment(baseEquipment.instanceId, materialEquipment.instanceId);
	}

	private void OnTranscendByItemButtonPressed(GameObject go)
	{
		if (!CanTranscendBase())
			return;
		int itemID = ItemManager.instance.GetTranscendItemID(baseEquipment.data.equipGrade);
		EquipmentComposeCheckPopupGUI checkPopup = OpenCheckPopup();
		checkPopup.SetItemMaterial(baseEquipment, InventoryItemManager.instance.GetItem(itemID), EquipComposeCheckLogicType.Transcend);
		checkPopup.OnResultHanlder += OnTranscendByItemCheck;
	}

	private void OnTranscendByItemCheck(bool isOK)
	{
		if (isOK)
			NetworkManager.instance.SendTranscendEquipmentByItem(baseEquipment.instanceId, ItemManager.instance.GetTranscendItemID(baseEquipment.data.equipGrade));
	}

	/// <summary>
	/// The transcended piece stays chosen; a material piece is used up.
	/// </summary>
	protected override void OnEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID)
	{
		if (invenEvent == EquipInventoryEventType.CompleteTranscend)
			SetEquipments(baseEquipment, null);
	}
}
