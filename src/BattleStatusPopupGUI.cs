/*
 * Builds a scrollable battle status popup. Each OpenWindow call rebuilds a UITable of section
 * header rows and list rows from the PVP, dimension break, dungeon, infinity dungeon and region
 * managers. It then lets the table reposition and resets the scroll view through OnReposition. Row
 * prefabs come from the WidgetGUIPrefabs window, and each row is instantiated, filled, parented
 * under the table and reset to local origin at unit scale. Close input arrives from the close
 * button, the background and the InputController popup action, and all of them route to OnClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleStatusPopupGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;

	[SerializeField]
	private UIButton uiCloseButton;

	[SerializeField]
	private UIScrollView uiScrollView;

	[SerializeField]
	private UITable uiTable;

	[SerializeField]
	private UISprite uiBackground;

	protected override void Awake()
	{
		if (this.uiTitleLabel != null)
		{
			this.uiTitleLabel.text = StringTableManager.GetString(UIText.BattleStatusTitle);
		}
		if (this.uiCloseButton != null)
		{
			// Subscribed once per component lifetime and removed in OnDestroy, not OnDisable, so
			// the button keeps its handler while the window is hidden.
			UIEventListener.Get(this.uiCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClose);
		}
	}

	protected override void OnEnable()
	{
		if (InputController.instance != null)
		{
			// Pushed on every enable and removed in OnDisable with a new delegate to the same
			// method. C# delegates with the same target and method compare equal, which is what
			// lets that removal match this entry.
			InputController.instance.PushPopup(new UIEventListener.VoidDelegate(this.OnClose), false);
		}
		if (this.uiBackground != null)
		{
			// Added here and removed in OnDisable, so repeated enable cycles do not stack extra
			// background handlers.
			UIEventListener.Get(this.uiBackground.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClose);
		}
	}

	protected override void OnDisable()
	{
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(new UIEventListener.VoidDelegate(this.OnClose));
		}
		if (this.uiBackground != null)
		{
			UIEventListener.Get(this.uiBackground.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClose);
		}
	}

	/// <summary>
	/// Empty override with no base call, so WindowGUI.Start does not run for this window.
	/// </summary>
	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
		if (this.uiCloseButton != null)
		{
			UIEventListener.Get(this.uiCloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClose);
		}
	}

	private void DestroyAllItem(Transform parent)
	{
		UtilFunc.DestroyChild(parent);
	}

	private void AddHeaderItem(Transform parent, BattleStatusHeaderItem itemPrefab, string text)
	{
		// Data is set before the clone is parented and activated, while AddListItem activates
		// first. Position and scale are forced afterwards so the row sits at the table's local
		// origin at unit size, whatever SetTransform left.
		BattleStatusHeaderItem component = UnityEngine.Object.Instantiate(itemPrefab) as BattleStatusHeaderItem;
		component.SetData(text);
		UtilFunc.SetTransform(component.gameObject, parent, itemPrefab.transform);
		component.gameObject.SetActive(true);
		component.transform.localPosition = Vector3.zero;
		component.transform.localScale = Vector3.one;
	}

	private void AddListItem(Transform parent, BattleStatusListItem itemPrefab, string content, string info, RegionData regionData, BattleStatusLabelType battleStatusLabelType, bool needUpdateTime = false)
	{
		// needUpdateTime is passed straight to the row. Callers set it true only for DateTime rows
		// that show the "--:--:--" placeholder.
		BattleStatusListItem component = UnityEngine.Object.Instantiate(itemPrefab) as BattleStatusListItem;
		component.gameObject.SetActive(true);
		component.SetData(content, info, regionData, battleStatusLabelType, needUpdateTime);
		UtilFunc.SetTransform(component.gameObject, parent, itemPrefab.transform);
		component.transform.localPosition = Vector3.zero;
		component.transform.localScale = Vector3.one;
	}

	public override bool OpenWindow()
	{
		// The base result is returned unchanged at the end; the rows are rebuilt whether it is
		// true or false.
		bool result = base.OpenWindow();
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		BattleStatusHeaderItem battleStatusHeaderItem = widgetGUIPrefabs.battleStatusHeaderItem;
		Transform headerItemPrefab = battleStatusHeaderItem.transform;
		BattleStatusListItem battleStatusListItem = widgetGUIPrefabs.battleStatusListItem;
		Transform listItemPrefab = battleStatusListItem.transform;
		Transform transform = this.uiTable.transform;
		this.DestroyAllItem(transform);
		this.AddHeaderItem(transform, battleStatusHeaderItem, StringTableManager.GetString(UIText.BattleStatusMatch));
		// The honor stamina row shows the current PVP stamina as "X n", so curValue 5 gives "X 5".
		this.AddListItem(transform, battleStatusListItem, StringTableManager.GetString(UIText.BattleStatusHonor), string.Format("X {0}", PVPManager.instance.myPVPStaminaInfo.curValue), RegionDataManager.GetData(2304), BattleStatusLabelType.HonorStamina, false);
		bool showCountdown = false;
		string text = string.Empty;
		int remainTime = (int)DimensionBreakManager.instance.myDimensionStaminaInfo.GetUpdateRemainTime();
		// A countdown placeholder is shown when stamina is empty or a refill is pending. Only
		// stamina above zero with remainTime 0 or less says a reset is possible. Example: curValue
		// 0 and remainTime 0 give a DateTime countdown row, while curValue 2 and remainTime 0 give
		// a Restartable row.
		if (DimensionBreakManager.instance.myDimensionStaminaInfo.curValue == 0 || remainTime > 0)
		{
			text = "--:--:--";
			showCountdown = true;
		}
		else
		{
			text = StringTableManager.GetString(UIText.BattleStatusResetPossible);
		}
		this.AddListItem(transform, battleStatusListItem, StringTableManager.GetString(UIText.BattleStatusDimensionBreak), text, RegionDataManager.GetData(1280), (!showCountdown) ? BattleStatusLabelType.Restartable : BattleStatusLabelType.DateTime, showCountdown);
		this.AddHeaderItem(transform, battleStatusHeaderItem, StringTableManager.GetString(UIText.BattleStatusLibraryInTheSky));
		// DefenseNormal regions are appended into the Defense list returned by the manager. The
		// merged list is sorted by regionId ascending, so both kinds interleave by id.
		List<RegionData> defenseRegions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.Defense, true);
		List<RegionData> defenseNormalRegions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.DefenseNormal, true);
		foreach (RegionData item in defenseNormalRegions)
		{
			defenseRegions.Add(item);
		}
		defenseRegions.Sort((RegionData e1, RegionData e2) => e1.regionId.CompareTo(e2.regionId));
		for (int i = 0; i < defenseRegions.Count; i++)
		{
			RegionClear regionClear = DungeonManager.instance.GetRegionClear(defenseRegions[i].regionId);
			int clearCount = 0;
			int maxCount = 0;
			// Limited regions take their counts straight from RegionClear. Other regions sum over
			// their dungeon list, skipping dgType 2: clears come from each DungeonClear, with a
			// null one adding 0, and the maximum comes from joinLimit. Example: joinLimits 3 and 2
			// with clears 1 and none give "1/5" through the BattleStatusFractional format.
			if (regionClear.IsLimitedClearCountRegion())
			{
				clearCount = regionClear.clearCount;
				maxCount = regionClear.maxClearCount;
			}
			else
			{
				// Defense-normal regions get a countdown row instead of a count.
				if (defenseRegions[i].regionType == (int)RegionType.DefenseNormal)
				{
					this.AddListItem(transform, battleStatusListItem, defenseRegions[i].regionName, "--:--:--", defenseRegions[i], BattleStatusLabelType.DateTime, true);
					continue;
				}
				List<DungeonData> dungeonList = regionClear.dungeonList;
				for (int j = 0; j < dungeonList.Count; j++)
				{
					if (dungeonList[j].dgType != 2)
					{
						DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(dungeonList[j].dgId);
						if (dungeonClear != null)
						{
							clearCount += dungeonClear.clearCount;
						}
						maxCount += dungeonList[j].joinLimit;
					}
				}
			}
			// Regions whose maximum works out to 0 get no row at all, including limited regions
			// with maxClearCount 0.
			if (maxCount != 0)
			{
				string info = string.Format(StringTableManager.GetString(UIText.BattleStatusFractional), clearCount, maxCount);
				this.AddListItem(transform, battleStatusListItem, defenseRegions[i].regionName, info, defenseRegions[i], BattleStatusLabelType.Fractional, false);
			}
		}
		this.AddHeaderItem(transform, battleStatusHeaderItem, StringTableManager.GetString(UIText.BattleStatusInfinity));
		List<RegionData> infinityRegions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.InfinityDungeon, true);
		int floorCount = 0;
		int clearedLevels = 0;
		int currentLevel = 3;
		// This walks the three infinity levels in order and stops at the first one not fully
		// cleared; currentLevel becomes that level. Example: levels 0 and 1 fully cleared and level 2 not
		// gives clearedLevels = 2 and currentLevel = 2.
		for (int j = 0; j < 3; j++)
		{
			DungeonInfinityLevelType dungeonInfinityLevelType = (DungeonInfinityLevelType)j;
			int dungeonTotalCount = DungeonInfinityManager.instance.GetDungeonTotalCount(dungeonInfinityLevelType, false);
			int dungeonClearCount = DungeonInfinityManager.instance.GetDungeonClearCount(dungeonInfinityLevelType, false);
			// Clears are added before the cleared test, so the first unfinished level's partial
			// count is included. Example: level 0 at 10 of 10 and level 1 at 4 of 10 give
			// floorCount 14, and the row reads floor 15 after the +1 below. A level with total 0
			// counts as not cleared.
			floorCount += dungeonClearCount;
			if (dungeonTotalCount != 0 && dungeonClearCount != 0 && dungeonTotalCount == dungeonClearCount)
			{
				clearedLevels++;
			}
			else
			{
				currentLevel = j;
				break;
			}
		}
		// When no clears were found in the walked levels, the floor count falls back to the lord
		// user's stored infinityFloorCount.
		if (floorCount == 0)
		{
			floorCount = LordUserManager.instance.lordUser.infinityFloorCount;
		}
		// When all three levels are cleared, currentLevel stays at 3. It is stepped back to 2 so it
		// indexes the last region.
		if (currentLevel == 3)
		{
			currentLevel--;
		}
		string floorInfo = string.Empty;
		// Clearing all three levels shows the clear text; otherwise the row shows the next floor,
		// floorCount + 1.
		if (clearedLevels == 3)
		{
			floorInfo = StringTableManager.GetString(UIText.BattleStatusClear);
		}
		else
		{
			floorInfo = string.Format(StringTableManager.GetString(UIText.BattleStatusFloor), floorCount + 1);
		}
		// The name comes from the current level's region, but the region data always comes from
		// the first region. This assumes the infinity group holds at least currentLevel + 1 regions.
		this.AddListItem(transform, battleStatusListItem, infinityRegions[currentLevel].regionName, floorInfo, infinityRegions[0], BattleStatusLabelType.Count, false);
		this.AddHeaderItem(transform, battleStatusHeaderItem, StringTableManager.GetString(UIText.BattleStatusNephthys));
		List<RegionData> dailyRegions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.DailyDungeon, true);
		for (int j = 0; j < dailyRegions.Count; j++)
		{
			RegionClear regionClear = DungeonManager.instance.GetRegionClear(dailyRegions[j].regionId);
			int clearCount = 0;
			int maxCount = 0;
			// Only regions with a limited clear count get a row. The label is looked up from
			// outputStringId rather than regionName.
			if (regionClear.IsLimitedClearCountRegion())
			{
				clearCount = regionClear.clearCount;
				maxCount = regionClear.maxClearCount;
				string info = string.Format(StringTableManager.GetString(UIText.BattleStatusFractional), clearCount, maxCount);
				this.AddListItem(transform, battleStatusListItem, StringTableManager.GetStringAtValue(dailyRegions[j].outputStringId), info, dailyRegions[j], BattleStatusLabelType.Fractional, false);
			}
		}
		this.AddHeaderItem(transform, battleStatusHeaderItem, StringTableManager.GetString(UIText.BattleStatusGuildRaid));
		List<RegionData> guildRaidRegions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.GuildRaid, true);
		for (int j = 0; j < guildRaidRegions.Count; j++)
		{
			RegionClear regionClear = DungeonManager.instance.GetRegionClear(guildRaidRegions[j].regionId);
			int clearCount = 0;
			int maxCount = 0;
			// Same limited-only rule as the daily section, but labelled with regionName.
			if (regionClear.IsLimitedClearCountRegion())
			{
				clearCount = regionClear.clearCount;
				maxCount = regionClear.maxClearCount;
				string info = string.Format(StringTableManager.GetString(UIText.BattleStatusFractional), clearCount, maxCount);
				this.AddListItem(transform, battleStatusListItem, guildRaidRegions[j].regionName, info, guildRaidRegions[j], BattleStatusLabelType.Fractional, false);
			}
		}
		List<RegionData> lostIslandRegions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.LostIsland, true);
		// The other sections add their header even when no row follows. The lost island header
		// appears only when its group is non-null and non-empty, and its rows are countdown
		// placeholders.
		if (lostIslandRegions != null && lostIslandRegions.Count > 0)
		{
			this.AddHeaderItem(transform, battleStatusHeaderItem, StringTableManager.GetString(UIText.BattleStatusLostIsland));
			for (int j = 0; j < lostIslandRegions.Count; j++)
			{
				this.AddListItem(transform, battleStatusListItem, StringTableManager.GetStringAtValue(lostIslandRegions[j].outputStringId), "--:--:--", lostIslandRegions[j], BattleStatusLabelType.DateTime, true);
			}
		}
		// repositionNow asks the table to lay out the new rows. The callback then resets the
		// scroll view and scrollbars to fit them.
		this.uiTable.repositionNow = true;
		this.uiTable.onReposition = new UITable.OnReposition(this.OnReposition);
		return result;
	}

	private void OnReposition()
	{
		this.uiScrollView.ResetPosition();
		this.uiScrollView.UpdateScrollbars();
	}

	protected virtual void OnClose(GameObject go)
	{
		// Shared by all three close paths. After closing, a Destory event for this window type is
		// raised through EventGenerator.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		this.CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.BattleStatusPopupGUI);
	}
}
