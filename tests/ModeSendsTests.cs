using UnityEngine;
using Xunit;

// Issue 32's Sends that had no caller, made from the windows the first commit registers for them: the dimension
// break detail's rematching, restart and restart potions, and the guild raid detail's practice.
public class ModeSendsTests : PvpSession
{
	// The dimension break detail's rematching asks another lord for the same stage: with no other lord it is refused
	// (shown, the match kept), with one it shows him; the input is free after either answer.
	[Fact]
	public void DimensionBreakDetailRematchesTheStageWithAnotherLord()
	{
		Rival("Rival", 5);
		GiveCreatures(lord, 5);
		DimensionDungeonDetailInfoGUI detail = OpenDimensionDetail();
		Assert.Equal("Rival", Field<UILabel>(detail, "uiOppNickNameLabel").text);

		Click(detail, "uiRematchButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal("Rival", Field<UILabel>(detail, "uiOppNickNameLabel").text);
		Assert.False(GUIManager.instance.IsOpen(WindowType.InputBreaker));
		MessageBoxManager.instance.messageBox.CloseWindow();

		GameServer.Account other = Rival("Other", 40);
		Click(detail, "uiRematchButton");
		RunUntil(() => Field<UILabel>(detail, "uiOppNickNameLabel").text == "Other");
		Assert.Equal(other.LordIdx, lord.StageOpponent);
		Assert.Equal("1", Field<UILabel>(detail, "uiStageLabel").text);
		Assert.True(detail.isOpened && !GUIManager.instance.IsOpen(WindowType.InputBreaker));
		AssertNoException();
	}

	// The dimension break detail's restart spends a restart potion and begins the run again: its first stage is matched
	// and shown; with no potion left it is refused (shown, the stage kept).
	[Fact]
	public void DimensionBreakDetailRestartsTheRunAtItsFirstStage()
	{
		Rival("Rival", 5);
		GiveCreatures(lord, 5);
		lord.StageNo = 3;
		lord.PenetrationResets = 10;
		lord.PenetrationResetTime = System.DateTime.UtcNow;
		DimensionDungeonDetailInfoGUI detail = OpenDimensionDetail();
		Assert.Equal("3", Field<UILabel>(detail, "uiStageLabel").text);

		Click(detail, "uiRestartButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(3, lord.StageNo);
		Assert.Equal("3", Field<UILabel>(detail, "uiStageLabel").text);
		MessageBoxManager.instance.messageBox.CloseWindow();

		lord.PenetrationResets = 0;
		Click(detail, "uiRestartButton");
		RunUntil(() => Field<UILabel>(detail, "uiStageLabel").text == "1");
		Assert.Equal(1, lord.PenetrationResets);
		Assert.Equal(9, DimensionBreakManager.instance.myDimensionStaminaInfo.curValue);
		Assert.True(detail.isOpened && !GUIManager.instance.IsOpen(WindowType.InputBreaker));
		AssertNoException();
	}

	// The dimension break detail shows the restart potions; when a potion's recovery clock (as the login gave it) runs
	// out, it asks the server, which gives the potion back, and shows it.
	[Fact]
	public void DimensionBreakDetailTakesBackAPotionWhenItsClockRunsOut()
	{
		Rival("Rival", 5);
		GiveCreatures(lord, 5);
		lord.PenetrationResets = 1;
		lord.PenetrationResetTime = System.DateTime.UtcNow.AddHours(-1);
		DimensionBreakManager.instance.SetMyDimensionStaminaInfo(new Result_UPDATE_RESET_COUNT { potion_count = 9, left_seconds = 1 });
		DimensionDungeonDetailInfoGUI detail = OpenDimensionDetail();
		Assert.Equal("9", Field<UILabel>(detail, "uiPotionLabel").text);

		RunUntil(() => Field<UILabel>(detail, "uiPotionLabel").text == "10");
		Assert.Equal(0, lord.PenetrationResets);
		AssertNoException();
	}

	// The guild raid's list (the lord a member with four creatures) opened, its first dungeon's detail's practice pressed
	// and its battle loaded.
	DungeonListMenuGUI PracticeTheGuildRaid()
	{
		GiveCreatures(lord, 4);
		HandStage(0x501, 1024, 7);
		BattleTests.HandTable("guildraidreward_cn", "GuildRaidRewardManager", "");
		DungeonListMenuGUI list = OpenGuildRaidList();
		Click(WindowType.DungeonList, "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiPracticeButton");
		RunUntilStage(GameStageType.GuildRaidDungeon);
		return list;
	}

	// The guild raid detail's practice starts the raid's dungeon as a practice (its own key) and the battle loads; its
	// end sends the practice's result, which the server takes; the result window's exit is the raid's list again, whose
	// ranking, after the master's raid game, shows the master's score and none of the lord's.
	[Fact]
	public void GuildRaidDetailsPracticeIsPlayedAndScoresNothing()
	{
		GameServer.Account master = GuildMaster();
		DungeonListMenuGUI list = PracticeTheGuildRaid();
		Assert.True(GuildRaidManager.instance.isPracticeMode);
		Assert.Equal(lord.GuildRaidPracticeKey, LordUserManager.instance.lordUser.dungeonKey);

		BattleManager.instance.raidScoreManager.currentPoint = 80;
		GameStage.instance.MenuExit();
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Click(WindowType.DungeonResult, "uiExitButton");
		RunUntil(() => list.isOpened && GameStage.instance == null);

		int key = (int)Answer(master, "REQ_START_GAME_GUILD", "\"dg_code\":\"501\"")["dungeon_key"];
		Answer(master, "REQ_RESULT_GAME_GUILD", "\"dungeon_key\":" + key + ",\"clear_stage\":{\"dg_code\":\"501\",\"score\":120}");
		Click(list, "uiGuildRaidRankingButton");
		RunUntil(() => GuildRaidRankManager.instance.myGuildAttendence == 1);
		Assert.Equal("KnightsMaster", Assert.Single(GUIManager.instance.GetWindow(WindowType.GuildRaidRankingPopupGUI).GetComponentsInChildren<GuildRaidRankingListElement>()).transform.Find("uiNickName").GetComponent<UILabel>().text);
		AssertNoException();
	}

	// The practice's result window's Restart is a practice again (its own key, no raid game started); back in the raid's
	// list, the detail's Enter is the counted raid.
	[Fact]
	public void GuildRaidPracticesRestartIsAPracticeAgain()
	{
		GuildMaster();
		DungeonListMenuGUI list = PracticeTheGuildRaid();
		GameStage practiced = GameStage.instance;
		practiced.MenuExit();
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Click(WindowType.DungeonResult, "uiRestartButton");
		RunUntil(() => GameStage.instance != practiced && GameStage.currentMap != null && !GUIManager.instance.isLoading);
		Assert.True(GuildRaidManager.instance.isPracticeMode);
		Assert.Equal(lord.GuildRaidPracticeKey, LordUserManager.instance.lordUser.dungeonKey);
		Assert.Equal(0, lord.GuildRaidKey);

		GameStage.instance.MenuExit();
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Click(WindowType.DungeonResult, "uiExitButton");
		RunUntil(() => list.isOpened && GameStage.instance == null);
		// The lobby's return unloaded the handed tables; the loading screen of the next game reads them again.
		HandStage(0x501, 1024, 7);
		Click(WindowType.DungeonList, "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiEnterButton");
		RunUntil(() => lord.GuildRaidKey != 0 && LordUserManager.instance.lordUser.dungeonKey == lord.GuildRaidKey);
		AssertNoException();
	}
}
