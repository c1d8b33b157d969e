using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Soul gear window of a hero: one row (SoulGearListItem) per soul gear of the table made for the
/// hero, whose buttons make the gear from its material, put it on the hero or take it off; the rows
/// follow the answers. Weapon check box, examine and summon buttons are the tutorial's targets; exit
/// closes the window.
/// </summary>
public class SoulGearGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiWeaponCheckBox;

	[SerializeField]
	private UIButton uiExamineButton;

	[SerializeField]
	private UIButton uiSummonButton;

	[SerializeField]
	private UIButton uiExitButton;

	[SerializeField]
	private Transform uiListRoot;

	private InventoryCreatureData creature;

	private readonly List<SoulGearListItem> rows = new List<SoulGearListItem>();

	protected override void Awake()
	{
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonPressed;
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

	/// <summary>
	/// Opens the window on the hero's soul gear.
	/// </summary>
	public void OpenSoulGear(InventoryCreatureData target)
	{
		creature = target;
		OpenWindow();
		UtilFunc.DestroyChild(uiListRoot);
		rows.Clear();
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		SoulGearListItem prefab = prefabs.soulGearListItem;
		foreach (SoulGearTable table in SoulGearTableManager.instance.data)
		{
			if (!GameRule.IsSameCreature(table.creatureId, creature.dataId))
				continue;
			SoulGearListItem row = Instantiate(prefab) as SoulGearListItem;
			UtilFunc.SetTransform(row.gameObject, uiListRoot, prefab.transform);
			rows.Add(row);
			UpdateRow(row, table);
		}
	}

	/// <summary>
	/// The row of the table's gear, beside the gear the hero wears of its part.
	/// </summary>
	private void UpdateRow(SoulGearListItem row, SoulGearTable table)
	{
		InventorySoulGearData worn = creature.GetActiveSoulGear((SoulGearParts)table.partsType);
		row.SetSoulGear(worn != null ? worn.data : null, table, creature);
	}

	/// <summary>
	/// A gear made, put on or taken off: the rows show it.
	/// </summary>
	private void OnInventoryCreature(CreatureInventoryEventType invenEvent, long creatureInstanceID, bool isSuccess)
	{
		if (invenEvent != CreatureInventoryEventType.UpdateSoulGearEquip || creature == null)
			return;
		foreach (SoulGearListItem row in rows)
			UpdateRow(row, row.GetSoulGearTable());
	}

	private void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.SoulGearWeaponeCheckBox:
				target = uiWeaponCheckBox;
				break;
			case TutorialUIBtnPhase.SoulGearExaminButton:
				target = uiExamineButton;
				break;
			case TutorialUIBtnPhase.SoulGearSummonButton:
				target = uiSummonButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
