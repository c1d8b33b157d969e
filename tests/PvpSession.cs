using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The PvP lobby's session: the tables an opponent's team, the PvP window, the arena and the dimension break are built
// with, and the dimension break's detail reached from the PvP lobby (PvpTests, ModeSendsTests).
public abstract class PvpSession : LobbySession
{
	// The tables the PvP window and the arena are built with, besides the creatures'.
	static readonly Type[] Tables = { typeof(ArenaScheduleManager), typeof(ArenaRuleDataManager), typeof(DungeonDataManager),
		typeof(RegionDataManager), typeof(RouteDataManager) };

	protected override void ClearManagers()
	{
		((System.Collections.IDictionary)typeof(DungeonManager).GetField("_dungeonClears", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DungeonManager.instance)).Clear();
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		HandCreatureTables("PvPGradeGuideManager", "CreatureHideTableManager", "CombatPowerTableManager", "PackageEventControlManager");
		// The reward table the reward tab lists.
		Table("PvpRewardManager", "{ \"_pvpId\": 1, \"_title\": \"First\", \"_gold\": 500 }, { \"_pvpId\": 2, \"_title\": \"Second\", \"_gold\": 300 }");
		PVPManager.instance.Shutdown();
		PVPUserRankManager.instance.Clear();
		InventoryCreatureManager.instance.Clear();
		// This device saw the season running (the new season's popup is its own test's).
		ES2.Save<int>(1, Global.tagPVPSeason);
	}

	public override void Dispose()
	{
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		base.Dispose();
	}

	// The PvP lobby's dimension break button, the stage handed: the region's list opens on the match's answer, and its
	// first dungeon's detail is opened.
	protected DimensionDungeonDetailInfoGUI OpenDimensionDetail()
	{
		HandStage(0x501, 1280, (int)RegionType.Dimension);
		OpenMenus(MenuLockType.DimensionBreak);
		PressInPvpLobby("uiDimensionButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonList));
		DungeonListMenuGUI list = GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI;
		Assert.True(UICamera.Click(Field<SpriteOnOff[]>(list, "uiDungeonButtons")[0].gameObject));
		return GUIManager.instance.GetWindow(WindowType.DungeonInfoDimension) as DimensionDungeonDetailInfoGUI;
	}
}
