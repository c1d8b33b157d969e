/*
 * Keeps one list of AchievementListItems for the shown achievement type, which UpdateList builds
 * from the achievement table and the player's achievement state. Showing a tab draws that list at
 * once and then sends one request to the server. While the window is enabled, any network answer
 * other than a failed fetch, and any reward, rebuilds the list. The tab buttons map to achievement
 * types by their position, and every rebuild also refreshes the point label.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The achievement window: one tab of achievements at a time (the daily ones first), asked of the
/// server when the tab is shown and listed as AchievementListItems when its answer comes; a taken
/// reward shows again. Reward all opens AchievementAllReward over the tab's reached achievements.
/// </summary>
public class AchievementGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiBackButton;
	[SerializeField]
	private UIButton[] uiTabButtons;		// the tabs 1 (daily) to 5 in order
	[SerializeField]
	private UIButton uiRewardAllButton;
	[SerializeField]
	private UILabel uiPointLabel;
	[SerializeField]
	private GameObject uiListRoot;

	/// <summary>
	/// The type that GetTabAchievements, UpdateList and Reward all read. ShowTab sets it.
	/// </summary>
	private AchievementType shownType = AchievementType.Daily;

	/// <summary>
	/// The rows now on screen. UpdateList destroys all of them before it makes new ones, so rows
	/// never pile up.
	/// </summary>
	private readonly List<AchievementListItem> listItems = new List<AchievementListItem>();

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButton;
		UIEventListener.Get(uiRewardAllButton.gameObject).onClick += OnRewardAllButton;
		foreach (UIButton tab in uiTabButtons)
			UIEventListener.Get(tab.gameObject).onClick += OnTabButton;
	}

	protected override void OnEnable()
	{
		// These are subscribed only while the window is enabled, so a closed window never rebuilds
		// its list.
		EventGenerator.instance.OnAchievementNetworkEvent += OnAchievementNetworkEvent;
		EventGenerator.instance.OnAchievementRewardEvent += OnAchievementRewardEvent;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnAchievementNetworkEvent -= OnAchievementNetworkEvent;
		EventGenerator.instance.OnAchievementRewardEvent -= OnAchievementRewardEvent;
	}

	public override bool OpenWindow()
	{
		if (!base.OpenWindow())
			return false;
		// Runs on every open, before the first tab reads the table by type.
		AchieveDataManager.instance.CategorizeDataByType();
		ShowTab(AchievementType.Daily);
		return true;
	}

	private void ShowTab(AchievementType type)
	{
		shownType = type;
		// The list is drawn first from the data already held, and the answer to the request below
		// rebuilds it.
		UpdateList();
		// The daily ones the server reset since their list was read are renewed.
		if (type == AchievementType.Daily && AchievementManager.instance.isDailyAchieveReset)
			NetworkManager.instance.SendUpdateDailyAchievements();
		else
			NetworkManager.instance.SendGetAchievements(type);
	}

	/// <summary>The tab's achievements the table holds, in the player's state.</summary>
	private List<Achievement> GetTabAchievements()
	{
		// One entry per table row of the shown type, in table order, each looked up by that row's
		// achievement number.
		List<Achievement> achievements = new List<Achievement>();
		for (int i = 0; i < AchieveDataManager.instance.GetDataCount(shownType); i++)
		{
			AchieveData data = AchieveDataManager.instance.GetDataAtIndex(shownType, i);
			achievements.Add(AchievementManager.instance.GetAchievement(shownType, data.achieveNumber));
		}
		return achievements;
	}

	private void UpdateList()
	{
		// The old rows are destroyed and the list cleared first, so each rebuild replaces them.
		foreach (AchievementListItem item in listItems)
			Destroy(item.gameObject);
		listItems.Clear();

		WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		foreach (Achievement achievement in GetTabAchievements())
		{
			AchievementListItem item = Instantiate(widgetPrefab.achievementListItem) as AchievementListItem;
			UtilFunc.SetTransform(item.gameObject, uiListRoot.transform, widgetPrefab.achievementListItem.transform);
			item.SetAchievement(achievement);
			listItems.Add(item);
		}
		// The point total is rewritten on every rebuild, so it follows each answer and reward.
		uiPointLabel.text = AchievementManager.instance.achievementPoint.ToString();
	}

	private void OnAchievementNetworkEvent(AchievementNetworkEventType eventType, ErrorCodes errorCode)
	{
		// A failed fetch leaves in place the rows drawn from the data already held.
		if (eventType != AchievementNetworkEventType.GetAchievementsFailed)
			UpdateList();
	}

	private void OnAchievementRewardEvent(int managedAchievementId)
	{
		UpdateList();
	}

	private void OnTabButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		for (int i = 0; i < uiTabButtons.Length; i++)
		{
			// The buttons map by position: the first (index 0) shows type 1, the daily tab, and
			// the third (index 2) shows type 3.
			if (uiTabButtons[i].gameObject == go)
				ShowTab((AchievementType)(i + 1));
		}
	}

	private void OnRewardAllButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		// The window is created first, so that GetWindow below returns the new instance.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.AchievementAllReward);
		AchievementAllRewardGUI window = GUIManager.instance.GetWindow(WindowType.AchievementAllReward) as AchievementAllRewardGUI;
		// The popup receives every achievement of the shown tab, not only the reached ones.
		window.SetAchievements(GetTabAchievements());
	}

	private void OnBackButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
