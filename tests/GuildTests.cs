using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 18 (guild) behind the key, through the guild windows' own buttons against the server stand-in;
// other lords' moves (a master letting the lord in, inviting) are their devices' requests.
public class GuildTests : LobbySession
{
	protected override void ClearManagers()
	{
		GuildSystemManager.instance.SetMyGuildInfo(null, null, 0, false);
		GuildSystemManager.instance.SetRecommendGuildList(null);
		GuildSystemManager.instance.SetInvitedGuildList(null);
		GuildSystemManager.instance.SetRequestMemberList(null);
		FriendManager.instance.Clear();
	}

	public override void Dispose()
	{
		SetStatic(typeof(GuildMarkCustomManager), "_instance", null);
		SetStatic(typeof(GuildAttendanceDataManager), "_instance", null);
		base.Dispose();
	}

	// A lord without a guild finds one by name and asks to join; a full guild refuses the asking. The
	// lord is let in only when its master accepts, and the guild then opens as the lord's, checking
	// the lord's attendance.
	[Fact]
	public void GuildFoundByNameIsAskedAndJoinedWhenItsMasterAccepts()
	{
		GameServer.Account master = Master("Knights");
		Master("Knaves");
		server.Packets.Guilds[1].MaxCount = 1;
		GuildNoMemberGUI window = OpenGuild<GuildNoMemberGUI>(WindowType.GuildNoMemberGUI);
		RunUntil(() => Items<GuildNoMemberListItem>(window).Length == 2);

		Field<UIInput>(window, "uiSearchInput").value = "knig";
		Click(window, "uiSearchButton");
		RunUntil(() => Items<GuildNoMemberListItem>(window).Length == 1);
		GuildNoMemberListItem knights = Items<GuildNoMemberListItem>(window)[0];
		Assert.Equal("KnightsMaster", Field<UILabel>(knights, "uiMasterLabel").text);
		Click(knights, "uiJoinButton");
		RunUntil(() => !Field<UIButton>(knights, "uiJoinButton").gameObject.activeSelf);
		Assert.Null(server.Packets.GuildOf(lord.LordIdx));

		Field<UIInput>(window, "uiSearchInput").value = "knav";
		Click(window, "uiSearchButton");
		RunUntil(() => Field<UILabel>(Items<GuildNoMemberListItem>(window)[0], "uiNameLabel").text == "Knaves");
		Click(Items<GuildNoMemberListItem>(window)[0], "uiJoinButton");
		AssertRefused();
		Assert.Empty(server.Packets.Guilds[1].Requests);
		AssertNoException();

		// The lord goes back to the main lobby; once the master has accepted, the guild is the lord's.
		Click(window, "uiCloseButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.Equal(0, (int)Answer(master, "REQ_MANAGE_GUILD", "\"manage_idx\":1,\"selected_lord_idx\":" + lord.LordIdx)["ERROR"]);
		OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);
		Assert.Equal(GuildUserType.Member, GuildSystemManager.instance.guildUserType);
		Assert.Equal("Knights", GuildSystemManager.instance.guilduserinfo.guildName);
		// Entering checked the lord's attendance.
		Assert.Equal(1, GuildSystemManager.instance.todayAttendanceCount);
		Assert.True(GuildSystemManager.instance.GetFindMemberInMenu(lord.LordIdx).is_attendace);
	}

	// A lord founds a guild under a free name (a taken one is refused and the lord stays without)
	// and its lobby opens with the lord as master.
	[Fact]
	public void GuildFoundedUnderAFreeNameOpensItsLobbyAsMaster()
	{
		Master("Knights");
		GuildNoMemberGUI window = OpenGuild<GuildNoMemberGUI>(WindowType.GuildNoMemberGUI);
		UIInput name = Field<UIInput>(window, "uiCreateInput");

		// Founding takes the guild's mark from the mark editor first.
		HandDecryptedBundle("guildmarkcustom_cn", "GuildMarkCustomManager", "{ \"_customCostFirst\": 0, \"_customCost\": 100 }");
		Action found = () =>
		{
			Click(window, "uiCreateButton");
			Click(GUIManager.instance.GetWindow(WindowType.GuildMarkPopupGUI), "uiSubEditMarkButton");
		};
		name.value = "Knights";
		found();
		AssertRefused();
		Assert.Null(server.Packets.GuildOf(lord.LordIdx));
		Assert.True(window.isOpened);

		name.value = "Wardens";
		found();
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI));
		Assert.Equal(GuildUserType.Master, GuildSystemManager.instance.guildUserType);
		Assert.Equal("Wardens", server.Packets.GuildOf(lord.LordIdx).Name);
		Assert.False(window.isOpened);
		AssertNoException();
	}

	// Two guilds invite the lord; taking a full guild's invitation is refused, taking the other's
	// brings the lord into it.
	[Fact]
	public void InvitationTakenBringsTheLordIntoTheGuild()
	{
		GameServer.Account knights = Master("Knights"), knaves = Master("Knaves");
		Answer(knights, "REQ_INVITE_GUILD", "\"invited_lord_idx\":" + lord.LordIdx);
		Answer(knaves, "REQ_INVITE_GUILD", "\"invited_lord_idx\":" + lord.LordIdx);
		server.Packets.GuildOf(knaves.LordIdx).MaxCount = 1;
		GuildNoMemberGUI window = OpenGuild<GuildNoMemberGUI>(WindowType.GuildNoMemberGUI);

		Click(window, "uiInviteTabButton");
		RunUntil(() => Items<GuildNoMemberListItem>(window).Any(item => Field<UIButton>(item, "uiAcceptButton").gameObject.activeSelf));
		GuildNoMemberListItem[] invitations = Items<GuildNoMemberListItem>(window);
		Assert.Equal(2, invitations.Length);
		Click(invitations.First(item => Field<UILabel>(item, "uiNameLabel").text == "Knaves"), "uiAcceptButton");
		AssertRefused();
		Assert.Null(server.Packets.GuildOf(lord.LordIdx));

		Click(invitations.First(item => Field<UILabel>(item, "uiNameLabel").text == "Knights"), "uiAcceptButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI));
		Assert.Equal(GuildUserType.Member, GuildSystemManager.instance.guildUserType);
		Assert.Equal(knights.LordIdx, server.Packets.GuildOf(lord.LordIdx).Members[0]);
		AssertNoException();
	}

	// The lord's own guild with other members.
	GameServer.Guild OwnGuild(params GameServer.Account[] members)
	{
		Assert.Equal(0, (int)Answer(lord, "REQ_ESTABLISH_GUILD", "\"guild_name\":\"Wardens\"")["ERROR"]);
		GameServer.Guild guild = server.Packets.GuildOf(lord.LordIdx);
		foreach (GameServer.Account member in members)
			guild.Members.Add(member.LordIdx);
		return guild;
	}

	GameServer.Account Lord(string name)
	{
		return server.Packets.Accounts.Create("site-" + name, name, server.Packets.NewAccount);
	}

	// The master's member list (from the lobby's member button) expels a member and its count
	// follows; the master's own row has no expel button.
	[Fact]
	public void MasterExpelsAMemberAndTheCountFollows()
	{
		GameServer.Guild guild = OwnGuild(Lord("Ann"), Lord("Bob"));
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);
		Click(lobby, "uiGuildMemberButton");
		GuildManagerGUI window = GUIManager.instance.GetWindow(WindowType.GuildManagerGUI) as GuildManagerGUI;
		GuildManagerEliminateGUI members = Field<GuildManagerEliminateGUI>(window, "uiEliminatePage");
		RunUntil(() => Items<GuildMemberListItem>(members).Length == 3);
		Assert.Equal("3/30", Field<UILabel>(members, "uiLabelMemberCount").text);

		GuildMemberListItem[] rows = Items<GuildMemberListItem>(members);
		Assert.False(Field<GameObject>(rows.First(row => Field<UILabel>(row, "uiNameLabel").text == "Lord"), "uiEliminateButton").activeSelf);
		Click(rows.First(row => Field<UILabel>(row, "uiNameLabel").text == "Bob"), "uiEliminateButton");
		RunUntil(() => Field<UILabel>(members, "uiLabelMemberCount").text == "2/30");
		Assert.Equal(2, Items<GuildMemberListItem>(members).Length);
		Assert.Equal(2, guild.Members.Count);

		Click(window, "uiCloseButton");
		Assert.True(lobby.isOpened);
		Assert.Equal("2/30", Field<UILabel>(lobby, "uiListCount").text);
		AssertNoException();
	}

	// The master's invite page lists the lords asking to join and lets one in (one who joined
	// another guild meanwhile is refused), and invites a lord found by name.
	[Fact]
	public void MasterLetsInALordAskingAndInvitesOneFoundByName()
	{
		GameServer.Guild guild = OwnGuild();
		GameServer.Account ann = Lord("Ann"), bob = Lord("Bob"), cid = Lord("Cid");
		Answer(ann, "REQ_JOIN_GUILD", "\"guild_idx\":" + guild.Idx);
		Answer(bob, "REQ_JOIN_GUILD", "\"guild_idx\":" + guild.Idx);
		server.Packets.Guilds.Add(new GameServer.Guild { Idx = 1, Name = "Knaves", Members = { bob.LordIdx } });
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);
		// The lobby showed the master that lords are asking.
		RunUntil(() => Field<GameObject>(lobby, "uiGuildManagerNewGo").activeSelf);
		Click(lobby, "uiGuildMemberButton");
		GuildManagerGUI window = GUIManager.instance.GetWindow(WindowType.GuildManagerGUI) as GuildManagerGUI;

		Click(window, "uiInviteTabButton");
		RunUntil(() => Items<GuildMemberListItem>(window).Length == 2);
		Func<string, GuildMemberListItem> row = name => Items<GuildMemberListItem>(window).First(item => Field<UILabel>(item, "uiNameLabel").text == name);
		Click(row("Bob"), "uiAcceptButton");
		AssertRefused();
		Click(row("Ann"), "uiAcceptButton");
		RunUntil(() => Items<GuildMemberListItem>(window).Length == 0);
		Assert.Contains(ann.LordIdx, guild.Members);
		Assert.DoesNotContain(bob.LordIdx, guild.Members);

		Field<UIInput>(window, "uiSearchInput").value = "Cid";
		Click(window, "uiInvitePage/uiSearchButton");
		RunUntil(() => Items<GuildMemberListItem>(window).Length == 1);
		Click(row("Cid"), "uiInviteButton");
		RunUntil(() => !Field<GameObject>(row("Cid"), "uiInviteButton").activeSelf);
		Assert.Contains(cid.LordIdx, guild.Invited);
		AssertNoException();
	}

	MessageBoxGUI Box()
	{
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		return MessageBoxManager.instance.messageBox;
	}

	// The master writes the guild's notice in the popup of the lobby's notice button; the lobby and
	// the guild have it.
	[Fact]
	public void MasterWritesTheNoticeTheLobbyShows()
	{
		GameServer.Guild guild = OwnGuild();
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);
		Click(lobby, "uiGuildNoticeModifyButton");
		GuildNoticeWritePopupGUI popup = GUIManager.instance.GetWindow(WindowType.GuildWritePopupGUI) as GuildNoticeWritePopupGUI;
		Assert.True(popup.isOpened);

		Field<UIInput>(popup, "uiNoticeInput").value = "Raid at nine";
		Click(popup, "uiOkButton");
		RunUntil(() => !popup.isOpened);
		Assert.Equal("Raid at nine", guild.Notice);
		Assert.Equal("Raid at nine", Field<UILabel>(lobby, "uiGuildNoticeDetail").text);
		AssertNoException();
	}

	// From the lobby's management popup the master renames the guild for its jewels (a taken name
	// is refused); the lobby shows the new name.
	[Fact]
	public void MasterRenamesTheGuildAndTheLobbyShowsIt()
	{
		Master("Knights");
		GameServer.Guild guild = OwnGuild();
		lord.Jewelry = 500;
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);
		Click(lobby, "uiManageButton");
		Click(GUIManager.instance.GetWindow(WindowType.GuildManagePopupGUI), "uiGuildNameChangeOnOff");
		ShopNickNamePopup popup = GUIManager.instance.GetWindow(WindowType.ChangeNickNamePopup) as ShopNickNamePopup;
		UIInput name = Field<UIInput>(popup, "uiNameInput");

		name.value = "Knights";
		Click(popup, "uiOkButton");
		Box().CloseWindow();
		Assert.Equal("Wardens", guild.Name);
		Assert.True(popup.isOpened);

		name.value = "Rangers";
		Click(popup, "uiOkButton");
		RunUntil(() => !popup.isOpened);
		Assert.Equal("Rangers", guild.Name);
		Assert.Equal("Rangers", Field<UILabel>(lobby, "uiGuildName").text);
		Assert.Equal(500 - server.Packets.GuildCosts.NameJewelry, lord.Jewelry);
		AssertNoException();
	}

	// A member (who has no notice button) leaves after the lobby asks (a cancel keeps the lord in);
	// the lobby gives way to the window for a lord without a guild, listing the guilds after leaving.
	[Fact]
	public void MemberLeavesAndTheNoGuildWindowFollows()
	{
		GameServer.Account master = Master("Knights");
		server.Packets.GuildOf(master.LordIdx).Members.Add(lord.LordIdx);
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);
		Assert.False(Field<SpriteOnOff>(lobby, "uiGuildNoticeModifyButton").gameObject.activeSelf);

		Click(lobby, "uiLeaveButton");
		Click(Box(), "uiCancelButton");
		Assert.True(lobby.isOpened);
		Click(lobby, "uiLeaveButton");
		Click(Box(), "uiOKButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildNoMemberGUI));
		Assert.False(lobby.isOpened);
		Assert.Null(server.Packets.GuildOf(lord.LordIdx));
		Assert.Equal(GuildUserType.NoMember, GuildSystemManager.instance.guildUserType);
		GuildNoMemberGUI window = GUIManager.instance.GetWindow(WindowType.GuildNoMemberGUI) as GuildNoMemberGUI;
		RunUntil(() => Items<GuildNoMemberListItem>(window).Length == 1);
		Assert.Equal("Knights", Field<UILabel>(Items<GuildNoMemberListItem>(window)[0], "uiNameLabel").text);
		AssertNoException();
	}

	// The master disbands the guild from the management popup once alone (while a member is left
	// the popup only says why not); the window for a lord without a guild follows.
	[Fact]
	public void MasterAloneDisbandsAndTheNoGuildWindowFollows()
	{
		GameServer.Account ann = Lord("Ann");
		GameServer.Guild guild = OwnGuild(ann);
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);
		Click(lobby, "uiManageButton");
		WindowGUI manage = GUIManager.instance.GetWindow(WindowType.GuildManagePopupGUI);
		Click(manage, "uiGuildReleaseButton");
		Box().CloseWindow();
		Assert.Contains(guild, server.Packets.Guilds);

		// Once Ann has left, the member list shows the master alone.
		Answer(ann, "REQ_DO_GUILD", "\"do_flag\":0,\"guild_idx\":" + guild.Idx);
		Click(manage, "uiButtonClose");
		Click(lobby, "uiGuildMemberButton");
		WindowGUI members = GUIManager.instance.GetWindow(WindowType.GuildManagerGUI);
		RunUntil(() => Items<GuildMemberListItem>(members).Length == 1);
		Click(members, "uiCloseButton");
		Click(lobby, "uiManageButton");
		Click(manage, "uiGuildReleaseButton");
		Click(Box(), "uiOKButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildNoMemberGUI));
		Assert.DoesNotContain(guild, server.Packets.Guilds);
		Assert.False(lobby.isOpened);
		AssertNoException();
	}

	// The master picks marks in the mark editor's tabs (from the management popup) and confirms at
	// the price shown: the guild's first mark free, the next at the mark table's cost; without the
	// jewels the editor says so and sends nothing.
	[Fact]
	public void MasterChangesTheMarkAtThePriceShown()
	{
		HandDecryptedBundle("guildmarkcustom_cn", "GuildMarkCustomManager", "{ \"_customCostFirst\": 0, \"_customCost\": 100 }");
		server.Packets.GuildCosts.MarkJewelry = 100;
		Answer(lord, "REQ_ESTABLISH_GUILD", "\"guild_name\":\"Wardens\",\"guild_emblem_panel\":-1,\"guild_emblem_logo\":-1");
		GameServer.Guild guild = server.Packets.GuildOf(lord.LordIdx);
		lord.Jewelry = 150;
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);
		Action<string> pick = item =>
		{
			Click(lobby, "uiManageButton");
			Click(GUIManager.instance.GetWindow(WindowType.GuildManagePopupGUI), "uiGuildFlagEditorButton");
			WindowGUI editor = GUIManager.instance.GetWindow(WindowType.GuildMarkPopupGUI);
			Click(editor, "Tabs/TabMark");
			Click(editor, "uiGuildMarkedit/" + item);
			Click(editor, "uiEditCompleteButton");
		};
		WindowGUI confirm = null;
		Func<string> price = () =>
		{
			confirm = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon);
			Assert.True(confirm.isOpened);
			return Field<UILabel>(confirm, "uiPriceLabel").text;
		};

		pick("Item2");
		Assert.Equal("0", price());
		Click(confirm, "uiOKButton");
		RunUntil(() => Field<PortraitIconAsGuildFlagSmall>(lobby, "portraitIcon").spriteMarkName == "Guild_Mark_02");
		Assert.Equal(2 * 256, guild.Logo);
		// The editor stays open; pressed again with nothing changed since, it asks nothing; opened
		// again, it shows the next change's price.
		WindowGUI editor = GUIManager.instance.GetWindow(WindowType.GuildMarkPopupGUI);
		Assert.True(editor.isOpened);
		Click(editor, "uiEditCompleteButton");
		Assert.False(confirm.isOpened);
		Click(editor, "uiCloseButton");
		Assert.Equal(150, lord.Jewelry);

		pick("Item3");
		Assert.Equal("100", price());
		Click(confirm, "uiOKButton");
		RunUntil(() => guild.Logo == 3 * 256);
		Assert.Equal(50, lord.Jewelry);

		RunUntil(() => LordUserManager.instance.lordUser.cash == 50);
		pick("Item1");
		Box().CloseWindow();
		Assert.False(confirm.isOpened);
		Assert.Equal(3 * 256, guild.Logo);
		AssertNoException();
	}

	// A member's guild lobby skill button shows the guild skills of the skill table, each one's name
	// and description; its close button closes it.
	[Fact]
	public void SkillButtonShowsTheGuildSkills()
	{
		Table("GuildSkillInfoManager", "{ \"_guildSkillId\": 1, \"_skillName\": \"Rally\", \"_skillDesc\": \"Attack up\" }, { \"_guildSkillId\": 2, \"_skillName\": \"Guard\", \"_skillDesc\": \"Defense up\" }");
		GuildMaster();
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);

		Click(lobby, "uiGuildSkillButton");
		WindowGUI popup = GUIManager.instance.GetWindow(WindowType.GuildSkillInfoPopup);
		Assert.True(popup.isOpened);
		Assert.Equal("Rally\nAttack up\nGuard\nDefense up", Field<UILabel>(popup, "uiSkillList").text);
		Click(popup, "uiCloseButton");
		Assert.False(popup.isOpened);
		AssertNoException();
	}

	// A member's guild lobby shop button opens the guild shop in the lobby's place; the shop's close
	// brings the guild lobby back, not the main lobby beside it.
	[Fact]
	public void GuildShopClosesBackToTheGuildLobby()
	{
		foreach (string table in new[] { "ShopData", "ShopContentsData", "PackageData", "PackageEventControl", "PackagePopUpTable", "ShopSuggestionTable", "ShopListTable" })
			Table(table + "Manager", "");
		NetworkDefine.urlShopServer = server.Url;
		GuildMaster();
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);

		Click(lobby, "uiGuildShopButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.NormalShop));
		Assert.False(lobby.isOpened);
		Click(GUIManager.instance.GetWindow(WindowType.NormalShop), "uiCloseButton");
		Assert.True(lobby.isOpened);
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		AssertNoException();
	}

	// A member opens the lobby's attendance reward list: it shows the tiers with yesterday's attendance
	// count, as the server's answer gives it, and closes.
	[Fact]
	public void AttendanceRewardListShowsYesterdaysAttendance()
	{
		HandDecryptedBundle("guildattendancedata_cn", "GuildAttendanceDataManager", "{ \"_guildAttendanceNo\": 1, \"_attendanceGold\": 1000, \"_attendanceCash\": -1, \"_attendanceManastone\": -1, \"_attendanceGene\": -1, "
			+ "\"_attendanceMonster\": -1, \"_attendanceWp\": -1, \"_attendanceEquip\": -1, \"_attendanceItem\": -1, \"_attendanceCapsule\": -1, \"_attendanceEnergy\": -1 }");
		GameServer.Account master = Master("Knights");
		GameServer.Guild guild = server.Packets.GuildOf(master.LordIdx);
		guild.Members.Add(lord.LordIdx);
		guild.AttendDays.Add(Tuple.Create(master.LordIdx, DateTime.UtcNow.AddMinutes(lord.ZoneOffset).Date.AddDays(-1)));
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);

		Click(lobby, "uiGuildAttendanceRewardListButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildAttendRewardPopupUI));
		WindowGUI list = GUIManager.instance.GetWindow(WindowType.GuildAttendRewardPopupUI);
		Assert.Equal(1, GuildSystemManager.instance.GetYesterdayAttendanceCount);
		Assert.Single(list.GetComponentsInChildren<GuildAttendanceListItem>(), item => item.gameObject.activeSelf);
		AssertNoException();

		Click(list, "uiCloseButton");
		Assert.False(list.isOpened);
	}

	// A lord without a guild visits a listed guild: its member list shows (with no expel button),
	// and closing it comes back to the no-guild window; a guild disbanded meanwhile is refused.
	[Fact]
	public void VisitShowsTheGuildsMembersAndComesBack()
	{
		GameServer.Account knights = Master("Knights"), knaves = Master("Knaves");
		server.Packets.GuildOf(knights.LordIdx).Members.Add(Lord("Ann").LordIdx);
		GuildNoMemberGUI window = OpenGuild<GuildNoMemberGUI>(WindowType.GuildNoMemberGUI);
		RunUntil(() => Items<GuildNoMemberListItem>(window).Length == 2);
		Func<string, GuildNoMemberListItem> row = name => Items<GuildNoMemberListItem>(window).First(item => Field<UILabel>(item, "uiNameLabel").text == name);

		GuildNoMemberListItem gone = row("Knaves");
		Answer(knaves, "REQ_DESTROY_GUILD", "");
		Click(gone, "uiVisitButton");
		AssertRefused();
		Assert.True(window.isOpened);

		Click(row("Knights"), "uiVisitButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildManagerGUI));
		WindowGUI members = GUIManager.instance.GetWindow(WindowType.GuildManagerGUI);
		RunUntil(() => Items<GuildMemberListItem>(members).Length == 2);
		Assert.All(Items<GuildMemberListItem>(members), item => Assert.False(Field<GameObject>(item, "uiEliminateButton").activeSelf));
		Assert.False(Field<UIButton>(members, "uiInviteTabButton").gameObject.activeSelf);

		Click(members, "uiCloseButton");
		Assert.True(window.isOpened);
		Assert.Equal(GuildUserType.NoMember, GuildSystemManager.instance.guildUserType);
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_MY_GUILD_INFO"));
		for (int i = 0; i < 20; i++)
			Engine.Frame();
		AssertNoException();
	}

	// After a visit, the lord founds a guild: closing its member list comes back to its lobby, not
	// out of the guild as the visit's close did.
	[Fact]
	public void MemberListOfAGuildFoundedAfterAVisitClosesBackToItsLobby()
	{
		Master("Knights");
		HandDecryptedBundle("guildmarkcustom_cn", "GuildMarkCustomManager", "{ \"_customCostFirst\": 0, \"_customCost\": 100 }");
		GuildNoMemberGUI window = OpenGuild<GuildNoMemberGUI>(WindowType.GuildNoMemberGUI);
		RunUntil(() => Items<GuildNoMemberListItem>(window).Length == 1);
		Click(Items<GuildNoMemberListItem>(window)[0], "uiVisitButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildManagerGUI));
		Click(GUIManager.instance.GetWindow(WindowType.GuildManagerGUI), "uiCloseButton");
		Assert.True(window.isOpened);

		Field<UIInput>(window, "uiCreateInput").value = "Wardens";
		Click(window, "uiCreateButton");
		Click(GUIManager.instance.GetWindow(WindowType.GuildMarkPopupGUI), "uiSubEditMarkButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI));
		GuildLobbyGUI lobby = GUIManager.instance.GetWindow(WindowType.GuildLobbyGUI) as GuildLobbyGUI;
		Click(lobby, "uiGuildMemberButton");
		Click(GUIManager.instance.GetWindow(WindowType.GuildManagerGUI), "uiCloseButton");
		Assert.True(lobby.isOpened);
		AssertNoException();
	}
}
