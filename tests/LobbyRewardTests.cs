using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Xunit;

// Jobs 25 (achievements: daily reward, reward all) and 26 (attendance: checked at the day's first
// login, the lobby's popup) (27 and 28, the laboratory and the expedition, are in LobbyLaboratoryExpeditionTests):
// each through the client's own manager and Send method against the server stand-in's tables, the
// lord's goods and the manager's marks changed as the server says.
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
	}

	public override void Dispose()
	{
		ClearManagers();
		base.Dispose();
	}

	// Achievements of the achievement table (the decrypted bundle and the server's own), reached
	// on the server; the list of their tab read as the achievement menu reads it.
	Achievement[] ReachAchievements(AchievementType tab, string rowsName, int itemType, string amount, params int[] numbers)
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

		Assert.True(NetworkManager.instance.SendGetAchievements(tab));
		Achievement[] achievements = Array.ConvertAll(numbers, n => AchievementManager.instance.GetAchievement(tab, n));
		RunUntil(() => Array.TrueForAll(achievements, a => a.isSubjected));
		return achievements;
	}

	[Fact]
	public void DailyAchievementRewardGivesItsGoldAndPoints()
	{
		Achievement achievement = ReachAchievements(AchievementType.Daily, "daily_achieves", 2, "300", 0x100001)[0];
		int gold = LordUserManager.instance.lordUser.gold;

		Assert.True(NetworkManager.instance.SendReqAchievementReward(0x100001));
		RunUntil(() => achievement.isRewarded);

		Assert.Equal(gold + 300, LordUserManager.instance.lordUser.gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.Equal(5, AchievementManager.instance.achievementPoint);
	}

	[Fact]
	public void RewardAllTakesEveryReachedPermanentAchievement()
	{
		Achievement[] achievements = ReachAchievements((AchievementType)2, "permanent_achieves", 5, "7", 0x200001, 0x200002);

		Assert.True(NetworkManager.instance.SendReqAchievementReward(new List<string> { "200001", "200002" }));
		RunUntil(() => Array.TrueForAll(achievements, a => a.isRewarded));

		Assert.Equal(14, LordUserManager.instance.lordUser.coin);
		Assert.Equal(10, AchievementManager.instance.achievementPoint);
		Assert.Empty(lord.RowsOf("permanent_achieves"));
	}

	[Fact]
	public void AchievementRewardTakenTwiceIsRefused()
	{
		Achievement achievement = ReachAchievements(AchievementType.Daily, "daily_achieves", 2, "300", 0x100002)[0];
		Assert.True(NetworkManager.instance.SendReqAchievementReward(0x100002));
		RunUntil(() => achievement.isRewarded);
		int gold = lord.Gold;

		Assert.True(NetworkManager.instance.SendReqAchievementReward(0x100002));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);

		Assert.Equal(gold, lord.Gold);
		Assert.Equal(gold, LordUserManager.instance.lordUser.gold);
	}

	[Fact]
	public void NextDaysLoginChecksAttendanceAndTheLobbyShowsTheTable()
	{
		JsonObject table = (JsonObject)server.Packets.Tables["GET_ATTENDANCE_LIST"].Fields["attendance_list"];
		table["1"] = JsonNode.Parse("{ \"1\": { \"attend_count\": 1, \"attend_year\": \"0\", \"reward_gold\": 100 }, \"2\": { \"attend_count\": 2, \"attend_year\": \"0\", \"reward_gold\": 200 } }");
		lord.AttendDay = lord.AttendDay.AddDays(-1);
		int gold = lord.Gold;

		// The lord comes back the next day: the login answer, as OnLogin takes its attendance.
		JsonNode login = LogInAgain("next-day");
		LordUserManager.instance.lordUser.attendanceCheckCount = (int)login["attend_count"];
		Assert.Equal(2, LordUserManager.instance.lordUser.attendanceCheckCount);
		Assert.Equal(gold + 200, lord.Gold);

		// The lobby's attendance chain asks for the attendance table and opens its popup.
		HandDecryptedBundle("attendancedata_cn", "AttendanceDataManager", "");
		Assert.True(NetworkManager.instance.SendRequestAttendanceList(AttendanceDataManager.LoadData()));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.AttendanceCheckPopupGUI));
		Assert.Equal(200, AttendanceDataManager.GetDataAtIndex(1).attendanceGold);
	}

	// A new login of the lord; the client takes its session key and access code as at the first.
	JsonNode LogInAgain(string loginCode)
	{
		JsonNode login = Login(lord.SiteUserId, loginCode);
		string serverCode = (string)login["server_code"];
		SetStatic(typeof(SecureDataManager), "authKey", GameServer.SessionKey.Md5Hex(loginCode + serverCode).Substring(0, 32));
		SetStatic(typeof(SecureDataManager), "authIV", GameServer.SessionKey.Md5Hex(serverCode + loginCode).Substring(0, 16));
		NetworkManager.instance.SetAuth((long)login["lord_idx"], (string)login["access_code"]);
		return login;
	}
}
