using System;
using Xunit;

// Job 17 (nightmare, defense, ticket and event dungeons) behind the key: a defense dungeon started,
// played and its result sent through the client's own Send methods against the server stand-in.
public class LobbyDungeonModesTests : LobbySession
{
	// The dungeon tables are loaded anew from the bundles this class hands, and forgotten after it.
	protected override void ClearManagers()
	{
		SetStatic(typeof(DungeonDataManager), "_instance", null);
		SetStatic(typeof(RegionDataManager), "_instance", null);
		SetStatic(typeof(RouteDataManager), "_instance", null);
	}

	public override void Dispose()
	{
		ClearManagers();
		base.Dispose();
	}

	[Fact]
	public void DefenseDungeonStartedByItsKeyHoldsItsWavesAndItsResultRecordsTheClearAndGivesGold()
	{
		// Defense dungeon 0x801 of a defense region (type 8), 5 stamina a game, started by its manager.
		HandStage(2049, 8, 8);
		server.Packets.DungeonStamina["801"] = 5;
		DungeonManager.instance.SetCurrentDungeon(2049);

		DungeonDefenseManager.instance.StartGame();
		RunUntil(() => LordUserManager.instance.lordUser.dungeonKey != 0);
		int key = LordUserManager.instance.lordUser.dungeonKey;
		Assert.Equal(lord.Game.Key, key);

		// The first start's answer raises the normal start's event, which nothing hears: the second start is sent here.
		Assert.True(NetworkManager.instance.SendDefenseStartGame2nd("801", key, -1, 0));
		RunUntilStage(GameStageType.Defense);
		Assert.True(lord.Game.Started);
		Assert.Equal(45, lord.Stamina);
		Assert.Equal(45, LordUserManager.instance.lordUser.stamina);

		// The waves held are reported as they pass; the result's score is the waves held.
		Assert.True(NetworkManager.instance.SendDefenseWaveGame(2049, 3, false));
		RunUntil(() => lord.Game.Wave == 3);
		int gold = LordUserManager.instance.lordUser.gold;
		DungeonDefenseManager.instance.SendGameResult(3);
		RunUntil(() => lord.Game == null && LordUserManager.instance.lordUser.dungeonKey == 0);
		Assert.Equal(1, lord.ClearStages.Find(s => s.DungeonCode == "801").ClearCount);
		Assert.Equal(3, DungeonManager.instance.GetDungeonClear(2049).dungeonScore);
		Assert.Equal(gold + server.Packets.DungeonReward.Gold, LordUserManager.instance.lordUser.gold);
		// The result is applied as a recorded win.
		Assert.DoesNotContain("OnDefenseGameResult", log.ToString());
	}

	// Event tower's first start gives the key; its answer raises the normal start's event, which nothing hears, so the second
	// start is sent here. The stage loads, and its menu exit sends the lost result (no game left on the server).
	[Fact]
	public void EventTowerStartedByItsSendReachesItsStageAndItsExitSendsTheResult()
	{
		HandStage(0xE01, 14, 14);
		server.Packets.DungeonStamina["E01"] = 5;
		DungeonManager.instance.SetCurrentDungeon(0xE01);
		Assert.True(NetworkManager.instance.SendEventTowerDungeonStartGame(0xE01, false));
		RunUntil(() => LordUserManager.instance.lordUser.dungeonKey != 0);
		Assert.True(NetworkManager.instance.SendEventTowerDungeonStartGame2nd("E01", LordUserManager.instance.lordUser.dungeonKey, -1, 0));
		RunUntilStage(GameStageType.TowerOfGodEventDungeon);
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);
		GameStage.instance.MenuExit();
		RunUntil(() => lord.Game == null);
	}

	// Infinity dungeon 0x601 of region 0x600: its start opens the helper pick, whose confirm sends the mode's own second start.
	[Fact]
	public void InfinityStartGoesThroughTheHelperPickToItsStage()
	{
		HandStage(0x601, 0x600, 5);
		server.Packets.DungeonStamina["601"] = 5;
		DungeonManager.instance.SetCurrentDungeon(0x601);
		// The season the infinity list's answer gives: the month running.
		DungeonInfinityManager.instance.yymm = DateTime.UtcNow.Year % 100 * 100 + DateTime.UtcNow.Month;
		DungeonInfinityManager.instance.StartGame();
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall).transform.Find("uiConfirmButton").gameObject));
		RunUntilStage(GameStageType.InfinityDungeon);
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);
	}

	// Nightmare dungeon 0xB01 of a nightmare region (type 11) with 3 entries a day: its manager's start passes the region's
	// clear count and the mission before it, and sends both starts itself.
	[Fact]
	public void NightmareStartedByItsManagerReachesItsStage()
	{
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 11, \"_regionType\": 11, \"_useNo\": 3 }");
		HandStage(0xB01, 11, 11);
		server.Packets.DungeonStamina["B01"] = 5;
		// The lord has cleared the dungeon's main mission (0xB00), as the clear list gives it.
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = "B00", ClearCount = 1 });
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => DungeonManager.instance.isClearDungeon(0xB00));
		DungeonManager.instance.SetCurrentDungeon(0xB01);
		DungeonNightmareManager.instance.StartGame();
		RunUntilStage(GameStageType.NightMare);
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);
		Assert.True(lord.Game.Started);
	}

	// Ticket dungeon 0xD01 of the ticket region (13): its first start has no caller, so the dungeon info's Enter sends the
	// normal start, and the helper pick's confirm the ticket's own second start; the stage loads and its exit sends the result.
	[Fact]
	public void TicketDungeonEnteredFromItsInfoReachesItsStage()
	{
		HandStage(0xD01, 13, 13);
		server.Packets.DungeonStamina["D01"] = 5;
		DungeonManager.instance.SetCurrentDungeon(0xD01);
		GUIManager.instance.OpenWindow(WindowType.DungeonInfo);
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow(WindowType.DungeonInfo).transform.Find("uiEnterButton").gameObject));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall).transform.Find("uiConfirmButton").gameObject));
		RunUntilStage(GameStageType.TicketDungeon);
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);
		// The menu's exit sends the lost result as the ticket's own (no game left on the server).
		GameStage.instance.MenuExit();
		RunUntil(() => lord.Game == null);
	}

	[Fact]
	public void ResultOfAnotherKeyIsRefusedAndTheGameStaysInPlay()
	{
		server.Packets.DungeonStamina["801"] = 5;
		int key = (int)Answer(lord, "REQ_START_GAME_DEFENCE", "\"dg_code\":\"801\"")["dungeon_key"];
		Answer(lord, "REQ_START_GAME_DEFENCE_2ND", "\"dg_code\":\"801\",\"dg_key\":" + key);

		Assert.True(NetworkManager.instance.SendDefenseGameResult(key + 1, 15, 2049, 1, 3, 0, null));
		RunUntil(() => !PacketLockManager.instance.IsLock("REQ_RESULT_GAME_DEFENCE"));
		Assert.Empty(lord.ClearStages);
		Assert.Equal(key, lord.Game.Key);
	}
}
