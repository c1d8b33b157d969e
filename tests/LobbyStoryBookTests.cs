using System;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Lobby jobs 11 (sub stories: read, reward) and 8 (the equipment dictionary) behind the key, through
// their windows' buttons against the server stand-in.
public class LobbyStoryBookTests : LobbySession
{
	static readonly string[] Tables = { "SubSceneDataManager", "EquipTableManager", "ETCFXManager" };

	protected override void ClearManagers()
	{
		((System.Collections.IDictionary)typeof(SubScenarioClearManager).GetField("_readStories", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SubScenarioClearManager.instance)).Clear();
		((System.Collections.IDictionary)typeof(EquipmentDictionaryManager).GetField("_dictionary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(EquipmentDictionaryManager.instance)).Clear();
	}

	public override void Dispose()
	{
		foreach (string table in Tables)
			SetStatic(typeof(GameRule).Assembly.GetType(table), "_instance", null);
		base.Dispose();
	}

	// A sub story with no condition and 100 gold of reward: its reward, pressed before the story is
	// read, is refused; read, its reward is taken once and shown in the reward popup.
	[Fact]
	public void SubStoryIsReadAndItsRewardTaken()
	{
		HandDecryptedBundle("subscenedata_cn", "SubSceneDataManager", "{ \"_subsceneId\": 1, \"_num\": 1, \"_subsceneDesc\": \"First\", \"_ssCreatureId1\": -1, \"_ssCreatureId2\": -1, " +
			"\"_ssCreatureId3\": -1, \"_ssCreatureId4\": -1, \"_ssRewardGold\": 100, \"_ssRewardPlayerexp\": -1, \"_ssRewardCash\": -1, \"_ssRewardEquip\": -1 }");
		// The reward popup's effect (missing art: no row).
		HandDecryptedBundle("etcfx_cn", "ETCFXManager", "");
		int gold = lord.Gold;
		// The sub stories' dungeon cleared, the lobby's sub story menu pressed.
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.SubScenario).ToString("X"), clear_cnt = 1 });
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.SubScenario, null));
		SubScenarioMenuGUI menu = GUIManager.instance.GetWindow<SubScenarioMenuGUI>(WindowType.SubScenario);
		Engine.Frame();
		SubSceneElement element = Field<UIScrollView2>(menu, "uiScrollView").listItems[0].Target.GetComponent<SubSceneElement>();

		Assert.True(UICamera.Click(Field<UIButton>(element, "uiRewardButton").gameObject));
		Assert.False(PacketLockManager.instance.IsLock("RECV_REWARD_SUB_STORY"));
		Assert.True(UICamera.Click(element.uiEnterButtonObj));
		RunUntil(() => SubScenarioClearManager.instance.IsSubScenarioClear(1));
		Assert.True(UICamera.Click(element.uiRewardButtonObj));
		RunUntil(() => menu.uiRewardPopupGUI.isOpened);
		Assert.Equal(gold + 100, lord.Gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.True(SubScenarioClearManager.instance.IsSubScenarioGetReward(1));
		Assert.True(Field<UIButton>(element, "uiReEnterButton").gameObject.activeSelf);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The client's book misses the server's entry 2 between its own 1 and 3: on open the check finds
	// the count wrong and the whole book comes; each equipment ever owned is marked, the other not.
	[Fact]
	public void DictionaryGetsTheBookEntriesItLacksAndMarksTheOwned()
	{
		HandDecryptedBundle("equiptable_cn", "EquipTableManager", "{ \"_equipId\": 257, \"_equipName\": \"Sword\" }, { \"_equipId\": 258, \"_equipName\": \"Shield\" }, " +
			"{ \"_equipId\": 259, \"_equipName\": \"Helm\" }, { \"_equipId\": 260, \"_equipName\": \"Boots\" }");
		for (int book = 1; book <= 3; book++)
			lord.RowsOf("equip_books").Add(new JsonObject { ["book_idx"] = (long)book, ["equip_code"] = (100 + book).ToString() });
		EquipmentDictionaryManager.instance.AddEquipmentDataID("101", 1);
		EquipmentDictionaryManager.instance.AddEquipmentDataID("103", 3);

		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.EquipmentDictionary, null));
		EquipmentDictionaryUI window = GUIManager.instance.GetWindow<EquipmentDictionaryUI>(WindowType.EquipmentDictionary);
		UIScrollView2 list = Field<UIScrollView2>(window, "uiScrollView");
		RunUntil(() => list.listItems.Count == 4);

		Assert.Equal(3, EquipmentDictionaryManager.instance.count);
		foreach (UIListItem item in list.listItems)
		{
			EquipmentDictionaryElement element = item.Target.GetComponent<EquipmentDictionaryElement>();
			Assert.Equal(Field<UILabel>(element, "uiName").text != "Boots", Field<GameObject>(element, "uiOwnedMark").activeSelf);
		}
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}
}
