using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Defense dungeon list: the dragon lair button opens the dungeon list of the first defense region the lord may enter (it
/// is the tutorial's target), whose back button comes back here; the back button goes back to the window reserved by the
/// opener (the main lobby when none was).
/// </summary>
public class DefenseListGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiDragonLairButton;

	[SerializeField]
	private UIButton uiBackButton;

	[HideInInspector]
	public WindowType reservedReturnMenu = WindowType.MainLobby;

	protected override void Awake()
	{
		UIEventListener.Get(uiDragonLairButton.gameObject).onClick += OnDragonLairButton;
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButton;
	}

	private void OnBackButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.OpenWindow(reservedReturnMenu);
	}

	private void OnDragonLairButton(GameObject go)
	{
		List<RegionData> regions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.Defense, true);
		if (regions.Count == 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(regions[0].regionId);
		(GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI).reservedReturnMenu = WindowType.DefenseList;
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.LibraryDragonLairBtn:
				target = uiDragonLairButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
