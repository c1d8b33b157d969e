using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the inventory windows: Init names the kind shown and how many may be picked,
/// OpenInventory opens the window and lays out one portrait per owned entry, and the exit button
/// goes back to the window the caller named. A sorted list's sort popup and order button change the
/// saved key and order it is sorted by; the list is made again when the filter popup changes the filter.
/// </summary>
public class InventoryBaseGUI : WindowGUI
{
	[SerializeField]
	protected Transform uiIconRoot;

	[SerializeField]
	protected UIScrollView uiScrollView;

	[SerializeField]
	protected UIButton uiExitButton;

	[SerializeField]
	protected UIButton uiConfirmButton;

	[SerializeField]
	protected ComboBox uiSortPopup;

	[SerializeField]
	protected UIButton uiSortOrderButton;

	protected InventoryKind inventoryKind;

	protected int maxSelectCount;

	protected readonly List<PortraitIconBase> portraits = new List<PortraitIconBase>();

	protected readonly List<PortraitIconBase> selectedPortraits = new List<PortraitIconBase>();

	/// <summary>
	/// A portrait was tapped (after the pick changed), for the window hosting this list.
	/// </summary>
	public event PortraitIconBase.OnSelectPortraitHandler OnSelectItemEvent;

	protected override void Awake()
	{
		if (uiExitButton != null)
			UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonPressed;
		if (uiConfirmButton != null)
			UIEventListener.Get(uiConfirmButton.gameObject).onClick += OnConfirmButtonPressed;
		if (uiSortOrderButton != null)
			UIEventListener.Get(uiSortOrderButton.gameObject).onClick += OnSortOrderButtonPressed;
		if (uiSortPopup != null)
		{
			int[] keys = sortKeys;
			for (int i = 0; i < keys.Length && i < uiSortPopup.IndexCount(); i++)
				uiSortPopup.SetPopupButtonName(i, GetSortKeyName(keys[i]));
			uiSortPopup.SetSelectIndex(System.Math.Max(0, System.Array.IndexOf(keys, savedSortKey)));
			uiSortPopup.OnSelectPopupButtonEvent += OnSelectSortPopup;
		}
	}

	/// <summary>
	/// While shown, the list follows the lord's creatures (bought, composed, consumed, grown).
	/// </summary>
	protected override void OnEnable()
	{
		EventGenerator.instance.OnInventoryCreature += OnInventoryCreature;
		EventGenerator.instance.OnInvenvoryGUISortEvent += OnInvenvoryGUISort;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnInventoryCreature -= OnInventoryCreature;
		EventGenerator.instance.OnInvenvoryGUISortEvent -= OnInvenvoryGUISort;
	}

	void OnInventoryCreature(CreatureInventoryEventType invenEvent, long creatureInstanceID, bool isSuccess)
	{
		RefreshList();
	}

	/// <summary>
	/// The filter popup changed the filter: the list is made again under it.
	/// </summary>
	void OnInvenvoryGUISort(InventoryGUISortEventType eventType)
	{
		RefreshList();
	}

	/// <summary>
	/// The keys the sort popup offers, in its buttons' order, and the saved key (numbers of the
	/// list's sort type); the base sorts heroes.
	/// </summary>
	protected virtual int[] sortKeys
	{
		get
		{
			return new int[] { (int)InventoryCreatureSortType.Level, (int)InventoryCreatureSortType.Grade, (int)InventoryCreatureSortType.Power,
				(int)InventoryCreatureSortType.Name, (int)InventoryCreatureSortType.Time, (int)InventoryCreatureSortType.DataId };
		}
	}

	protected virtual string GetSortKeyName(int key)
	{
		return StringTableManager.GetString((InventoryCreatureSortType)key);
	}

	protected virtual int savedSortKey
	{
		get { return (int)GameConfig.instance.creatureSortType; }
		set { GameConfig.instance.creatureSortType = (InventoryCreatureSortType)value; }
	}

	/// <summary>
	/// The key picked in the sort popup is saved and the list sorted by it.
	/// </summary>
	void OnSelectSortPopup(int index)
	{
		savedSortKey = sortKeys[index];
		RefreshList();
	}

	/// <summary>
	/// Highest first or lowest first, saved.
	/// </summary>
	void OnSortOrderButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GameConfig.instance.SetInverseOrder(GameConfig.instance.inverseOrder == 1 ? 2 : 1);
		RefreshList();
	}

	public virtual void Init(InventoryKind kind, int maxSelect)
	{
		inventoryKind = kind;
		maxSelectCount = maxSelect;
		selectedPortraits.Clear();
	}

	public virtual void OpenInventory()
	{
		OpenWindow();
		RefreshList();
	}

	/// <summary>
	/// The entries this window lists; the base lists the owned creatures or monsters by kind.
	/// </summary>
	protected virtual IEnumerable<InventoryDataBase> GetItems()
	{
		if (inventoryKind == InventoryKind.Monster)
		{
			foreach (InventoryMonsterData monster in InventoryMonsterManager.instance.monsterItems)
				yield return monster;
			yield break;
		}
		foreach (InventoryCreatureData creature in InventoryCreatureManager.instance.creatureItems)
			yield return creature;
	}

	protected virtual PortraitIconBase GetIconPrefab(WidgetGUIPrefabs prefabs)
	{
		if (inventoryKind == InventoryKind.Monster)
			return prefabs.monsterIconPrefab;
		return prefabs.playerInvenIconPrefab;
	}

	/// <summary>
	/// Rebuilds the portraits from the current inventory; selections are dropped.
	/// </summary>
	protected void RefreshList()
	{
		UtilFunc.DestroyChild(uiIconRoot);
		portraits.Clear();
		selectedPortraits.Clear();

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconBase prefab = GetIconPrefab(prefabs);
		foreach (InventoryDataBase item in GetItems())
		{
			PortraitIconBase icon = Instantiate(prefab) as PortraitIconBase;
			UtilFunc.SetTransform(icon.gameObject, uiIconRoot, prefab.transform);
			icon.UpdateDisplay(item);
			icon.portraitIndex = portraits.Count;
			icon.OnSelectPortraitEvent += OnSelectPortrait;
			portraits.Add(icon);
		}

		if (uiScrollView != null)
			uiScrollView.ResetPosition();
	}

	public PortraitIconBase GetPortraitAtId(long instanceId)
	{
		foreach (PortraitIconBase icon in portraits)
		{
			if (icon.curItem != null && icon.curItem.instanceId == instanceId)
				return icon;
		}
		return null;
	}

	protected PortraitIconBase GetPortraitAtDataId(int dataId)
	{
		foreach (PortraitIconBase icon in portraits)
		{
			if (icon.dataID == dataId)
				return icon;
		}
		return null;
	}

	/// <summary>
	/// Toggles the tapped portrait; with one pick allowed a new pick replaces the old one.
	/// </summary>
	protected virtual void OnSelectPortrait(PortraitIconBase icon)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (selectedPortraits.Contains(icon))
		{
			selectedPortraits.Remove(icon);
			icon.UpdateDisplayAtSelect(false);
		}
		else if (maxSelectCount <= 1)
		{
			foreach (PortraitIconBase selected in selectedPortraits)
				selected.UpdateDisplayAtSelect(false);
			selectedPortraits.Clear();
			selectedPortraits.Add(icon);
			icon.UpdateDisplayAtSelect(true);
		}
		else if (selectedPortraits.Count < maxSelectCount)
		{
			selectedPortraits.Add(icon);
			icon.UpdateDisplayAtSelect(true);
		}
		if (OnSelectItemEvent != null)
			OnSelectItemEvent(icon);
	}

	/// <summary>
	/// The picked entry of a one-pick list (null: none).
	/// </summary>
	public InventoryDataBase selectedItem
	{
		get { return selectedPortraits.Count > 0 ? selectedPortraits[0].curItem : null; }
	}

	protected virtual void OnConfirmButtonPressed(GameObject go)
	{
		OnExitButtonPressed(go);
	}

	/// <summary>
	/// Closes the inventory (a list of the equipment menu, the menu with it) and opens the window
	/// it goes back to; the base goes to the lobby.
	/// </summary>
	protected virtual void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		EquipmentMenuGUI menu = NGUITools.FindInParents<EquipmentMenuGUI>(transform);
		if (menu != null)
			menu.CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// Registers the tutorial's target: the portrait of the given data id for a member pick,
	/// otherwise the confirm or exit button.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		GameObject target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.ConfirmAttackTeamSet:
			case TutorialUIBtnPhase.ExpeditionPopupConfirmButton:
			case TutorialUIBtnPhase.SoldierEnterDungeon:
				target = uiConfirmButton != null ? uiConfirmButton.gameObject : null;
				break;
			case TutorialUIBtnPhase.ExitAttackTeamSet:
				target = uiExitButton != null ? uiExitButton.gameObject : null;
				break;
			default:
				PortraitIconBase icon = iconDataID > 0 ? GetPortraitAtDataId(iconDataID) : (portraits.Count > 0 ? portraits[0] : null);
				target = icon != null ? icon.gameObject : null;
				break;
		}
		if (target != null && target.activeSelf)
			eventBtn.SetEventGameObject(target, target.transform.parent, -1, true, true);
	}
}
