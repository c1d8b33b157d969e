using System;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 5, 7, 8, 9, 10 behind the key: the main lobby, heroes, equipment, runes and soul gear, the
// attack team and presets, each through the client's own window, manager, Send method and handler
// against the server stand-in.
public class LobbyHeroEquipTests : LobbySession
{
	static readonly System.Collections.Generic.List<Type> handedTables = new System.Collections.Generic.List<Type>();

	protected override void ClearManagers()
	{
	}

	public override void Dispose()
	{
		foreach (Type table in handedTables)
			SetStatic(table, "_instance", null);
		handedTables.Clear();
		base.Dispose();
	}

	// A table (its manager's type name) handed in decrypted with these rows; dropped after the test.
	static void Table(string type, string rows)
	{
		HandDecryptedBundle(type.Substring(0, type.Length - "Manager".Length).ToLowerInvariant() + "_cn", type, rows);
		Type manager = typeof(GameRule).Assembly.GetType(type);
		SetStatic(manager, "_instance", null);
		handedTables.Add(manager);
	}

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
	}

	[Fact]
	public void LobbyShowsTheLordAndItsUnlockedMenusAndOpensTheHeroes()
	{
		// The equipment menu opens once its dungeon is cleared; the shop's is not.
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.EquipSet).ToString("x"), ClearCount = 1 });
		foreach (string table in new[] { "ShopSuggestionTableManager", "PackagePopUpTableManager" })
			Table(table, "");
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet));

		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		Engine.Frame();
		MainLobbyGUI lobby = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
		LordInfoLobbyGUI info = Field<LordInfoLobbyGUI>(lobby, "uiLordInfo");
		Assert.Equal("Lord", Field<UILabel>(info, "uiNickNameLabel").text);
		Assert.Equal(lord.Gold.ToString(), Field<UILabel>(info, "uiGoldLabel").text);
		Assert.Equal(ButtonState.On, Field<MenuButton>(lobby, "uiButtonEquipMenu").state);
		Assert.Equal(ButtonState.Off, Field<MenuButton>(lobby, "uiButtonShop").state);

		Assert.True(UICamera.Click(Field<MenuButton>(lobby, "uiButtonCreatureInfo").gameObject));
		Engine.Frame();
		Assert.False(lobby.isOpened);
		Assert.True(GUIManager.instance.GetWindow(WindowType.InventoryCreature).isOpened);
	}
}
