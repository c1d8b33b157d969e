/*
 * Rebuilds the mission list and the two reward buttons from AchievementEventManager once on open
 * and again whenever the manager reports an attendance mission state change. After drawing,
 * opening asks the server for the chosen reward of the current schedule event, but only when that
 * event id is valid. The final reward button sends the event id and reward choice that the manager
 * currently holds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The running attendance mission (opened by the lobby, which asks its list first): its missions
/// as AttendanceMissionListItems, the choice of the final reward while none is chosen
/// (HeroSelectPopupGUI) and the final reward once every mission is rewarded. On open the chosen
/// reward is asked; the list follows AchievementEventManager's state. Close goes back to the lobby.
/// </summary>
public class AttendanceMissionPopupGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiCloseButton;
	[SerializeField]
	private UIButton uiChoiceButton;
	[SerializeField]
	private UIButton uiFinalRewardButton;
	[SerializeField]
	private GameObject uiListRoot;

	/// <summary>
	/// The rows now on screen. UpdateDisplay destroys them before building new ones.
	/// </summary>
	private readonly List<AttendanceMissionListItem> listItems = new List<AttendanceMissionListItem>();

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
		UIEventListener.Get(uiChoiceButton.gameObject).onClick += OnChoiceButton;
		UIEventListener.Get(uiFinalRewardButton.gameObject).onClick += OnFinalRewardButton;
	}

	protected override void OnEnable()
	{
		// Subscribed only while the popup is enabled, so a closed popup does not rebuild on state
		// changes.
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
		// Draws at once from what the manager already holds, before any request is sent.
		UpdateDisplay();
		int eventId = AchievementEventManager.instance.currentScheduleEventId;
		// If the id is not valid, no reward choice is requested.
		if (Global.IsValidValue(eventId))
			NetworkManager.instance.SendAttendanceMissionGetChoice(eventId);
		return true;
	}

	private void UpdateDisplay()
	{
		// The old rows are destroyed and the list cleared first, so each rebuild replaces them.
		foreach (AttendanceMissionListItem item in listItems)
			Destroy(item.gameObject);
		listItems.Clear();

		WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		foreach (AchievementEventInfo mission in AchievementEventManager.instance.GetAchievementEventList(AchievementEventManager.instance.currentScheduleEventId))
		{
			AttendanceMissionListItem item = Instantiate(widgetPrefab.attendanceMissionListItem) as AttendanceMissionListItem;
			UtilFunc.SetTransform(item.gameObject, uiListRoot.transform, widgetPrefab.attendanceMissionListItem.transform);
			item.SetMission(mission);
			listItems.Add(item);
		}

		AttendanceMissionState state = AchievementEventManager.instance.currentState;
		// Each button shows in one state only, so at most one of them appears, and any other state
		// hides both.
		uiChoiceButton.gameObject.SetActive(state == AttendanceMissionState.NoSelectedReward);
		uiFinalRewardButton.gameObject.SetActive(state == AttendanceMissionState.AllClear);
	}

	private void OnChoiceButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.OpenWindow(WindowType.HeroSelectPopupGUI);
	}

	private void OnFinalRewardButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Sends the event id and reward choice as the manager holds them when the button is
		// pressed.
		AchievementEventReward reward = AchievementEventManager.instance.GetCurrentAchievementEventReward();
		NetworkManager.instance.SendGetAttendanceMissionRewardFinal(reward.eventId, reward.rewardChoice);
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
