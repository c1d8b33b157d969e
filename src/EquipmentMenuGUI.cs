using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment menu: the lord's heroes on the left (one picked: the hero equipped), the owned
/// equipment (or runes) listed on the right, the grade the list shows, and the menu buttons the
/// tutorial points at. A tapped piece opens its detail popup, whose buttons put it on the picked
/// hero (or in place of the hero's piece of its slot), take it off or enchant it. In sell mode the
/// taps pick the pieces to sell instead, and the sell button sells them. It remembers where it was
/// entered from.
/// </summary>
public class EquipmentMenuGUI : WindowGUI
{
	[SerializeField]
	private InventoryBaseGUI _leftHeroInventory;
	[SerializeField]
	private InventoryEquipGUI _rightInventory;
	[SerializeField]
	private InventoryRuneGUI _rightRuneInventory;
	[SerializeField]
	private UILabel uiShowGradeLabel;
	/// <summary>
	/// The menu's buttons and the tutorial phases that point at them, pair by pair.
	/// </summary>
	[SerializeField]
	private TutorialUIBtnPhase[] buttonPhases;
	[SerializeField]
	private UIButton[] phaseButtons;
	[SerializeField]
	private UIButton uiSellModeButton;
	[SerializeField]
	private UIButton uiSellButton;
	[SerializeField]
	private UIButton uiDisAssemblyButton;
	[SerializeField]
	private UIButton uiDivertButton;
	[SerializeField]
	private UIButton uiTranscendButton;

	private EquipmentMenuTransferType transferType = EquipmentMenuTransferType.None;
	private byte currentShowGrade;
	private bool isSellMode;

	/// <summary>
	/// The detail popups of the first commit's widgets, made on first use.
	/// </summary>
	private EquipmentDetailPopup equipmentDetailPopup;
	private RuneDetailPopup runeDetailPopup;

	protected override void Awake()
	{
		_rightInventory.OnSelectItemEvent += OnSelectEquipment;
		_rightRuneInventory.OnSelectItemEvent += OnSelectRune;
		_leftHeroInventory.OnSelectItemEvent += OnSelectHero;
		UIEventListener.Get(uiSellModeButton.gameObject).onClick += OnSellModeButtonPressed;
		UIEventListener.Get(uiSellButton.gameObject).onClick += OnSellButtonPressed;
		UIEventListener.Get(uiDisAssemblyButton.gameObject).onClick += OnActionButtonPressed;
		UIEventListener.Get(uiDivertButton.gameObject).onClick += OnActionButtonPressed;
		UIEventListener.Get(uiTranscendButton.gameObject).onClick += OnActionButtonPressed;
	}

	/// <summary>
	/// While shown, an open detail popup follows the moves and enchants of its piece.
	/// </summary>
	protected override void OnEnable()
	{
		EventGenerator.instance.OnMultipleEquipInventory += OnMultipleEquipInventory;
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
		EventGenerator.instance.OnRuneInventory += OnRuneInventory;
		EventGenerator.instance.OnMultipleRuneInventory += OnMultipleRuneInventory;
		EventGenerator.instance.OnSellShopItem += OnSellShopItem;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance == null)
			return;
		EventGenerator.instance.OnMultipleEquipInventory -= OnMultipleEquipInventory;
		EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
		EventGenerator.instance.OnRuneInventory -= OnRuneInventory;
		EventGenerator.instance.OnMultipleRuneInventory -= OnMultipleRuneInventory;
		EventGenerator.instance.OnSellShopItem -= OnSellShopItem;
	}

	public InventoryEquipGUI rightInventory
	{
		get { return _rightInventory; }
	}

	public InventoryRuneGUI rightRuneInventory
	{
		get { return _rightRuneInventory; }
	}

	public void UpdateDisplay(EquipmentMenuTransferType type)
	{
		transferType = type;
		OpenWindow();

		bool isRune = type == EquipmentMenuTransferType.FromHeroRuneMenuToEquipMenu;
		isSellMode = false;
		uiSellButton.gameObject.SetActive(false);
		uiSellModeButton.gameObject.SetActive(!isRune);
		_rightRuneInventory.CloseWindow();
		_rightInventory.CloseWindow();
		if (isRune)
			_rightRuneInventory.OpenInventory();
		else
			_rightInventory.SetSellMode(false);
		_leftHeroInventory.Init(InventoryKind.Player, 1);
		_leftHeroInventory.OpenInventory();
	}

	/// <summary>
	/// The hero picked on the left (null: none).
	/// </summary>
	private InventoryCreatureData selectedHero
	{
		get { return _leftHeroInventory.selectedItem as InventoryCreatureData; }
	}

	private void OnSelectEquipment(PortraitIconBase icon)
	{
		// In sell mode the tap only picked or unpicked the piece.
		if (isSellMode)
			return;
		if (equipmentDetailPopup == null)
		{
			equipmentDetailPopup = MakeDetailPopup(prefabs => prefabs.equipmentDetailPopupInEquipMenu);
			equipmentDetailPopup.OnEquipSetUnSetEvent += OnEquipSetUnSet;
			equipmentDetailPopup.OnEquipChangeEvent += OnEquipChange;
			equipmentDetailPopup.OnGradeUPButtonEvent += OnEquipGradeUp;
			equipmentDetailPopup.OnOptionButtonEvent += OnEquipOptionChange;
			equipmentDetailPopup.OnSmeltButtonEvent += OnEquipSmelt;
		}
		ShowEquipmentDetail(icon.curItem as InventoryEquipmentData);
	}

	/// <summary>
	/// A copy, under the menu, of the detail popup of the widget prefabs that prefabOf picks.
	/// </summary>
	private T MakeDetailPopup<T>(System.Func<WidgetGUIPrefabs, T> prefabOf) where T : EquipmentDetailPopup
	{
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		T prefab = prefabOf(prefabs);
		T popup = Instantiate(prefab) as T;
		UtilFunc.SetTransform(popup.gameObject, transform, prefab.transform);
		return popup;
	}

	/// <summary>
	/// The piece's detail: as worn by the picked hero, or as a piece of the inventory, whose take-on
	/// becomes a change when the hero wears another piece of its slot.
	/// </summary>
	private void ShowEquipmentDetail(InventoryEquipmentData equipment)
	{
		InventoryCreatureData hero = selectedHero;
		bool isHeros = hero != null && equipment.creatureInstanceID == hero.instanceId;
		equipmentDetailPopup.UpdateDisplay(equipment, isHeros ? EquipmentDetailPopupType.EquipmentSet_Hero : EquipmentDetailPopupType.EquipmentSet_Inventory);
		if (hero != null && !isHeros && GetWornInSlot(hero, equipment) != null)
			equipmentDetailPopup.ChangeSetToChange();
	}

	/// <summary>
	/// The hero's piece of the slot the given piece goes in, or null.
	/// </summary>
	private static InventoryEquipmentData GetWornInSlot(InventoryCreatureData hero, InventoryEquipmentData equipment)
	{
		foreach (InventoryEquipmentData worn in InventoryEquipmentManager.instance.usedItems)
		{
			if (worn.creatureInstanceID == hero.instanceId && worn != equipment
				&& worn.data.equipCategory == equipment.data.equipCategory && worn.data.equipGrade == equipment.data.equipGrade)
				return worn;
		}
		return null;
	}

	private void OnEquipSetUnSet(InventoryEquipmentData equipment, bool takeOn)
	{
		InventoryCreatureData hero = selectedHero;
		if (!takeOn || hero == null)
			return;
		NetworkManager.instance.SendSetEquipmentList(hero.instanceId, new List<long> { equipment.instanceId }, false);
	}

	/// <summary>
	/// The picked hero's piece of the slot comes off as this one goes on.
	/// </summary>
	private void OnEquipChange(long instanceID)
	{
		InventoryCreatureData hero = selectedHero;
		if (hero != null)
			NetworkManager.instance.SendSetEquipment(hero.instanceId, instanceID, false);
	}

	/// <summary>
	/// The piece is graded up in the grade-up popup.
	/// </summary>
	private void OnEquipGradeUp(long instanceID)
	{
		EquipmentGradeUpPopup popup = GUIManager.instance.GetWindow(WindowType.EquipmentGradeUp) as EquipmentGradeUpPopup;
		popup.UpdateDisplay(instanceID);
	}

	/// <summary>
	/// The piece's options are changed in the option change popup.
	/// </summary>
	private void OnEquipOptionChange(long instanceID)
	{
		EquipmentOptionChangePopup popup = GUIManager.instance.GetWindow(WindowType.EquipmentOptionChange) as EquipmentOptionChangePopup;
		popup.UpdateDisplay(instanceID);
	}

	/// <summary>
	/// The piece at its highest count is smelted in the smelt popup.
	/// </summary>
	private void OnEquipSmelt(long instanceID)
	{
		EquipmentSmeltPopup popup = GUIManager.instance.GetWindow(WindowType.EquipmentSmelt) as EquipmentSmeltPopup;
		popup.UpdateDisplay(instanceID);
	}

	private void OnSelectRune(PortraitIconBase icon)
	{
		if (runeDetailPopup == null)
		{
			runeDetailPopup = MakeDetailPopup(prefabs => prefabs.RuneDetailPopupInEquipMenu);
			runeDetailPopup.OnRuneSetUnSetEvent += OnRuneSetUnSet;
			runeDetailPopup.OnRuneChangeEvent += OnRuneChange;
			runeDetailPopup.OnGradeUPButtonEvent += OnRuneGradeUp;
		}
		ShowRuneDetail(icon.curItem as InventoryRuneData);
	}

	private void ShowRuneDetail(InventoryRuneData rune)
	{
		InventoryCreatureData hero = selectedHero;
		bool isHeros = hero != null && rune.creatureInstanceID == hero.instanceId;
		runeDetailPopup.UpdateDisplay(rune, isHeros ? EquipmentDetailPopupType.EquipmentSet_Hero : EquipmentDetailPopupType.EquipmentSet_Inventory);
	}

	/// <summary>
	/// The rune goes on the picked hero (in place of its rune of the slot), if the hero can wear runes.
	/// </summary>
	private void OnRuneSetUnSet(InventoryRuneData rune, bool takeOn)
	{
		if (takeOn)
			OnRuneChange(rune.instanceId);
	}

	private void OnRuneChange(long instanceID)
	{
		InventoryCreatureData hero = selectedHero;
		if (hero == null)
			return;
		if (!hero.CanEquipRune())
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.CannotEquipRune);
			return;
		}
		NetworkManager.instance.SendSetRune(hero.instanceId, instanceID);
	}

	/// <summary>
	/// The rune's grade up window (WindowType.RuneGradeUp) opens on it.
	/// </summary>
	private void OnRuneGradeUp(long instanceID)
	{
		GUIManager.instance.OpenWindow(WindowType.RuneGradeUp);
		RuneGradeUpPopup gradeUpPopup = GUIManager.instance.GetWindow(WindowType.RuneGradeUp) as RuneGradeUpPopup;
		gradeUpPopup.UpdateDisplay(InventoryRuneManager.instance.GetItem(instanceID));
	}

	private void OnMultipleEquipInventory(MultipleEquipInventoryEventType invenEvent, List<long> equipInstanceIDs, bool isSuccess, List<long> creatureInstanceIDs)
	{
		RefreshEquipmentDetail();
	}

	private void OnEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID)
	{
		RefreshEquipmentDetail();
	}

	private void RefreshEquipmentDetail()
	{
		if (equipmentDetailPopup != null && equipmentDetailPopup.isOpened && equipmentDetailPopup.invenEquipData != null)
			ShowEquipmentDetail(equipmentDetailPopup.invenEquipData);
	}

	private void OnRuneInventory(RuneInventoryEventType invenEvent, long runeInstanceID, bool isSuccess, long creatureInstanceID)
	{
		RefreshRuneDetail();
	}

	private void OnMultipleRuneInventory(MultipleRuneInventoryEventType invenEvent, List<long> runeInstanceIDs, bool isSuccess, List<long> creatureInstanceIDs)
	{
		RefreshRuneDetail();
	}

	private void RefreshRuneDetail()
	{
		if (runeDetailPopup != null && runeDetailPopup.isOpened && runeDetailPopup.invenRuneData != null)
			ShowRuneDetail(runeDetailPopup.invenRuneData);
	}

	/// <summary>
	/// The hero picked on the left is the one equipped, which sell mode does not do.
	/// </summary>
	private void OnSelectHero(PortraitIconBase icon)
	{
		if (isSellMode)
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipNotFuncWhenSellMode);
	}

	/// <summary>
	/// Sell mode on or off: the list is made again with no piece picked.
	/// </summary>
	private void OnSellModeButtonPressed(GameObject go)
	{
		isSellMode = !isSellMode;
		uiSellButton.gameObject.SetActive(isSellMode);
		_rightInventory.SetSellMode(isSellMode);
	}

	/// <summary>
	/// The picked pieces are sold; with none picked the player is told to pick.
	/// </summary>
	private void OnSellButtonPressed(GameObject go)
	{
		List<long> picks = _rightInventory.selectedInstanceIds;
		if (picks.Count == 0)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.FailSelectedItems));
			return;
		}
		NetworkManager.instance.SendShopSell(SellItemType.equip, picks);
	}

	/// <summary>
	/// The sold pieces have left the inventory: the list is made again without them.
	/// </summary>
	private void OnSellShopItem()
	{
		_rightInventory.OpenInventory();
		AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.CompleteSellItem));
	}

	/// <summary>
	/// The disassembly, divert and transcend buttons open their windows.
	/// </summary>
	private void OnActionButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		WindowType windowType = WindowType.EquipmentTranscend;
		if (go == uiDisAssemblyButton.gameObject)
			windowType = WindowType.EquipmentDisAssembly;
		else if (go == uiDivertButton.gameObject)
			windowType = WindowType.EquipmentDivert;
		GUIManager.instance.OpenWindow(windowType);
	}

	/// <summary>
	/// The equipment list shows the grade of the piece the manager picked.
	/// </summary>
	public void SetUpdateCurrentShowGrade(byte grade)
	{
		currentShowGrade = grade;
		uiShowGradeLabel.text = currentShowGrade.ToString();
	}

	/// <summary>
	/// A tutorial added equipment: the list is made again to hold it.
	/// </summary>
	public void UpdateInventoryOnTutorial()
	{
		_rightInventory.OpenInventory();
	}

	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		for (int i = 0; i < buttonPhases.Length && i < phaseButtons.Length; ++i)
		{
			if (buttonPhases[i] != uiType)
				continue;

			if (phaseButtons[i].gameObject.activeSelf)
				eventBtn.SetEventGameObject(phaseButtons[i].gameObject, phaseButtons[i].transform.parent, -1, true, true);
			return;
		}

		// Every other phase points at an item of the list.
		_rightInventory.OnRegisterEventButton(eventBtn, tutorialPanelTrans, uiType, iconDataID);
	}
}
