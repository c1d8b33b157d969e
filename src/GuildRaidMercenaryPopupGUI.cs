/*
 * One copied creature list is shared by the scroll rows and the tap handler, which both index it.
 * The list is rebuilt on open and again whenever the get-mercenary reply arrives, while the
 * set-mercenary reply only redraws the rows. Every day lookup and request uses the current UTC
 * weekday, so the mark and the request agree on the day. The network handlers are bound only while
 * the popup is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild raid's mercenaries: on open it asks the mercenaries the lord set (SendGetGuildRaidMercenary) and lists the
/// lord's creatures, the strongest first, marking today's mercenary; a row's
/// tap sets its creature as today's mercenary (SendSetGuildRaidMercenaryAtDay), whose answer marks it. The close button
/// closes it.
/// </summary>
public class GuildRaidMercenaryPopupGUI : WindowGUI
{
	/// <summary>
	/// Its listItems map a row's GameObject back to an index into creatures.
	/// </summary>
	[SerializeField]
	private UIScrollView2 uiCreatureScroll;

	[SerializeField]
	private UIButton uiCloseButton;

	/// <summary>
	/// Rebuilt in ShowCreatures and read by row index in both UpdateCreatureRow and
	/// OnCreatureRowPressed, so it must match the count passed to Init.
	/// </summary>
	private readonly List<InventoryCreatureData> creatures = new List<InventoryCreatureData>();

	protected override void Awake()
	{
		// The close button is bound once here, while the network events follow enable and disable.
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdateGetGuildRaidMercenary += ShowCreatures;
		EventGenerator.instance.OnUpdateSetGuildRaidMercenary += OnSetMercenary;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnUpdateGetGuildRaidMercenary -= ShowCreatures;
		EventGenerator.instance.OnUpdateSetGuildRaidMercenary -= OnSetMercenary;
	}

	public override bool OpenWindow()
	{
		// The list shows at once from local inventory data; the reply to the request below
		// rebuilds it through ShowCreatures.
		ShowCreatures();
		NetworkManager.instance.SendGetGuildRaidMercenary();
		return base.OpenWindow();
	}

	private void ShowCreatures()
	{
		// Filling a fresh copy means the power sort reorders this list rather than the manager's
		// creatureItems.
		creatures.Clear();
		creatures.AddRange(InventoryCreatureManager.instance.creatureItems);
		GameRule.SortBySortType(creatures, InventoryCreatureSortType.Power);
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiCreatureScroll.Init(creatures.Count, UpdateCreatureRow, widgets.guildRaidMyMercenaryListItem.gameObject, -1);
		// Init sets the row count and the row callback, and UpdateItemCallback then draws the rows
		// with that callback.
		uiCreatureScroll.UpdateItemCallback();
	}

	private void UpdateCreatureRow(UIListItem item, int index)
	{
		InventoryCreatureData creature = creatures[index];
		// A row is marked only when its instanceId equals the id stored for today's UTC weekday;
		// for example, on a UTC Friday it is compared against GetDayMercenary(DayOfWeek.Friday).
		item.Target.GetComponent<GuildRaidMercenaryListItem>().SetData(creature, GuildRaidManager.instance.GetDayMercenary(DateTime.UtcNow.DayOfWeek) == creature.instanceId);
		// Assigning with = instead of += keeps exactly one handler however often a row is redrawn.
		UIEventListener.Get(item.Target).onClick = OnCreatureRowPressed;
	}

	private void OnCreatureRowPressed(GameObject go)
	{
		// The tapped object is matched to its scroll item, and that item's Index is used to pick
		// the creature from the list.
		InventoryCreatureData creature = creatures[uiCreatureScroll.listItems.Find(item => item.Target == go).Index];
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// This only sends the request; the mark moves when OnSetMercenary redraws the rows.
		NetworkManager.instance.SendSetGuildRaidMercenaryAtDay(creature.instanceId, DateTime.UtcNow.DayOfWeek);
	}

	private void OnSetMercenary(long creatureInstanceId)
	{
		// The rows are redrawn without rebuilding or re-sorting the list, and each row reads the
		// day mercenary again from GuildRaidManager.
		uiCreatureScroll.UpdateItemCallback();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
