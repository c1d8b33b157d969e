using UnityEngine;

/// <summary>
/// The equipment menu: the owned equipment (or runes) listed on the right, the grade the list
/// shows, and the menu buttons the tutorial points at. It remembers where it was entered from.
/// </summary>
public class EquipmentMenuGUI : WindowGUI
{
#pragma warning disable 649
	[SerializeField] private InventoryEquipGUI _rightInventory;
	[SerializeField] private InventoryRuneGUI _rightRuneInventory;
	[SerializeField] private UILabel uiShowGradeLabel;
	/// The menu's buttons and the tutorial phases that point at them, pair by pair.
	[SerializeField] private TutorialUIBtnPhase[] buttonPhases;
	[SerializeField] private UIButton[] phaseButtons;
#pragma warning restore 649

	private EquipmentMenuTransferType transferType = EquipmentMenuTransferType.None;
	private byte currentShowGrade;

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
		_rightRuneInventory.CloseWindow();
		_rightInventory.CloseWindow();
		if (isRune)
			_rightRuneInventory.OpenInventory();
		else
			_rightInventory.OpenInventory();
	}

	/// The equipment list shows the grade of the piece the manager picked.
	public void SetUpdateCurrentShowGrade(byte grade)
	{
		currentShowGrade = grade;
		uiShowGradeLabel.text = currentShowGrade.ToString();
	}

	/// A tutorial added equipment: the list is made again to hold it.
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
