using System;
using UnityEngine;
using Xunit;

// Job 20 (world boss) through its windows behind the key: the main lobby's world boss shortcut opens the world boss lobby,
// whose port page repairs the ship, whose battle button reaches the raid, and whose rescue page asks for rescue and rows,
// against the server stand-in.
public class WorldBossTests : LobbySession
{
	// The tables the world boss ship, its rowing game and its raid are built with, besides the creatures'.
	static readonly Type[] Tables = { typeof(DungeonDataManager), typeof(RegionDataManager), typeof(RouteDataManager), typeof(WorldBossWreckTableManager),
		typeof(ExpeditionLevelTableManager), typeof(WorldBossNPClineManager) };

	protected override void ClearManagers()
	{
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		HandCreatureTables();
	}

	public override void Dispose()
	{
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		base.Dispose();
	}

	static void Click(GameObject window, string path)
	{
		Assert.True(UICamera.Click(window.transform.Find(path).gameObject));
	}

	[Fact]
	public void WorldBossLobbyFromTheShortcutRepairsTheDamagedShipByTimeAtThePort()
	{
		// The cycle prepares (the port works until its battle begins); the lord's ship took 40 damage.
		server.Packets.WorldBossStart = DateTime.UtcNow.AddDays(1);
		lord.WorldBossCycle = server.Packets.WorldBossCycle;
		lord.WorldBossDamage = 40;
		GameObject lobby = EnterTheWorldBossLobby();
		// The world boss lobby opened in the main lobby's place.
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.Equal(60, WorldBossRaidManager.instance.worldBossShipInfo.currentShipHp);
		Assert.True(lobby.transform.Find("uiPortPage").gameObject.activeSelf);
		Assert.False(lobby.transform.Find("uiRescuePage").gameObject.activeSelf);

		HandDecryptedBundle("expeditionleveltable_cn", "ExpeditionLevelTableManager", "");
		Click(lobby, "uiPortPage/uiRepairShopButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.WorldBossLobbyRepairGUI));
		Click(GUIManager.instance.GetWindow(WindowType.WorldBossLobbyRepairGUI).gameObject, "btnTimeRepair");
		RunUntil(() => WorldBossRaidManager.instance.worldBossShipInfo.isRepairing);
		Assert.NotEqual(default(DateTime), lord.WorldBossRepairStart);
		// The world boss lobby's Back gives the main lobby in its place.
		Click(GUIManager.instance.GetWindow(WindowType.WorldBossLobbyRepairGUI), "btnExit");
		Click(lobby, "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.False(GUIManager.instance.IsOpen(WindowType.WorldBossLobby));
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The battle button opens the cycle's raid dungeon (a1), whose Enter starts the raid; the ship meanwhile took 40 damage
	// in the lord's raid on another device, which this lobby has not asked for. Given up at once (no blow lands on the ship:
	// this map has no crystal), the result goes out, and the client's ship holds the 60 hp of the result's answer; the
	// result window's exit is the world boss lobby again.
	[Fact]
	public void WorldBossRaidReachedFromTheLobbysBattleButtonBringsBackTheServersShip()
	{
		GameObject lobby = EnterTheWorldBossLobby();
		Assert.Equal(100, WorldBossRaidManager.instance.worldBossShipInfo.currentShipHp);
		lord.WorldBossDamage = 40;
		// The raid's battle tables.
		HandStage(161, 12, 12);
		Click(lobby, "uiPortPage/uiBattleButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.WorldBossDungeonDetailInfo));
		Click(GUIManager.instance.GetWindow(WindowType.WorldBossDungeonDetailInfo).gameObject, "uiEnterButton");
		RunUntilStage(GameStageType.WorldBoss);
		GameStage.instance.MenuExit();
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		// The result window's exit goes back to the world boss lobby.
		Click(GUIManager.instance.GetWindow(WindowType.DungeonResult).gameObject, "uiExitButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.WorldBossLobby) && GameStage.instance == null);
		Assert.Equal(60, WorldBossRaidManager.instance.worldBossShipInfo.currentShipHp);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// A lost ship (distress): reviving it without the jewels is refused and it stays lost; asking for rescue brings the rowing
	// game, whose rowed distance (the wreck table's goal reached) goes out when it ends.
	[Fact]
	public void LostShipAsksForRescueAndRowsInTheRescuePage()
	{
		HandDecryptedBundle("worldbosswrecktable_cn", "WorldBossWreckTableManager", "{ \"_goalDistance\": 3, \"_actionDistance\": 1 }");
		HandDecryptedBundle("worldbossnpcline_cn", "WorldBossNPClineManager", "");
		lord.WorldBossCycle = server.Packets.WorldBossCycle;
		lord.WorldBossState = 2;
		lord.WorldBossDamage = 100;
		lord.Jewelry = 0;
		GameObject lobby = EnterTheWorldBossLobby();
		Assert.True(lobby.transform.Find("uiRescuePage/uiCommonGroup").gameObject.activeSelf);

		Click(lobby, "uiRescuePage/uiCommonGroup/uiReviveRepairButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();
		Assert.Equal(2, lord.WorldBossState);

		Click(lobby, "uiRescuePage/uiCommonGroup/uiRequestRescueButton");
		RunUntil(() => lobby.transform.Find("uiRescuePage/uiMinigameGroup").gameObject.activeSelf);
		Assert.Equal(3, lord.WorldBossState);
		// The start's popup, then the game: three touches reach the goal.
		Transform rowing = lobby.transform.Find("uiRescuePage/uiMinigameGroup/uiRowingPage");
		Click(rowing.gameObject, "uiStartBtn");
		RunUntil(() => rowing.Find("uiGamePlayGroup").gameObject.activeSelf);
		for (int i = 0; i < 3; i++)
			Click(rowing.gameObject, "uiInputArea");
		RunUntil(() => WorldBossRaidManager.instance.worldBossRaidInfo.rowingDistance == 3);
		Assert.Equal(3, lord.WorldBossDistance);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}
}
