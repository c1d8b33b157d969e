using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The activities running now (opened by the lobby's activity button, which asks the mission list
/// first): each mission a row of the activity list item (an AttendanceMissionListItem: its order, and
/// the button that takes its reward once it is complete), following AchievementEventManager's state.
/// </summary>
public class ActivityGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiCloseButton;
	[SerializeField]
	private GameObject uiListRoot;

	private readonly List<GameObject> missionRows = new List<GameObject>();

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	protected override void OnEnable()
	{
		AchievementEventManager.instance.OnUpdateAttendanceMissionState += UpdateDisplay;
	}

	protected override void OnDisable()
	{
		AchievementEventManager.instance.OnUpdateAttendanceMissionState -= UpdateDisplay;
	}

	public override bool OpenWindow()
	{
		if (!base.OpenWindow())
			return false;
		UpdateDisplay();
		return true;
	}

	private void UpdateDisplay()
	{
		foreach (GameObject row in missionRows)
			Destroy(row);
		missionRows.Clear();

		WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		foreach (AchievementEventInfo mission in AchievementEventManager.instance.GetRunningActivityMissions())
		{
			GameObject row = NGUITools.AddChild(uiListRoot, widgetPrefab.activityListItem);
			row.GetComponent<AttendanceMissionListItem>().SetMission(mission);
			missionRows.Add(row);
		}
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
