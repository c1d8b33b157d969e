using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Job 8 behind the key: the equipment actions (grade up, option change, smelt, disassembly, divert,
// transcend), each through the window the equipment menu or the piece's detail popup opens, its
// Send and handler, against the server stand-in.
public class EquipmentActionTests : LobbySession
{
	/// <summary>
	/// Empties the three inventory singletons, since entries left from one test would show in the
	/// next one's lists.
	/// </summary>
	protected override void ClearManagers()
	{
		InventoryCreatureManager.instance.Clear();
		InventoryEquipmentManager.instance.Clear();
		InventoryItemManager.instance.Clear();
	}

	public override void Dispose()
	{
		// The base session is torn down before the inventories are emptied.
		base.Dispose();
		ClearManagers();
	}

	// The lord's pieces (equipment table rows: id = code), in the inventory as the login fills it, the tables
	// their detail reads, and the equipment menu as the lobby's equipment button opens it.
	EquipmentMenuGUI MenuWith(string equipRows, params GameServer.Equipment[] pieces)
	{
		// Codes are hex, so a piece with Code "11" reads table row 17; every test pairs its codes
		// and _equipId values this way.
		Table("EquipTableManager", equipRows);
		// These tables are handed in empty, so the detail finds each of them present with no rows.
		foreach (string table in new[] { "EnchantDataManager", "TranscendEnchantManager", "SpecialOptionTableManager", "EquipSetBonusTableManager", "CombatPowerTableManager", "ETCFXManager" })
			Table(table, "");
		foreach (GameServer.Equipment piece in pieces)
			piece.Idx = server.Packets.Accounts.NextIdx();
		lord.Equipments.AddRange(pieces);
		// An empty list asks for the whole equipment inventory, as the login does.
		Assert.True(NetworkManager.instance.SendGetMyEquipmentInfo(new List<long>()));
		// Waiting for the last piece covers the earlier ones, since all arrive in one reply; an
		// empty pieces array would fail here on index -1.
		RunUntil(() => InventoryEquipmentManager.instance.HasItem(pieces[pieces.Length - 1].Idx));
		return OpenEquipmentMenu();
	}

	// The piece's detail popup, as a tap in the menu's list opens it.
	static EquipmentDetailPopup Detail(EquipmentMenuGUI menu, long idx)
	{
		// A portrait tap is what opens the popup, so a missing portrait for idx fails here.
		Assert.True(UICamera.Click(menu.rightInventory.GetPortraitAtId(idx).gameObject));
		// The popup is a private field of the menu, read by reflection.
		EquipmentDetailPopup popup = Field<EquipmentDetailPopup>(menu, "equipmentDetailPopup");
		Assert.True(popup.isOpened);
		return popup;
	}

	// A golden axe's detail tells its chance, with the golden axe's text.
	[Fact]
	public void GoldenAxesDetailTellsItsChance()
	{
		// String 25653 formats the chance into its {0} placeholder.
		HandStrings("{ \"_id\": 25653, \"_text\": \"Golden axe at {0}\" }");
		GameServer.Equipment axe = new GameServer.Equipment { Code = "11" };
		EquipmentMenuGUI menu = MenuWith("{ \"_equipId\": 17, \"_magicequip\": 1, \"_magicprob\": 0.25 }", axe);
		// A _magicprob of 0.25 shows as "25%" in the description label.
		Assert.Equal("Golden axe at 25%", Field<UILabel>(Detail(menu, axe.Idx), "uiEquipDesc").text);
		AssertNoException();
	}

	[Fact]
	public void GradeUpPopupGradesThePieceUpToItsHighestCountAndThenRefuses()
	{
		GameServer.Equipment sword = new GameServer.Equipment { Code = "11" };
		EquipmentMenuGUI menu = MenuWith("{ \"_equipId\": 17 }", sword);
		// Enough gold that no step in the test is stopped for lack of it.
		lord.Gold = 100000;
		server.Packets.EnchantChance = 100;

		Click(Detail(menu, sword.Idx), "uiEquipGradeUPButton");
		EquipmentGradeUpPopup popup = GUIManager.instance.GetWindow(WindowType.EquipmentGradeUp) as EquipmentGradeUpPopup;
		Assert.True(popup.isOpened);
		Click(popup, "uiAutoGradeUpButton");
		// Auto grade-up runs until count 9, and a single grade-up then brings it to 10.
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).enchantCount == 9);
		Click(popup, "uiGradeUpButton");
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).enchantCount == 10);
		Assert.Equal(10, sword.Enchant);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);

		// At its highest count the buttons are off: nothing more is asked.
		int gold = lord.Gold;
		Assert.Equal(ButtonState.Off, Field<SpriteOnOff>(popup, "uiGradeUpButton").state);
		Click(popup, "uiGradeUpButton");
		Click(popup, "uiAutoGradeUpButton");
		Assert.Equal(gold, lord.Gold);
		AssertNoException();
	}

	// The lord's items (hex code, count), in the inventory as the login fills it, with their item table rows.
	void Items(string itemRows, params GameServer.Item[] items)
	{
		// The same rows feed both item tables.
		Table("ItemManager", itemRows);
		Table("ItemTypeManager", itemRows);
		foreach (GameServer.Item item in items)
		{
			// Each item gets a fresh Idx from the same counter the equipment uses.
			item.Idx = server.Packets.Accounts.NextIdx();
			lord.Items.Add(item);
		}
		Assert.True(NetworkManager.instance.SendGetMyItemInfo());
		// Codes are hex, so "20" counts as item 0x20, or 32. Only the first item's count is
		// awaited; items must be non-empty.
		RunUntil(() => InventoryItemManager.instance.GetItemCount(Convert.ToInt32(items[0].Code, 16)) == items[0].Count);
	}

	static void ClickMessageBox(string button)
	{
		// Asserting that the box is open first makes a click on a box that never appeared fail at
		// this line.
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Click(MessageBoxManager.instance.messageBox, button);
	}

	[Fact]
	public void OptionChangePopupDrawsTheUnlockedOptionsAnewForAStoneAndAsksForOneWithoutIt()
	{
		// Options 1-6 are drawn; the piece has two of 7 (each row's type is its id).
		Table("RandOptionTableManager", string.Join(", ", new[] { 1, 2, 3, 4, 5, 6, 7 }.Select(id => "{ \"_randoptionId\": " + id + ", \"_randoptiontype\": " + id + " }")));
		GameServer.Item stone = new GameServer.Item { Code = "20", Count = 1 };
		Items("{ \"_itemid\": 32, \"_itemImage\": \"Icon_Equip_4-1\" }", stone);
		// Both options start at 7, a type that, per the comment above, is never drawn, so a
		// redrawn option always shows a different value.
		GameServer.Equipment ring = new GameServer.Equipment { Code = "11", Options = { "7", "7" } };
		EquipmentMenuGUI menu = MenuWith("{ \"_equipId\": 17, \"_equipGrade\": 1 }", ring);

		Click(Detail(menu, ring.Idx), "uiEquipOptionChangeButton");
		EquipmentOptionChangePopup popup = GUIManager.instance.GetWindow(WindowType.EquipmentOptionChange) as EquipmentOptionChangePopup;
		Assert.True(popup.isOpened);
		// The first option locked, the change asked and confirmed: only the second is drawn anew.
		Assert.True(UICamera.Click(Field<SpriteOnOff[]>(popup, "uiOptionLocks")[0].gameObject));
		Click(popup, "uiChangeButton");
		// Cancelling the question sends nothing, so the stone's count stays 1.
		ClickMessageBox("uiCancelButton");
		Assert.Equal(1, stone.Count);
		Click(popup, "uiChangeButton");
		ClickMessageBox("uiOKButton");
		// Confirming spends the single stone, which is the signal that the server answered.
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x20) == 0);
		// The locked first option kept its 7.
		Assert.Equal("7", ring.Options[0]);
		Assert.NotEqual("7", ring.Options[1]);
		InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem(ring.Idx);
		Assert.Equal((PotentialType)7, equipment.potentials[0].type);
		Assert.Equal((PotentialType)int.Parse(ring.Options[1]), equipment.potentials[1].type);

		// Without a stone the player is told so, and nothing is asked of the server.
		string options = string.Join(",", ring.Options);
		Click(popup, "uiChangeButton");
		// A notice (no cancel), not the question.
		Assert.False(Field<UIButton>(MessageBoxManager.instance.messageBox, "uiCancelButton").gameObject.activeSelf);
		ClickMessageBox("uiOKButton");
		Assert.Equal(options, string.Join(",", ring.Options));
		AssertNoException();
	}

	[Fact]
	public void SmeltPopupMakesAPieceAtItsHighestCountTheNextForMetalsAndGoldAndSaysWhenTheGoldIsShort()
	{
		// Code "B" is item 0xB, or 11, the metal named in the smelt row; the lord holds exactly
		// the 3 the row asks for.
		GameServer.Item metal = new GameServer.Item { Code = "B", Count = 3 };
		Items("{ \"_itemid\": 11 }", metal);
		// The row applies to a category 1, quality 1, grade 1 piece and costs 3 of metal 11 and
		// 2000 gold.
		Table("SmeltTableManager", "{ \"_equipCategory\": 1, \"_quality\": 1, \"_equipGrade\": 1, \"_metal\": 11, \"_count\": 3, \"_gold\": 2000 }");
		// The sword is at count 10, the highest that grade-up test reached; the axe, at 0, can't
		// be smelted.
		GameServer.Equipment sword = new GameServer.Equipment { Code = "11", Enchant = 10 };
		GameServer.Equipment axe = new GameServer.Equipment { Code = "11" };
		EquipmentMenuGUI menu = MenuWith("{ \"_equipId\": 17, \"_equipCategory\": 1, \"_quality\": 1, \"_equipGrade\": 1 }, { \"_equipId\": 18, \"_equipCategory\": 1, \"_quality\": 2, \"_equipGrade\": 1 }", sword, axe);
		server.Packets.SmeltCodes["11"] = "12";

		// Below its highest count a piece shows the grade-up instead.
		Assert.False(Field<SpriteOnOff>(Detail(menu, axe.Idx), "uiEquipSmeltButton").gameObject.activeSelf);
		Click(Detail(menu, sword.Idx), "uiEquipSmeltButton");
		EquipmentSmeltPopup popup = GUIManager.instance.GetWindow(WindowType.EquipmentSmelt) as EquipmentSmeltPopup;
		Assert.True(popup.isOpened);
		// The cost label reads the row's 2000 gold.
		Assert.Equal("2000", Field<UILabel>(popup, "uiCostGold").text);

		// 1000 gold is below the 2000 cost, so the smelt is refused with a message and the sword
		// keeps code "11".
		lord.Gold = 1000;
		Click(popup, "uiSmeltButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		ClickMessageBox("uiOKButton");
		Assert.Equal("11", sword.Code);

		// With 3000 gold the smelt goes through, leaving 3000 − 2000 = 1000 gold and 3 − 3 = 0
		// metals.
		lord.Gold = 3000;
		Click(popup, "uiSmeltButton");
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).data.equipId == 18);
		Assert.Equal(0, InventoryItemManager.instance.GetItemCount(11));
		Assert.Equal(1000, LordUserManager.instance.lordUser.gold);
		// The result container keeps row 17, the sword's row before the smelt.
		Assert.Equal(17, ItemTransfromResultContainer.instance.equipmentSmeltResult.postEquipTable.equipId);
		AssertNoException();
	}

	[Fact]
	public void DisassemblyWindowBreaksThePickedPiecesForGoldAndMaterialsAndAsksForAPickFirst()
	{
		Table("ItemManager", "{ \"_itemid\": 11 }, { \"_itemid\": 31 }");
		Table("ItemTypeManager", "{ \"_itemid\": 11 }, { \"_itemid\": 31 }");
		GameServer.Equipment sword = new GameServer.Equipment { Code = "11" };
		GameServer.Equipment axe = new GameServer.Equipment { Code = "11" };
		EquipmentMenuGUI menu = MenuWith("{ \"_equipId\": 17 }", sword, axe);
		int gold = LordUserManager.instance.lordUser.gold;

		Click(menu, "uiDisAssemblyButton");
		EquipmentDisAssemblyGUI window = GUIManager.instance.GetWindow(WindowType.EquipmentDisAssembly) as EquipmentDisAssemblyGUI;
		Assert.True(window.isOpened);
		InventoryEquipGUI list = Field<InventoryEquipGUI>(window, "uiInventory");
		// With nothing picked, the button gives a notice without a cancel button and sends
		// nothing.
		Click(window, "uiDisAssemblyButton");
		Assert.False(Field<UIButton>(MessageBoxManager.instance.messageBox, "uiCancelButton").gameObject.activeSelf);
		ClickMessageBox("uiOKButton");

		// Only the sword is picked, so only the sword is broken and the axe stays.
		Assert.True(UICamera.Click(list.GetPortraitAtId(sword.Idx).gameObject));
		Click(window, "uiDisAssemblyButton");
		ClickMessageBox("uiOKButton");
		RunUntil(() => !InventoryEquipmentManager.instance.HasItem(sword.Idx));
		Assert.Equal(new[] { axe }, lord.Equipments);
		Assert.Equal(gold + 500, LordUserManager.instance.lordUser.gold);
		Assert.Equal(1, InventoryItemManager.instance.GetItemCount(0xB));
		Assert.Equal(1, InventoryItemManager.instance.GetItemCount(0x1F));
		// The window's own list drops the broken piece, leaving the axe's icon alone.
		Assert.Equal(1, Field<Transform>(list, "uiIconRoot").childCount);
		AssertNoException();
	}

	[Fact]
	public void DivertWindowMakesThePickedPieceAnotherTypeForItsCostAfterTheCheckAndRefusesWithoutTargetOrLocked()
	{
		// Code "21" is item 0x21, or 33, the divert cost item that the grade 1 cost row asks for
		// once.
		GameServer.Item cost = new GameServer.Item { Code = "21", Count = 1 };
		Items("{ \"_itemid\": 33 }", cost);
		Table("DivertCostManager", "{ \"_grade\": 1, \"_divertCostItem\": 33, \"_divertCost\": 1 }");
		GameServer.Equipment sword = new GameServer.Equipment { Code = "11" };
		// The axe is locked so that it is refused as a divert source.
		GameServer.Equipment axe = new GameServer.Equipment { Code = "11", Locked = true };
		// Both rows share category and grade and differ in _equipType, which makes row 18 a divert
		// target for row 17.
		EquipmentMenuGUI menu = MenuWith("{ \"_equipId\": 17, \"_equipCategory\": 1, \"_equipGrade\": 1, \"_equipType\": 1 }, { \"_equipId\": 18, \"_equipCategory\": 1, \"_equipGrade\": 1, \"_equipType\": 2 }", sword, axe);

		Click(menu, "uiDivertButton");
		EquipmentDivertGUI window = GUIManager.instance.GetWindow(WindowType.EquipmentDivert) as EquipmentDivertGUI;
		Assert.True(window.isOpened);
		InventoryEquipGUI list = Field<InventoryEquipGUI>(window, "uiInventory");
		// No target, then a locked piece: refused.
		Assert.True(UICamera.Click(list.GetPortraitAtId(axe.Idx).gameObject));
		// No target has been chosen yet, so a notice comes up.
		Click(window, "uiDivertOkButton");
		ClickMessageBox("uiOKButton");
		// This sets a target, but the source is still the locked axe, so the next OK is refused as
		// well.
		Click(window, "_rightSelectTrans");
		Click(window, "uiDivertOkButton");
		ClickMessageBox("uiOKButton");
		// The check popup stays closed after both refusals.
		Assert.False(GUIManager.instance.IsOpen(WindowType.EquipmentDivertCheck));

		Assert.True(UICamera.Click(list.GetPortraitAtId(sword.Idx).gameObject));
		Click(window, "_rightSelectTrans");
		Click(window, "uiDivertOkButton");
		// The check popup must be confirmed before any request is sent.
		EquipmentComposeCheckPopupGUI check = GUIManager.instance.GetWindow(WindowType.EquipmentDivertCheck) as EquipmentComposeCheckPopupGUI;
		Assert.True(check.isOpened);
		Click(check, "OKButton");
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).data.equipId == 18);
		// After the divert the piece carries row 18's hex code.
		Assert.Equal("12", sword.Code);
		// The single cost item was spent.
		Assert.Equal(0, InventoryItemManager.instance.GetItemCount(33));
		AssertNoException();
	}

	[Fact]
	public void TranscendPopupOpensACountMoreWithTheItemOrALegendOfTheSamePieceAndRefusesALockedMaterialOrAPieceBelowItsTop()
	{
		GameServer.Item blessing = new GameServer.Item { Code = "1", Count = 1 };
		Items("{ \"_itemid\": 1 }", blessing);
		// Type 1 pieces may transcend up to 3 times, and the first transcend for grade 1 type 1
		// raises the highest count to 11.
		Table("TranscendTableManager", "{ \"_equipType\": 1, \"_transcendMax\": 3 }");
		Table("TranscendEnchantManager", "{ \"_grade\": 1, \"_equipType\": 1, \"_enchantNum\": 11 }");
		// Sword and bow sit at count 10, their top, so both may transcend; the dagger, at 0,
		// serves as material, and the locked piece must be refused as material.
		GameServer.Equipment sword = new GameServer.Equipment { Code = "11", Enchant = 10 };
		GameServer.Equipment bow = new GameServer.Equipment { Code = "11", Enchant = 10 };
		GameServer.Equipment locked = new GameServer.Equipment { Code = "11", Locked = true };
		GameServer.Equipment dagger = new GameServer.Equipment { Code = "11" };
		EquipmentMenuGUI menu = MenuWith("{ \"_equipId\": 17, \"_quality\": 5, \"_equipGrade\": 1, \"_equipType\": 1 }", sword, bow, locked, dagger);
		// Enough gold for both transcends.
		lord.Gold = 10000;

		Click(menu, "uiTranscendButton");
		EquipmentTranscendPopup popup = GUIManager.instance.GetWindow(WindowType.EquipmentTranscend) as EquipmentTranscendPopup;
		Assert.True(popup.isOpened);
		InventoryEquipGUI list = Field<InventoryEquipGUI>(popup, "uiInventory");
		// Transcend reuses the divert check popup, so the test fetches it by that window type.
		EquipmentComposeCheckPopupGUI check = GUIManager.instance.GetWindow(WindowType.EquipmentDivertCheck) as EquipmentComposeCheckPopupGUI;

		// With the item: the sword opens its 11th count.
		Assert.True(UICamera.Click(list.GetPortraitAtId(sword.Idx).gameObject));
		Click(popup, "uiTranscendByItemButton");
		Assert.True(check.isOpened);
		Click(check, "OKButton");
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).maxEnchantCount == 11);
		// The blessing item is spent on the sword.
		Assert.Equal(0, InventoryItemManager.instance.GetItemCount(1));

		// With a piece: a locked one is refused, the dagger is used up for the bow.
		Assert.True(UICamera.Click(list.GetPortraitAtId(sword.Idx).gameObject));
		Assert.True(UICamera.Click(list.GetPortraitAtId(bow.Idx).gameObject));
		Assert.True(UICamera.Click(list.GetPortraitAtId(locked.Idx).gameObject));
		// The locked piece as material gives a notice and leaves the check closed.
		Click(popup, "uiTranscendByEquipButton");
		ClickMessageBox("uiOKButton");
		Assert.False(check.isOpened);
		Assert.True(UICamera.Click(list.GetPortraitAtId(dagger.Idx).gameObject));
		Click(popup, "uiTranscendByEquipButton");
		Click(check, "OKButton");
		RunUntil(() => !InventoryEquipmentManager.instance.HasItem(dagger.Idx));
		Assert.Equal(11, InventoryEquipmentManager.instance.GetItem(bow.Idx).maxEnchantCount);
		Assert.Equal(3, lord.Equipments.Count);

		// Below its new top the sword can't open another.
		Assert.True(UICamera.Click(list.GetPortraitAtId(bow.Idx).gameObject));
		Assert.True(UICamera.Click(list.GetPortraitAtId(sword.Idx).gameObject));
		Click(popup, "uiTranscendByItemButton");
		ClickMessageBox("uiOKButton");
		Assert.False(check.isOpened);
		Assert.Equal(1, sword.Transcend);
		AssertNoException();
	}
}
