using UnityEngine;

/// <summary>
/// The equipment divert window, opened from the equipment menu's divert button: the two select
/// slots (the piece given, picked in the window's list, and the piece taken, stepped by a tap among
/// the equipment of the given piece's category, grade and quality of another type) and the divert
/// button, where the tutorial puts its pointers. The divert button refuses a worn or locked piece,
/// a missing target or a short cost (the divert cost table's row of the piece's grade), and
/// otherwise asks in the divert check popup before the piece is diverted.
/// </summary>
public class EquipmentDivertGUI : EquipmentActionWindow
{
	[SerializeField]
	private Transform _leftSelectTrans;
	[SerializeField]
	private Transform _rightSelectTrans;
	[SerializeField]
	private UIButton uiDivertOkButton;
	[SerializeField]
	private InventoryEquipGUI uiInventory;
	[SerializeField]
	private UILabel uiBaseEquipName;
	[SerializeField]
	private UILabel uiDestEquipName;

	private InventoryEquipmentData baseEquipment;
	private EquipTable destEquipment;
	private DivertCost cost;

	public Transform leftSelectTrans { get { return _leftSelectTrans; } }
	public Transform rightSelectTrans { get { return _rightSelectTrans; } }
	public Transform divertOkButtonTrans { get { return uiDivertOkButton.transform; } }

	protected override void Awake()
	{
		base.Awake();
		uiInventory.OnSelectItemEvent += OnSelectEquipment;
		UIEventListener.Get(_rightSelectTrans.gameObject).onClick += OnRightSelectPressed;
		UIEventListener.Get(uiDivertOkButton.gameObject).onClick += OnDivertOkButtonPressed;
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		SetBaseEquipment(null);
		return isOpened;
	}

	/// <summary>
	/// The piece given (null: none); the list is made again and the target chosen anew.
	/// </summary>
	private void SetBaseEquipment(InventoryEquipmentData equipment)
	{
		baseEquipment = equipment;
		destEquipment = null;
		uiInventory.SetSellMode(false);
		uiBaseEquipName.text = equipment == null ? string.Empty : EquipmentStringManager.EquipmentNameWithGradeState(equipment);
		uiDestEquipName.text = string.Empty;
	}

	private void OnSelectEquipment(PortraitIconBase icon)
	{
		SetBaseEquipment(icon.curItem as InventoryEquipmentData);
	}

	/// <summary>
	/// The next piece the given one can become, after the one shown.
	/// </summary>
	private void OnRightSelectPressed(GameObject go)
	{
		if (baseEquipment == null)
			return;
		EquipTable[] tables = EquipTableManager.instance.data;
		int start = destEquipment == null ? 0 : System.Array.IndexOf(tables, destEquipment) + 1;
		for (int i = 0; i < tables.Length; ++i)
		{
			EquipTable table = tables[(start + i) % tables.Length];
			EquipTable data = baseEquipment.data;
			if (table.equipCategory == data.equipCategory && table.equipGrade == data.equipGrade && table.quality == data.quality && table.equipType != data.equipType)
			{
				destEquipment = table;
				uiDestEquipName.text = EquipmentStringManager.EquipmentNameWithGradeState(table);
				return;
			}
		}
	}

	private void OnDivertOkButtonPressed(GameObject go)
	{
		if (baseEquipment == null || destEquipment == null)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipDivertSelectDestEquip);
			return;
		}
		if (baseEquipment.isWeared())
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipDivertCannotWearingEquip);
			return;
		}
		if (baseEquipment.IsDisAssemblyLock())
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipDivertCannotLockedEquip);
			return;
		}
		cost = DivertCostManager.GetDataWithValue(DivertCost.iGrade, baseEquipment.data.equipGrade);
		if (cost != null && InventoryItemManager.instance.GetItemCount(cost.divertCostItem) < cost.divertCost)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipDivertNotEnoughCost);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EquipmentComposeCheckPopupGUI checkPopup = GUIManager.instance.GetWindow(WindowType.EquipmentDivertCheck) as EquipmentComposeCheckPopupGUI;
		checkPopup.SetDivertInfo(baseEquipment, cost == null ? Global.InvalidValue : cost.divertCostItem, cost == null ? 0 : cost.divertCost, destEquipment.equipId, EquipComposeCheckLogicType.Divert);
		checkPopup.OpenWindow();
		checkPopup.OnResultHanlder += OnDivertCheck;
	}

	private void OnDivertCheck(bool isOK)
	{
		if (isOK)
			NetworkManager.instance.SendEquipmentDivert(baseEquipment.instanceId, destEquipment.equipId, cost == null ? "-1" : cost.divertCostItem.ToString("X"));
	}

	/// <summary>
	/// The diverted piece stays given, as what it became.
	/// </summary>
	protected override void OnEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID)
	{
		if (invenEvent == EquipInventoryEventType.Divert)
			SetBaseEquipment(InventoryEquipmentManager.instance.GetItem(equipInstanceID));
	}
}
