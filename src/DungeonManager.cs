using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's dungeon state: the dungeon and region being played, the clear records the server
/// sends (per dungeon, per region, and the first tries that failed), the dungeons newly opened
/// since the world map was last seen, and the dungeon start hooks that need that state.
/// </summary>
public class DungeonManager
{
	private static DungeonManager _instance;

	private DungeonData _curDungeon;
	private RegionData _curRegion;
	private readonly Dictionary<int, DungeonClear> _dungeonClears = new Dictionary<int, DungeonClear>();
	private readonly List<int> _dungeonClearFails = new List<int>();
	private Dictionary<int, RegionClear> _regionClears;
	private List<int> _newOpenDungeons;
	private List<DungeonMonsterRaceInfo> _monsterList;

	/// <summary>The dungeon the last opened detail view showed; -1 when none.</summary>
	public int recentDungeonDetail = -1;
	/// <summary>The material dungeon a search has pointed at; -1 when none.</summary>
	public int targetMaterialDungeonID = -1;
	/// <summary>The region whose clear count a recharge purchase is asked for.</summary>
	public int regionRefill = -1;
	/// <summary>What pays for the guild raid entry being started.</summary>
	public ServerResourceType guildRaidResourceType = ServerResourceType.None;
	/// <summary>The region of the furthest dungeon reached in the main story.</summary>
	public int lastRegionId = -1;

	private static readonly string newOpenDungeonPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "newOpenDungeon");

	public static DungeonManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DungeonManager();
			}
			return _instance;
		}
	}

	#region current dungeon

	public DungeonData curDungeon
	{
		get { return _curDungeon; }
	}

	public int curDungeonId
	{
		get { return _curDungeon != null ? _curDungeon.dgId : -1; }
	}

	public RegionData CurRegion
	{
		get { return _curRegion; }
	}

	public int curRegionId
	{
		get { return _curRegion != null ? _curRegion.regionId : -1; }
	}

	public DungeonMissionType curDungeonMission
	{
		get { return _curDungeon != null ? (DungeonMissionType)_curDungeon.miNo : DungeonMissionType.None; }
	}

	public byte curMissionNo
	{
		get { return _curDungeon != null ? _curDungeon.miNo : (byte)DungeonMissionType.None; }
	}

	/// <summary>The monster count the dungeon's score standard is scaled by.</summary>
	public int curMonsterCount
	{
		get { return _curDungeon != null ? _curDungeon.maxMon : 0; }
	}

	/// <summary>
	/// The monsters of the current dungeon in the order of its monster list file, one entry per
	/// monster with the number of times it is listed.
	/// </summary>
	public List<DungeonMonsterRaceInfo> monsterList
	{
		get
		{
			if (_monsterList == null)
			{
				_monsterList = LoadMonsterList(_curDungeon);
			}
			return _monsterList;
		}
	}

	/// <summary>
	/// Makes the dungeon the one being played; an unknown id leaves no current dungeon.
	/// </summary>
	public void SetCurrentDungeon(int dungeonId)
	{
		_curDungeon = DungeonDataManager.GetData(dungeonId);
		_curRegion = _curDungeon != null ? RegionDataManager.GetData(_curDungeon.regionId) : null;
		_monsterList = null;
		if (_curDungeon != null)
		{
			recentDungeonDetail = dungeonId;
		}
	}

	public bool isPossibleDungeon()
	{
		return _curDungeon != null;
	}

	public DungeonType GetCurrentDungeonType()
	{
		return _curDungeon != null ? (DungeonType)_curDungeon.dgType : DungeonType.None;
	}

	public bool IsCurrentDungeonType(DungeonType type)
	{
		return GetCurrentDungeonType() == type;
	}

	public bool IsEqaulCurRegionID(int regionId)
	{
		return curRegionId == regionId;
	}

	/// <summary>The dungeon the current one's route leads to, or -1.</summary>
	public int GetNextDungeon()
	{
		RouteData route = RouteDataManager.GetRouteAtDungeonId(curDungeonId);
		return route != null ? route.nextdgId : -1;
	}

	private static List<DungeonMonsterRaceInfo> LoadMonsterList(DungeonData dungeon)
	{
		List<DungeonMonsterRaceInfo> list = new List<DungeonMonsterRaceInfo>();
		if (dungeon == null)
		{
			return list;
		}

		TextAsset textAsset = ResourceManager.GetDungeonTextAsset(dungeon.mapPrefeb, DungeonMissionType.Main.ToString(), GameRule.GetMonsterListString(dungeon.mapPrefeb));
		if (textAsset == null)
		{
			return list;
		}

		// Each line starts with a monster id; a monster listed again adds to its count.
		foreach (string line in textAsset.text.Split('\n'))
		{
			int monsterId;
			if (!int.TryParse(line.Split('|')[0].Trim(), out monsterId))
			{
				continue;
			}

			DungeonMonsterRaceInfo info = list.Find(e => e.monsterData.monsterId == monsterId);
			if (info == null)
			{
				MonsterData monsterData = MonsterDataManager.GetData(monsterId);
				if (monsterData == null)
				{
					continue;
				}
				info = new DungeonMonsterRaceInfo();
				info.monsterData = monsterData;
				info.creatureData = CreatureDataManager.GetData(monsterData.creatureid);
				list.Add(info);
			}
			info.count++;
		}
		return list;
	}

	#endregion

	#region dungeon and region lists

	public List<DungeonData> GetDungeonsInRegion(int regionId)
	{
		List<DungeonData> list = new List<DungeonData>();
		foreach (DungeonData data in DungeonDataManager.instance.data)
		{
			if (data.regionId == regionId)
			{
				list.Add(data);
			}
		}
		return list;
	}

	/// <summary>
	/// A new list of the regions of one type in table order; with isOnlyPossibleEnter only those
	/// the player has reached.
	/// </summary>
	public List<RegionData> GetRegionAsRegionGroup(RegionType regionType, bool isOnlyPossibleEnter)
	{
		List<RegionData> list = new List<RegionData>();
		foreach (RegionData region in RegionDataManager.instance.data)
		{
			if (region.regionType != (byte)regionType)
			{
				continue;
			}
			if (isOnlyPossibleEnter && !GameRule.PossibleEnterRegion(region.regionId, false))
			{
				continue;
			}
			list.Add(region);
		}
		return list;
	}

	/// <summary>The first route dungeon of every region of the type.</summary>
	public List<int> GetFirstDungeonsAsRegionGroup(RegionType regionType)
	{
		List<int> dungeonIds = new List<int>();
		foreach (RegionData region in GetRegionAsRegionGroup(regionType, false))
		{
			List<RouteData> routes = RouteDataManager.GetRoutesInRegion(region.regionId, true, true);
			if (routes.Count > 0)
			{
				dungeonIds.Add(routes[0].dgId);
			}
		}
		return dungeonIds;
	}

	/// <summary>
	/// The last route dungeon of the region whose preceding dungeon is cleared, so it can be
	/// entered; -1 when the region has no route.
	/// </summary>
	public int GetLastPossibleDungeonInRegion(int regionId, bool isSkipHidedDungeon)
	{
		int dungeonId = -1;
		foreach (RouteData route in RouteDataManager.GetRoutesInRegion(regionId, isSkipHidedDungeon, true))
		{
			if (Global.IsValidValue(route.predgId) && !isClearDungeon(route.predgId, false))
			{
				break;
			}
			dungeonId = route.dgId;
		}
		return dungeonId;
	}

	/// <summary>
	/// Finds the region of the furthest main-story dungeon reached: the one after the last
	/// cleared route dungeon of the normal regions.
	/// </summary>
	public void FindLastRegionAndDungeon()
	{
		lastRegionId = -1;
		foreach (RegionData region in GetRegionAsRegionGroup(RegionType.Normal, false))
		{
			foreach (RouteData route in RouteDataManager.GetRoutesInRegion(region.regionId, true, true))
			{
				if (Global.IsValidValue(route.predgId) && !isClearDungeon(route.predgId, false))
				{
					return;
				}
				lastRegionId = route.regionId;
			}
		}
	}

	#endregion

	#region clear records

	private Dictionary<int, RegionClear> regionClears
	{
		get
		{
			if (_regionClears == null)
			{
				// Kept once built whole: a build before the tables are in (a midnight reset at the title)
				// throws and is tried again at the next use.
				Dictionary<int, RegionClear> regionClears = new Dictionary<int, RegionClear>();
				foreach (RegionData region in RegionDataManager.instance.data)
				{
					RegionClear regionClear = new RegionClear(region, RouteDataManager.GetRoutesInRegion(region.regionId, true, true).Count);
					regionClear.dungeonList = GetDungeonsInRegion(region.regionId);
					regionClears[region.regionId] = regionClear;
				}
				_regionClears = regionClears;
			}
			return _regionClears;
		}
	}

	/// <summary>
	/// Whether the dungeon (one mission of it: the id carries the mission number) is cleared;
	/// with isIncludeFail a first try that failed counts as reached too.
	/// </summary>
	public bool isClearDungeon(int dungeonId, bool isIncludeFail = false)
	{
		if (_dungeonClears.ContainsKey(dungeonId))
		{
			return true;
		}
		return isIncludeFail && _dungeonClearFails.Contains(dungeonId);
	}

	/// <summary>Whether every route dungeon of the region has the mission cleared.</summary>
	public bool IsClearRegion(int regionId, DungeonMissionType missionType)
	{
		List<RouteData> routes = RouteDataManager.GetRoutesInRegion(regionId, true, true);
		if (routes.Count == 0)
		{
			return false;
		}
		foreach (RouteData route in routes)
		{
			if (!isClearDungeon(GameRule.GetDungeonIDAsMissionNo(route.dgId, (int)missionType), false))
			{
				return false;
			}
		}
		return true;
	}

	public DungeonClear GetDungeonClear(int dungeonId)
	{
		DungeonClear dungeonClear;
		_dungeonClears.TryGetValue(dungeonId, out dungeonClear);
		return dungeonClear;
	}

	/// <summary>The region's clear record; null only for a region the table lacks.</summary>
	public RegionClear GetRegionClear(int regionId)
	{
		RegionClear regionClear;
		regionClears.TryGetValue(regionId, out regionClear);
		return regionClear;
	}

	public int GetDungeonClearCount()
	{
		return _dungeonClears.Count;
	}

	public DungeonClear AddDungeonClear(ClearStageInfo info)
	{
		DungeonClear dungeonClear = new DungeonClear(info);
		_dungeonClears[dungeonClear.dungeonID] = dungeonClear;
		_dungeonClearFails.Remove(dungeonClear.dungeonID);
		return dungeonClear;
	}

	/// <summary>Updates the dungeon's clear record, adding it at the first clear.</summary>
	public DungeonClear UpdateDungeonClear(ClearStageInfo info)
	{
		DungeonClear dungeonClear = GetDungeonClear(DataFunc.ConvertHexU32(info.dg_code));
		if (dungeonClear == null)
		{
			return AddDungeonClear(info);
		}
		dungeonClear.UpdateDungeonClear(info);
		return dungeonClear;
	}

	/// <summary>Updates the entry count of a dungeon with a limited number of entries.</summary>
	public DungeonClear UpdateDungeonClear(DailyCountInfo dailyCountInfo)
	{
		DungeonClear dungeonClear = GetDungeonClear(DataFunc.ConvertHexU32(dailyCountInfo.daily_code));
		if (dungeonClear == null)
		{
			dungeonClear = new DungeonClear(dailyCountInfo);
			_dungeonClears[dungeonClear.dungeonID] = dungeonClear;
			return dungeonClear;
		}
		dungeonClear.UpdateDungeonClear(dailyCountInfo);
		return dungeonClear;
	}

	public void AddDungeonClearFail(ClearStageInfo info)
	{
		int dungeonId = DataFunc.ConvertHexU32(info.dg_code);
		if (!_dungeonClearFails.Contains(dungeonId))
		{
			_dungeonClearFails.Add(dungeonId);
		}
	}

	public void ClearDungeonClearFail()
	{
		_dungeonClearFails.Clear();
	}

	/// <summary>Drops the lord's clear records (at logout): the next lord's list is taken as a first one.</summary>
	public void Clear()
	{
		_dungeonClears.Clear();
		_dungeonClearFails.Clear();
		_regionClears = null;
	}

	/// <summary>The share of the region's route dungeons whose main mission is cleared.</summary>
	public void UpdateRegionClearData(int regionId)
	{
		RegionClear regionClear = GetRegionClear(regionId);
		if (regionClear == null || regionClear.totalDungeonCount == 0)
		{
			return;
		}
		int clearCount = 0;
		foreach (RouteData route in RouteDataManager.GetRoutesInRegion(regionId, true, true))
		{
			if (isClearDungeon(route.dgId, false))
			{
				clearCount++;
			}
		}
		regionClear.progressRate = (float)clearCount / regionClear.totalDungeonCount;
	}

	/// <summary>A bought recharge: the region's entries start over and one more recharge is used.</summary>
	public void ResetRegionClearCount(int regionId)
	{
		RegionClear regionClear = GetRegionClear(regionId);
		if (regionClear != null)
		{
			regionClear.clearCount = 0;
			regionClear.rechargeClearCount++;
		}
	}

	/// <summary>A bought recharge: the dungeon's entries start over and one more recharge is used.</summary>
	public void ResetDungeonClearCount(int dungeonId)
	{
		DungeonClear dungeonClear = GetDungeonClear(dungeonId);
		if (dungeonClear != null)
		{
			dungeonClear.clearCount = 0;
			dungeonClear.rechargeClearCount++;
		}
	}

	/// <summary>At the period's reset the entry and recharge counts of that period start over.</summary>
	public void ResetDaliyData(LimitCountPeriodType periodType)
	{
		foreach (RegionClear regionClear in regionClears.Values)
		{
			if (regionClear.limitCountPeriod == periodType)
			{
				regionClear.clearCount = 0;
				regionClear.rechargeClearCount = 0;
			}
		}
		foreach (DungeonClear dungeonClear in _dungeonClears.Values)
		{
			if (dungeonClear.limitCountPeriod == periodType)
			{
				dungeonClear.clearCount = 0;
				dungeonClear.rechargeClearCount = 0;
			}
		}
	}

	#endregion

	#region newly opened dungeons

	private List<int> newOpenDungeons
	{
		get
		{
			if (_newOpenDungeons == null)
			{
				_newOpenDungeons = ES2.Exists(newOpenDungeonPath) ? new List<int>(ES2.Load<int[]>(newOpenDungeonPath)) : new List<int>();
			}
			return _newOpenDungeons;
		}
	}

	/// <summary>Marks a dungeon opened by a clear as new until it is cleared itself.</summary>
	public void SaveNewDungeon(int dungeonId)
	{
		if (!newOpenDungeons.Contains(dungeonId))
		{
			newOpenDungeons.Add(dungeonId);
			ES2.Save(newOpenDungeons.ToArray(), newOpenDungeonPath);
		}
	}

	/// <summary>Drops the dungeons cleared since they were marked new.</summary>
	public void MakeNewOpenDungeonList()
	{
		if (newOpenDungeons.RemoveAll(id => isClearDungeon(id, false)) > 0)
		{
			ES2.Save(newOpenDungeons.ToArray(), newOpenDungeonPath);
		}
	}

	public bool IsNewOpenDungeon(int dungeonId)
	{
		return newOpenDungeons.Contains(dungeonId);
	}

	public bool IsNewOpenRegion(int regionId)
	{
		foreach (int dungeonId in newOpenDungeons)
		{
			DungeonData data = DungeonDataManager.GetData(dungeonId);
			if (data != null && data.regionId == regionId)
			{
				return true;
			}
		}
		return false;
	}

	#endregion

	#region entering

	/// <summary>
	/// Whether the lord has the stamina the dungeon costs; if not, with isShowPopup, offers to
	/// buy a stamina recharge (which the player may decline).
	/// </summary>
	public bool CheckAndChargeStamina(DungeonData dungeonData, bool isShowPopup)
	{
		if (LordUserManager.instance.lordUser.stamina >= GameRule.GetDungeonCost(dungeonData))
		{
			return true;
		}
		// No offer while the shop has no stamina recharge.
		ShopData data = ShopDataManager.GetData(StaminaRechargeShopId);
		if (isShowPopup && data != null)
		{
			ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.OK_CANCEL, new MessageBoxData.DelegateResultHanlder(OnMessageBoxResultChargeStamina), StringTableManager.GetString(MessageBoxType.ChargeStamina), data.gamecashPrice.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), 0, string.Empty, MessageBoxShowType.OK_CANCEL, null, null, null, null);
		}
		return false;
	}

	private const int StaminaRechargeShopId = 1048577;

	private void OnMessageBoxResultChargeStamina(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}
		ShopData data = ShopDataManager.GetData(StaminaRechargeShopId);
		if (data != null && ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, data.gamecashPrice, ShopPopupMessage.None))
		{
			NetworkManager.instance.SendShopRechargeStamina();
		}
	}

	/// <summary>Starts the current guild raid dungeon paid with the given resource.</summary>
	public void StartGuildRaid(ServerResourceType payType)
	{
		guildRaidResourceType = payType;
		NetworkManager.instance.SendStartGuildRaid(curDungeonId.ToString("X"), -1, -1, AttackTeamManager.instance.GetTeamCombatPower());
	}

	/// <summary>
	/// The challenge missions of one mission of a dungeon map, one short line each; with a valid
	/// endTurn the turn limits read that turn.
	/// </summary>
	public string GetChallengeQuestInfo(string mapPrefeb, DungeonMissionType missionType, int endTurn)
	{
		LoadSubDataManager loader = new LoadSubDataManager();
		GameObject holder = new GameObject(loader.objSubMissionName);
		holder.SetActive(false);

		List<string> lines = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			TextAsset textAsset = ResourceManager.GetDungeonTextAsset(mapPrefeb, missionType.ToString(), GameRule.GetSubMissionStringAtIndex(i));
			if (textAsset == null)
			{
				continue;
			}
			GameMissionEvent missionEvent = loader.AddComponentSubjectData(textAsset.text, holder);
			if (missionEvent == null)
			{
				continue;
			}
			if (Global.IsValidValue(endTurn))
			{
				missionEvent.changeMaxTurn = endTurn;
			}
			missionEvent.OnLoadSubData(textAsset.text.Split('/'), i, true);
			if (!string.IsNullOrEmpty(missionEvent.subMissionName))
			{
				lines.Add(missionEvent.subMissionName);
			}
		}
		Object.DestroyImmediate(holder);
		return string.Join("\n", lines.ToArray());
	}

	#endregion
}
