using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The activities running now (opened by the lobby's activity button, which asks the mission list
/// first): each mission a row of the activity list item (its order, and the button that takes its
/// reward once it is complete), following AchievementEventManager's state.
/// </summary>
public class ActivityGUI : WindowGUI
{
#pragma warning disable 649
	[SerializeField] private UIButton uiCloseButton;
	[SerializeField] private GameObject uiListRoot;
#pragma warning restore 649

	// Each row's reward button and its mission.
	private readonly Dictionary<GameObject, AchievementEventInfo> missionRows = new Dictionary<GameObject, AchievementEventInfo>();

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		AchievementEventManager.instance.OnUpdateAttendanceMissionState += UpdateDisplay;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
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
		foreach (GameObject rewardButton in missionRows.Keys)
			Destroy(rewardButton.transform.parent.gameObject);
		missionRows.Clear();

		WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		foreach (AchievementEventInfo mission in AchievementEventManager.instance.GetRunningActivityMissions())
		{
			GameObject row = NGUITools.AddChild(uiListRoot, widgetPrefab.activityListItem);
			row.transform.Find("uiOrderLabel").GetComponent<UILabel>().text = mission.order.ToString();
			GameObject rewardButton = row.transform.Find("uiRewardButton").gameObject;
			rewardButton.SetActive(mission.is_complete && !mission.is_reward);
			UIEventListener.Get(rewardButton).onClick += OnRewardButton;
			missionRows.Add(rewardButton, mission);
		}
	}

	private void OnRewardButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		AchievementEventInfo mission = missionRows[go];
		NetworkManager.instance.SendGetAttendanceMissionReward(mission.event_id, DataFunc.ConvertHexU32(mission.eacv_code));
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
