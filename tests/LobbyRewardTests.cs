using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 25 (achievements: a reward by its row, reward all; attendance missions and activities: a day's reward, the
// final reward) through the buttons of their windows, and 26 (attendance: checked at the day's first login, the lobby's
// popup) (27 and 28, the laboratory and the expedition, are in LobbyLaboratoryExpeditionTests), against the server
// stand-in's tables, the lord's goods and the manager's marks changed as the server says.
public class LobbyRewardTests : LobbySession
{
	protected override void ClearManagers()
	{
		AchievementManager.instance.Clear();
		SetStatic(typeof(AchieveDataManager), "_instance", null);
		ExpeditionManager.instance.expeditionContainer.Clear();
		LaboratoryManager.instance.SetToolInfo(new Laboratory_tool_info { tool_type = 1, level = 1 });
		SetStatic(typeof(LaboratoryCooltimeManager), "_instance", null);
		LaboratoryManager.instance.SetToolInfo(new Laboratory_tool_info { tool_type = 2, level = 1 });
		SetStatic(typeof(LaboratoryCountManager), "_instance", null);
		LaboratoryManager.instance.SetToolInfo(new Laboratory_tool_info { tool_type = 3, level = 1 });
		SetStatic(typeof(LaboratoryTimeManager), "_instance", null);
		SetStatic(typeof(AttendanceDataManager), "_instance", null);
		SetStatic(typeof(LaboratoryCultureManager), "_instance", null);
		SetStatic(typeof(CreatureGeneManager), "s_Instance", null);
		SetStatic(typeof(ItemManager), "_instance", null);
		SetStatic(typeof(ItemTypeManager), "_instance", null);
		InventoryItemManager.instance.Clear();
		GeneDataManager.instance.Clear();
		// The attendance missions and activities of the last test go with their schedule.
		AchievementEventManager.instance.event_time_idx = 0;
		AchieveEventScheduleManager.instance.SetData(null);
		foreach (string field in new[] { "_achievements", "_rewards" })
		{
			object kept = typeof(AchievementEventManager).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AchievementEventManager.instance);
			kept.GetType().GetMethod("Clear").Invoke(kept, null);
		}
	}

	public override void Dispose()
	{
		ClearManagers();
		base.Dispose();
	}

	// Achievements of the achievement table (the decrypted bundle and the server's own), reached
	// on the server; the achievement window opened by the lobby's achievement menu, on the tab.
	AchievementGUI ReachAchievements(AchievementType tab, string rowsName, int itemType, string amount, params int[] numbers)
	{
		List<string> rows = new List<string>();
		foreach (int number in numbers)
		{
			rows.Add("{ \"_achieveNumber\": " + number + ", \"_achieveTap\": " + (int)tab + ", \"_resourceType\": " + itemType + ", \"_resourceCount\": " + amount + " }");
			server.Packets.AchieveRewards[number] = new GameServer.AchieveReward { ItemType = itemType, Value1 = amount, Point = 5 };
			lord.RowsOf(rowsName).Add(JsonNode.Parse(tab == AchievementType.Daily
				? "{ \"acv_daily_code\": \"" + number.ToString("X") + "\", \"daily_count\": 3, \"is_achieve\": true, \"is_reward\": false }"
				: "{ \"acv_permanent_code\": \"" + number.ToString("X") + "\", \"permanent_count\": 3, \"is_achieve\": true }"));
		}
		HandDecryptedBundle("achievedata_cn", "AchieveDataManager", string.Join(",", rows));

		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.AchieveMenu, null));
		AchievementGUI window = GUIManager.instance.GetWindow<AchievementGUI>(WindowType.Achievement);
		if (tab != AchievementType.Daily)
			Assert.True(UICamera.Click(window.transform.Find("Tabs/Tab" + (int)tab).gameObject));
		RunUntil(() => Array.TrueForAll(numbers, n => RewardButton(window, n) != null));
		return window;
	}

	// The reward button of the achievement's row, while it is shown.
	static GameObject RewardButton(AchievementGUI window, int number)
	{
		foreach (AchievementListItem item in window.GetComponentsInChildren<AchievementListItem>())
		{
			if (item.transform.Find("uiTitleLabel").GetComponent<UILabel>().text == number.ToString("X6") && item.transform.Find("uiRewardButton").gameObject.activeSelf)
				return item.transform.Find("uiRewardButton").gameObject;
		}
		return null;
	}

	[Fact]
	public void DailyAchievementRewardTakenByItsRowGivesGoldAndPointsAndOnceTakenElsewhereIsRefused()
	{
		AchievementGUI window = ReachAchievements(AchievementType.Daily, "daily_achieves", 2, "300", 0x100001, 0x100002);
		int gold = LordUserManager.instance.lordUser.gold;

		Assert.True(UICamera.Click(RewardButton(window, 0x100001)));
		RunUntil(() => AchievementManager.instance.GetAchievement(AchievementType.Daily, 0x100001).isRewarded);
		Engine.Frame();
		Assert.Null(RewardButton(window, 0x100001));
		Assert.Equal(gold + 300, LordUserManager.instance.lordUser.gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.Equal(5, AchievementManager.instance.achievementPoint);

		// The other one's reward was taken on another device: the server refuses it again.
		Answer(lord, "REQ_REWARD_ACHIEVE", "\"acv_code\":\"100002\"");
		gold = lord.Gold;
		Assert.True(UICamera.Click(RewardButton(window, 0x100002)));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(gold, lord.Gold);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	[Fact]
	public void DailyAchievementsResetByTheServerAreRenewedWhenTheWindowOpens()
	{
		// An answer's is_daily_reset marked the daily ones reset (the stand-in never resets them).
		AchievementManager.instance.isDailyAchieveReset = true;
		List<AchievementNetworkEventType> events = new List<AchievementNetworkEventType>();
		EventGenerator.DelegateAchievementNetwork listener = (eventType, errorCode) => events.Add(eventType);
		EventGenerator.instance.OnAchievementNetworkEvent += listener;
		try
		{
			ReachAchievements(AchievementType.Daily, "daily_achieves", 2, "300", 0x100001);
		}
		finally
		{
			EventGenerator.instance.OnAchievementNetworkEvent -= listener;
		}
		Assert.Equal(new[] { AchievementNetworkEventType.UpdateDailyAchievementsSucceeded }, events);
		Assert.False(AchievementManager.instance.isDailyAchieveReset);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	[Fact]
	public void RewardAllTakesEveryReachedAchievementOfTheTab()
	{
		AchievementGUI window = ReachAchievements((AchievementType)2, "permanent_achieves", 5, "7", 0x200001, 0x200002);

		Assert.True(UICamera.Click(window.transform.Find("uiRewardAllButton").gameObject));
		AchievementAllRewardGUI popup = GUIManager.instance.GetWindow<AchievementAllRewardGUI>(WindowType.AchievementAllReward);
		Assert.True(popup.isOpened);
		Assert.True(UICamera.Click(popup.transform.Find("uiRewardButton").gameObject));
		RunUntil(() => !popup.isOpened);

		Assert.Equal(14, LordUserManager.instance.lordUser.coin);
		Assert.Equal(10, AchievementManager.instance.achievementPoint);
		Assert.Empty(lord.RowsOf("permanent_achieves"));
		Engine.Frame();
		Assert.Null(RewardButton(window, 0x200001));
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// Event 7, an attendance mission (its final reward choices 16 and 17), and event 8, an activity, run today; the
	// lord's state in them as the server keeps it (rows of event_achieves, event_rewards).
	void RunEvents(params string[] rows)
	{
		GameServer.ServerTable schedule = server.Packets.Tables["GET_ACHIEVENT_SCHEDULE"];
		foreach (string evt in new[] { "\"event_id\": 7, \"activity_type\": 1, \"reward_choice1\": 16, \"reward_choice2\": 17", "\"event_id\": 8, \"activity_type\": 1" })
			((JsonArray)schedule.Fields["achieve_event"]).Add(JsonNode.Parse("{ " + evt + ", \"start_date\": \"" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss")
				+ "\", \"end_date\": \"" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "\" }"));
		foreach (string row in rows)
			lord.RowsOf(row.Contains("eacv_code") ? "event_achieves" : "event_rewards").Add(JsonNode.Parse(row));
		NetworkDefine.urlShopServer = server.Url;
		Assert.True(NetworkManager.instance.SendAchieveEventScheduleData());
		RunUntil(() => AchieveEventScheduleManager.GetDataWithValue(AchieveEventSchedule.iEventId, 8) != null);
	}

	// The lobby's button of the window pressed: it asks the mission list and opens the window.
	T OpenMissions<T>(WindowType type, string button) where T : WindowGUI
	{
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		// The button shows once the lobby's own request for the missions is answered.
		GameObject pressed = SettledLobby().transform.Find(button).gameObject;
		Assert.True(pressed.activeInHierarchy);
		Assert.True(UICamera.Click(pressed));
		return GUIManager.instance.GetWindow<T>(type);
	}

	static GameObject MissionRewardButton(Component window, int order)
	{
		foreach (Transform row in window.transform.Find("uiListRoot"))
		{
			if (row.Find("uiOrderLabel").GetComponent<UILabel>().text == order.ToString() && row.Find("uiRewardButton").gameObject.activeSelf)
				return row.Find("uiRewardButton").gameObject;
		}
		return null;
	}

	[Fact]
	public void AttendanceMissionRewardsTheDaysAndThenTheChosenFinalReward()
	{
		RunEvents("{ \"event_id\": 7, \"eacv_code\": \"A1\", \"order\": 1, \"count\": 1, \"is_complete\": true, \"is_reward\": false }",
			"{ \"event_id\": 7, \"eacv_code\": \"A2\", \"order\": 2, \"count\": 1, \"is_complete\": true, \"is_reward\": false }",
			"{ \"event_id\": 7, \"reward_choice\": 16, \"is_final_reward\": false }");
		server.Packets.AchieveRewards[0xA1] = server.Packets.AchieveRewards[0xA2] = new GameServer.AchieveReward { ItemType = 2, Value1 = "100" };
		server.Packets.ChoiceRewards[16] = new GameServer.Mail { ItemType = (int)ServerResourceType.Gold, Value1 = "1000" };
		int gold = lord.Gold;
		AttendanceMissionPopupGUI popup = OpenMissions<AttendanceMissionPopupGUI>(WindowType.AttendanceMissionPopupGUI, "uiAttendanceMission");
		RunUntil(() => MissionRewardButton(popup, 2) != null);

		Assert.True(UICamera.Click(MissionRewardButton(popup, 1)));
		RunUntil(() => LordUserManager.instance.lordUser.gold == gold + 100);
		// The second day was taken on another device: the server refuses it again.
		Answer(lord, "REQ_ACHIEVE_EVENT_REWARD", "\"event_id\":7,\"eacv_code\":\"" + 0xA2 + "\"");
		Assert.True(UICamera.Click(MissionRewardButton(popup, 2)));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();
		Assert.False(popup.transform.Find("uiFinalRewardButton").gameObject.activeSelf);

		// Opened again, every day is rewarded: the final reward chosen is taken.
		popup.CloseWindow();
		popup = OpenMissions<AttendanceMissionPopupGUI>(WindowType.AttendanceMissionPopupGUI, "uiAttendanceMission");
		RunUntil(() => popup.transform.Find("uiFinalRewardButton").gameObject.activeSelf);
		Assert.True(UICamera.Click(popup.transform.Find("uiFinalRewardButton").gameObject));
		RunUntil(() => AchievementEventManager.instance.currentState == AttendanceMissionState.FinalRewared);
		Assert.Equal(gold + 1200, LordUserManager.instance.lordUser.gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	[Fact]
	public void ActivityMissionRewardIsTakenByItsRow()
	{
		RunEvents("{ \"event_id\": 8, \"eacv_code\": \"B1\", \"order\": 1, \"count\": 3, \"is_complete\": true, \"is_reward\": false }");
		server.Packets.AchieveRewards[0xB1] = new GameServer.AchieveReward { ItemType = 2, Value1 = "50" };
		int gold = lord.Gold;
		ActivityGUI window = OpenMissions<ActivityGUI>(WindowType.ActivityGUI, "uiButtonActivity");
		RunUntil(() => MissionRewardButton(window, 1) != null);

		Assert.True(UICamera.Click(MissionRewardButton(window, 1)));
		RunUntil(() => LordUserManager.instance.lordUser.gold == gold + 50);
		Engine.Frame();
		Assert.Null(MissionRewardButton(window, 1));
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	[Fact]
	public void NextDaysLoginChecksAttendanceAndTheLobbyShowsTheTable()
	{
		JsonObject table = (JsonObject)server.Packets.Tables["GET_ATTENDANCE_LIST"].Fields["attendance_list"];
		table["1"] = JsonNode.Parse("{ \"1\": { \"attend_count\": 1, \"attend_year\": \"0\", \"reward_gold\": 100 }, \"2\": { \"attend_count\": 2, \"attend_year\": \"0\", \"reward_gold\": 200 } }");
		lord.AttendDay = lord.AttendDay.AddDays(-1);
		int gold = lord.Gold;

		// The lord comes back the next day: the login answer, as OnLogin takes its attendance.
		JsonNode login = LogIn(lord.SiteUserId, "next-day");
		LordUserManager.instance.lordUser.attendanceCheckCount = (int)login["attend_count"];
		Assert.Equal(2, LordUserManager.instance.lordUser.attendanceCheckCount);
		Assert.Equal(gold + 200, lord.Gold);

		// The lobby's attendance chain asks for the attendance table and opens its popup.
		HandDecryptedBundle("attendancedata_cn", "AttendanceDataManager", "");
		Assert.True(NetworkManager.instance.SendRequestAttendanceList(AttendanceDataManager.LoadData()));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.AttendanceCheckPopupGUI));
		Assert.Equal(200, AttendanceDataManager.GetDataAtIndex(1).attendanceGold);
	}
}
