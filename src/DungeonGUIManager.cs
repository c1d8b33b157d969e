using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby's way to the dungeons and back: it opens the world maps, a region's dungeon list and
/// a dungeon's detail (the region and dungeon become DungeonManager's current ones, which those
/// windows show), starts the stage once the server accepted the start, brings the player to the
/// screen the result asked for, and plays the world map's directions (a region's clear, with the
/// lord walking on to the next region, and the five-star direction).
/// </summary>
public class DungeonGUIManager : MonoBehaviour
{
	/// <summary>
	/// The first region of the second continent (the world map S2); 274 is the bridge to it.
	/// </summary>
	private const int FirstRegionOfS2 = 275;
	private const int BridgeRegion = 274;

	/// <summary>
	/// The lord's marker on the world map, walked from region to region (local to this object).
	/// </summary>
	[SerializeField]
	private TweenPosition uiLordCharacter;

	/// <summary>
	/// The clear direction on screen while it waits for the player's touch; the back key waits too.
	/// </summary>
	public GameObject waitForTouchGameObject { get; private set; }

	/// <summary>
	/// Whether the region of the stage being played was clear when it started; a region cleared
	/// by the stage gets its clear direction on the world map.
	/// </summary>
	private bool wasRegionClearAtStart;

	private DungeonClearDirection clearDirection = DungeonClearDirection.None;

	#region World map

	public void OnEnterWorldMap()
	{
		OpenDungeonWindow(WindowType.DungeonWorldMap);
	}

	public void OnEnterWorldMapS2()
	{
		OpenDungeonWindow(WindowType.DungeonWorldMapS2);
	}

	/// <summary>
	/// The bridge between the continents is a region of its own, entered through its list, which stands on no world map: its
	/// back button goes back to the window it was opened from.
	/// </summary>
	public void OnEnterWorldMapBridge(WindowType returnMenu)
	{
		OnEnterDungeonList(BridgeRegion);
		(GUIManager.instance.GetWindow(WindowType.WorldDungeonList) as WorldDungeonListMenuGUI).reservedReturnMenu = returnMenu;
	}

	public void ReturnWorldLobby()
	{
		CloseWorldMaps();
		GUIManager.instance.OpenWindow(WindowType.WorldChoiceLobby);
	}

	public void ReturnMainLobby()
	{
		CloseWorldMaps();
		// The region's list and a dungeon's detail opened over the map go with it.
		GUIManager.instance.CloseWindow(WindowType.WorldDungeonList);
		GUIManager.instance.CloseWindow(WindowType.DungeonInfo);
		SoundManager.PlayBGM(SoundSceneType.Lobby);
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// Walks the lord's marker between two points of this object's space.
	/// </summary>
	public void MoveLordCharacterToNextRegion(Vector3 prevLocalPos, Vector3 nextLocalPos)
	{
		uiLordCharacter.gameObject.SetActive(true);
		uiLordCharacter.from = prevLocalPos;
		uiLordCharacter.to = nextLocalPos;
		uiLordCharacter.ResetToBeginning();
		uiLordCharacter.PlayForward();
	}

	/// <summary>
	/// The world map a region lies on: the second continent's from its first region on.
	/// </summary>
	private void OnEnterWorldMapOf(int regionID)
	{
		if (regionID >= FirstRegionOfS2 && IsWorldRegion(regionID))
			OnEnterWorldMapS2();
		else
			OnEnterWorldMap();
	}

	/// <summary>
	/// Opens what a region's list stands on as the player comes back to it: a world region's world map with its top bar (none
	/// under a world list with a way back of its own, the bridge's); and withList, the list the game was started from (the
	/// world list, the nightmare lobby or the content list) with the way back its opening reserved, for a dungeon's detail to
	/// open over.
	/// </summary>
	private void OpenWayToRegion(int regionID, bool withList)
	{
		WorldDungeonListMenuGUI worldList = GUIManager.instance.GetWindow(WindowType.WorldDungeonList) as WorldDungeonListMenuGUI;
		// The bridge's way back holds for the bridge's list only.
		if (regionID != BridgeRegion)
			worldList.reservedReturnMenu = WindowType.None;
		if (IsWorldRegion(regionID) && !(withList && worldList.reservedReturnMenu != WindowType.None))
			OnEnterWorldMapOf(regionID);
		if (!withList)
			return;
		SetCurrentRegion(regionID);
		if (IsWorldRegion(regionID))
			OpenDungeonWindow(WindowType.WorldDungeonList);
		else
			OpenDungeonWindow(RegionDataManager.GetData(regionID).regionType == (int)RegionType.NightmareDungeon ? WindowType.NightmareLobby : WindowType.DungeonList);
	}

	private void CloseWorldMaps()
	{
		DestroyRegionClearDirection();
		GUIManager.instance.CloseWindow(WindowType.DungeonWorldMap);
		GUIManager.instance.CloseWindow(WindowType.DungeonWorldMapS2);
	}

	#endregion

	#region Dungeon list and detail

	/// <summary>
	/// Opens the dungeon list of a region: the world's regions have the world list, the others
	/// (daily, lost island, rift, guild raid...) the content list, or the mode's own list window
	/// the caller names (the nightmare lobby).
	/// </summary>
	public void OnEnterDungeonList(int regionID, WindowType contentList = WindowType.DungeonList)
	{
		SetCurrentRegion(regionID);
		WindowType windowType = IsWorldRegion(regionID) ? WindowType.WorldDungeonList : contentList;
		OpenDungeonWindow(windowType);
		// Each opening goes back where it came from: an opener with a way back of its own reserves it after this.
		WindowGUI list = GUIManager.instance.GetWindow(windowType);
		if (list is DungeonListMenuGUI)
			((DungeonListMenuGUI)list).reservedReturnMenu = WindowType.None;
		else if (list is WorldDungeonListMenuGUI)
			((WorldDungeonListMenuGUI)list).reservedReturnMenu = WindowType.None;
	}

	/// <summary>
	/// Opens the detail of a dungeon, in the detail window of its region's kind.
	/// </summary>
	public void OnEnterDungeonDetail(int dungeonID)
	{
		DungeonManager.instance.SetCurrentDungeon(dungeonID);
		DungeonManager.instance.recentDungeonDetail = dungeonID;

		WindowType windowType = WindowType.DungeonInfo;
		RegionData region = DungeonManager.instance.CurRegion;
		if (region != null)
		{
			switch ((RegionType)region.regionType)
			{
			case RegionType.Dimension: windowType = WindowType.DungeonInfoDimension; break;
			case RegionType.GuildRaid: windowType = WindowType.DungeonInfoGuildRaid; break;
			case RegionType.Defense:
			case RegionType.DefenseNormal: windowType = WindowType.DefenseDetailInfoGUI; break;
			case RegionType.WorldBossDungeon: windowType = WindowType.WorldBossDungeonDetailInfo; break;
			case RegionType.TicketDungeon: windowType = WindowType.TicketDungeonDetailInfo; break;
			}
		}
		OpenDungeonWindow(windowType);
	}

	/// <summary>
	/// The region's first dungeon becomes current unless one of its dungeons already is.
	/// </summary>
	private static void SetCurrentRegion(int regionID)
	{
		if (DungeonManager.instance.IsEqaulCurRegionID(regionID))
		{
			return;
		}
		List<DungeonData> dungeons = DungeonManager.instance.GetDungeonsInRegion(regionID);
		if (dungeons != null && dungeons.Count > 0)
		{
			DungeonManager.instance.SetCurrentDungeon(dungeons[0].dgId);
		}
	}

	private static bool IsWorldRegion(int regionID)
	{
		RegionData region = RegionDataManager.GetData(regionID);
		return region != null && (region.regionType == (int)RegionType.Normal || region.regionType == (int)RegionType.Tutorial);
	}

	private static void OpenDungeonWindow(WindowType windowType)
	{
		SoundManager.PlayBGM(SoundSceneType.WorldMap);
		GUIManager.instance.OpenWindow(windowType);
	}

	#endregion

	#region Game start and result

	/// <summary>
	/// The server accepted the start of the current dungeon: the lobby gives way to its stage.
	/// </summary>
	public void OnStartGameCompleted()
	{
		wasRegionClearAtStart = DungeonManager.instance.IsClearRegion(DungeonManager.instance.curRegionId, DungeonMissionType.Main);
		DestroyRegionClearDirection();
		GameApp.instance.StartGameStage(false);
	}

	/// <summary>
	/// Back in the lobby after a stage (the scene is the lobby again): the screen the result chose opens. A region the stage
	/// cleared waits for its clear direction on the world map.
	/// </summary>
	public void NextDungeonResult(DungeonResultNextType nextType)
	{
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		int regionID = DungeonManager.instance.curRegionId;
		if (!wasRegionClearAtStart && DungeonManager.instance.IsClearRegion(regionID, DungeonMissionType.Main))
		{
			GameConfig.instance.clearDirectRegeionID = regionID;
		}
		wasRegionClearAtStart = true;

		switch (nextType)
		{
		case DungeonResultNextType.NormalToDungeonList:
		case DungeonResultNextType.DimensionToDungeonList:
		case DungeonResultNextType.NormalToLostIsland:
		case DungeonResultNextType.InfinityDungeon:
			OpenWayToRegion(regionID, true);
			break;
		case DungeonResultNextType.NormalToDungeonWorldMap:
			OnEnterWorldMapOf(regionID);
			break;
		case DungeonResultNextType.FiveStars:
			clearDirection = DungeonClearDirection.FiveStars;
			OnEnterWorldMap();
			break;
		case DungeonResultNextType.NormalToDungeonDetailCurrent:
		case DungeonResultNextType.DimensionToDungeonDetail:
			OpenWayToRegion(regionID, true);
			OnEnterDungeonDetail(DungeonManager.instance.curDungeonId);
			break;
		case DungeonResultNextType.NormalToDungeonDetailNext:
			int nextDungeonID = DungeonManager.instance.GetNextDungeon();
			DungeonManager.instance.SetCurrentDungeon(nextDungeonID);
			OpenWayToRegion(DungeonManager.instance.curRegionId, true);
			OnEnterDungeonDetail(nextDungeonID);
			break;
		default:
			SoundManager.PlayBGM(SoundSceneType.Lobby);
			GUIManager.instance.OpenWindow(LobbyWindowOf(nextType));
			break;
		}
	}

	private static WindowType LobbyWindowOf(DungeonResultNextType nextType)
	{
		switch (nextType)
		{
		case DungeonResultNextType.NormalToEquipmentMenu: return WindowType.EquipmentMenu;
		case DungeonResultNextType.NormalToLaboratory: return WindowType.LaboratoryGUI;
		case DungeonResultNextType.NormalToExpedition: return WindowType.Expedetion;
		case DungeonResultNextType.NormalToLordMenu: return WindowType.LordMenu;
		case DungeonResultNextType.ToPVPmenu:
		case DungeonResultNextType.ToDimentionMenu: return WindowType.PVPLobby;
		case DungeonResultNextType.PVPToFriend: return WindowType.FriendInfo;
		case DungeonResultNextType.GuildMenu:
		case DungeonResultNextType.GuildRaidToGuildMenu: return WindowType.GuildLobbyGUI;
		case DungeonResultNextType.TutorialNormalToLevelUPMenu:
		case DungeonResultNextType.TutorialNormalToPotentialMenu:
		case DungeonResultNextType.TutorialNormalToRebirthMenu:
		case DungeonResultNextType.TutorialNormalToHeroInfoMenu:
		case DungeonResultNextType.RecruitReviewToHeroInfo: return WindowType.InventoryCreature;
		case DungeonResultNextType.GrowStrongWayMenu: return WindowType.GrowStrongPopupGUI;
		case DungeonResultNextType.ShopMenu: return WindowType.IntegratedShop;
		case DungeonResultNextType.DefenseMenu: return WindowType.DefenseList;
		case DungeonResultNextType.GuideQuestMenu: return WindowType.GuideQuestPopupGUI;
		case DungeonResultNextType.ToArcademenu: return WindowType.Arena;
		case DungeonResultNextType.ToNightmareMenu: return WindowType.NightmareLobby;
		case DungeonResultNextType.ToWorldBossLobby: return WindowType.WorldBossLobby;
		case DungeonResultNextType.ToWorldLobby: return WindowType.WorldLobby;
		}
		return WindowType.MainLobby;
	}

	#endregion

	#region Directions

	/// <summary>
	/// At login: with no region clear direction to wait for, the five-star direction is due while
	/// it has never been shown.
	/// </summary>
	public void DicideFiveStarDirectionWithoutClearRegion()
	{
		bool isDue = !GameConfig.instance.isShowedFiveStar && Global.IsInvalidValue(GameConfig.instance.clearDirectRegeionID);
		clearDirection = isDue ? DungeonClearDirection.FiveStars : DungeonClearDirection.None;
	}

	/// <summary>
	/// Plays the direction the world map has waiting: the clear of a region the player cleared
	/// (isWaitTouch: it stays until touched), else the five-star direction. A tutorial region's
	/// clear is told without the wait.
	/// </summary>
	public void DoRegionClearDirection(bool isWaitTouch, RegionType regionType)
	{
		if (waitForTouchGameObject != null)
		{
			return;
		}

		if (Global.IsValidValue(GameConfig.instance.clearDirectRegeionID))
		{
			WindowGUI direction = GUIManager.instance.OpenAndReturnWindow(WindowType.DungeonClearRegionDirect);
			if (direction == null)
			{
				GameConfig.instance.clearDirectRegeionID = -1;
				return;
			}
			direction.OnCloseEvent -= OnCloseRegionClearDirection;
			direction.OnCloseEvent += OnCloseRegionClearDirection;
			if (isWaitTouch && regionType != RegionType.Tutorial)
			{
				waitForTouchGameObject = direction.gameObject;
			}
			return;
		}

		if (clearDirection == DungeonClearDirection.FiveStars)
		{
			clearDirection = DungeonClearDirection.None;
			GameConfig.instance.isShowedFiveStar = true;
			EffectManager.PlayUIEffect(EffectId.FiveStars, gameObject);
			SoundManager.PlaySFX(EventSoundType.PlayFiveStars, gameObject);
		}
	}

	/// <summary>
	/// Takes the clear direction off the screen; a clear not yet seen stays due.
	/// </summary>
	public void DestroyRegionClearDirection()
	{
		if (waitForTouchGameObject != null)
		{
			WindowGUI direction = waitForTouchGameObject.GetComponent<WindowGUI>();
			waitForTouchGameObject = null;
			if (direction != null)
			{
				direction.OnCloseEvent -= OnCloseRegionClearDirection;
				direction.CloseWindow();
			}
		}
		uiLordCharacter.gameObject.SetActive(false);
	}

	/// <summary>
	/// The player saw the clear: it is no longer due, and the five-star direction may follow.
	/// </summary>
	private void OnCloseRegionClearDirection()
	{
		WindowGUI direction = GUIManager.instance.GetWindow(WindowType.DungeonClearRegionDirect);
		direction.OnCloseEvent -= OnCloseRegionClearDirection;
		waitForTouchGameObject = null;
		GameConfig.instance.clearDirectRegeionID = -1;
		DoRegionClearDirection(false, RegionType.Normal);
	}

	#endregion
}
