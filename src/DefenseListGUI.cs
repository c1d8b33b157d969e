using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Defense dungeon list: the dragon lair button opens the dungeon list of the first defense region the lord may enter; it
/// is the tutorial's target.
/// </summary>
public class DefenseListGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiDragonLairButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiDragonLairButton.gameObject).onClick += OnDragonLairButton;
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
