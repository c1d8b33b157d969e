using UnityEngine;

/// <summary>
/// Dungeon group list: its back button returns to the window reserved by the caller (the world map when none was); the island entry buttons are the tutorial's targets.
/// </summary>
public class DungeonListMenuGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiDimensionIslandButton;

	[SerializeField]
	private UIButton uiLostIslandButton;

	[SerializeField]
	private UIButton uiBackButton;

	[SerializeField]
	private UILabel uiRegionNameLabel;

	[HideInInspector]
	public WindowType reservedReturnMenu = WindowType.None;

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButton;
	}

	/// <summary>
	/// Shows the name of the region entered (DungeonManager.curRegionId).
	/// </summary>
	public override bool OpenWindow()
	{
		RegionData region = RegionDataManager.GetData(DungeonManager.instance.curRegionId);
		uiRegionNameLabel.text = region == null ? string.Empty : region.regionName;
		return base.OpenWindow();
	}

	/// <summary>
	/// Closes the list and opens the reserved window once; the reservation is then cleared.
	/// </summary>
	private void OnBackButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		WindowType returnMenu = reservedReturnMenu != WindowType.None ? reservedReturnMenu : WindowType.DungeonWorldMap;
		reservedReturnMenu = WindowType.None;
		GUIManager.instance.OpenWindow(returnMenu);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.DimensionIslandEntryButton:
				target = uiDimensionIslandButton;
				break;
			case TutorialUIBtnPhase.LostIslandEntryRegionButton:
				target = uiLostIslandButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
