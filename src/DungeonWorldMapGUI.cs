/*
 * One continent's world map window, either Ark or Sia as set in the inspector. On enable it
 * scrolls to the region of the last played dungeon and shows or hides the red ocean and
 * hidden-dungeon markers. On open it refreshes every region widget and the event-coin badge, and
 * hooks the lord info window's home and close buttons until CloseWindow unhooks them. The dungeon
 * list popup is created on the first open and reused later. After both scripted scrolls and user
 * drags, the scroll arrows are shown or hidden from the panel's clip offset.
 */
using System.Collections.Generic;

using UnityEngine;
using Boomlagoon.JSON;

using TownLord;

public class DungeonWorldMapGUI : WindowGUI {
    private enum WorldmapContinent {
        None = 0,
        Ark,
        Sia
    }

    private const float coocooDungeonInfoUpdateTime = 10f;
	private const float worldmapLeftMargin = 10f;

	[SerializeField]
	DungeonRegionGUI[] uiRegions = null;

	[SerializeField]
	MenuButton uiLostIslandRegionButton = null;

	[SerializeField]
	MenuButton uiEventRegionButton = null;

	[SerializeField]
	MenuButton uiInfinityRegionButton = null;

	[SerializeField]
	MenuButton uiDefenseRegionButton = null;

	[SerializeField]
	EventRegionInfoUI uiEventLostIsland = null;

	[SerializeField]
	EventRegionInfoUI uiEventDailyRegion = null;

    [SerializeField]
    EventRegionInfoUI uiEventInfinity = null;

	[SerializeField]
	EventDisplayUI uiEventDisplay = null;

    [SerializeField]
    EventRegionInfoUI uiEventDefense = null;

	[SerializeField]
	UISprite[] uiEventCoinDailyRegion = null;

	[SerializeField]
	UISprite[] uiEventCoinLostRegion = null;

    [SerializeField]
    UISprite[] uiEventCoinDefenseRegion = null;

	[SerializeField]	
	public GameObject redOcean = null;

    [SerializeField]
    public GameObject redOceanDisappear = null;

    [SerializeField]
    GameObject _pointHideDungeon = null;
    public GameObject pointHideDungeon { get { return _pointHideDungeon; } }

    [SerializeField]
    UIButton uiWorldmapIcon = null;

    [SerializeField]
    GameObject uiWorldmapEventObj = null;

    [SerializeField]
    UISprite uiWorldmapEventSprite = null;

    /// <summary>
    /// Picks the region-id range this map treats as its own: Ark takes ids below 274 and Sia ids
    /// above 274. None makes Awake log an error.
    /// </summary>
    [SerializeField]
    WorldmapContinent worldmapContinent = WorldmapContinent.Ark;

	public UIScrollView uiScrollView = null;

    [SerializeField]
    TweenAlpha uiScrollArrowLeft = null;

    [SerializeField]
    TweenAlpha uiScrollArrowRight = null;

	[HideInInspector]
	protected float uiScrollArrowRevisionValue = 50f;

    [SerializeField]
    UISprite uiWorldmapBG = null;

    float elapsedCoocooDungeonInfo = 0f;

	DailyDungeonPopupGUI dungeonListPopup = null;

	/// <summary>
	/// Subscribes to the icon click and to scroll drags, which OnDestroy removes, and sets the icon
	/// title from the continent.
	/// </summary>
	protected override void Awake() {
        if (uiWorldmapIcon != null) {
            UIEventListener.Get(uiWorldmapIcon.gameObject).onClick += OnClickWorldmapIconButton;
        }

		if (uiScrollView != null) {
			uiScrollView.OnScrollDragEvent += OnScrollDrag;
		}

        if (worldmapContinent == WorldmapContinent.Ark) {
            uiWorldmapIcon.titleText = StringTableManager.GetString(UIText.WorldArk);
        }
        else if (worldmapContinent == WorldmapContinent.Sia) {
            uiWorldmapIcon.titleText = StringTableManager.GetString(UIText.WorldSia);
        }
        else {
            Debug.LogError("DungeonWorldMapGUI - Worldmap Continent is not set");
        }
	}

	protected override void OnEnable() {
        DungeonData recentData = DungeonDataManager.GetData(GameConfig.instance.lastPlayedDungeonID);
        // With no last played dungeon the default 256 is used, which on Ark gives focus index 0
        // (256 % 16 = 0 and 256 % 256 - 0 = 0).
        int regionId = recentData != null ? recentData.regionId : 256;
        int focusRegionId = 0;

        // Region 274 matches neither continent, so its focus stays 0.
        if ((regionId < 274 && worldmapContinent == WorldmapContinent.Ark) ||
            (regionId > 274 && worldmapContinent == WorldmapContinent.Sia)) {
            if (regionId > 274) {
                regionId -= 275;
            }

            // The low four bits give the index; any higher group adds 10. For example, 259 gives 3
            // % ... that is 259 % 16 = 3 with group 0, so index 3, while 272 gives 0 with group
            // 16, so index 10. Sia ids are first shifted down by 275.
            focusRegionId = regionId % 16;
            int groupNumber = regionId % 256 - focusRegionId;
            if (groupNumber > 0) {
                focusRegionId += 10;                
            }
        }

        // An index outside uiRegions falls back to the first region, so the lookup below stays in
        // range.
        if (focusRegionId >= uiRegions.Length || focusRegionId < 0) {
            focusRegionId = 0;
        }
        
        ScrollToPointedRegion(uiRegions[focusRegionId].gameObject);

        // On Ark, once dungeon 1114448 is cleared, the red ocean shows until dungeon 1118272 is
        // cleared. The hidden-dungeon pointer then takes focus at region index 8, but only while
        // no moon island directing is running, the route's predecessor dungeon is cleared and
        // 1081696 is not.
        if (worldmapContinent == WorldmapContinent.Ark && DungeonManager.instance.isClearDungeon(1114448, false)) {
            if (DungeonManager.instance.isClearDungeon(1118272, false))
                redOcean.SetActive(false);
            else
                redOcean.SetActive(true);

            if (!ClearDirectRegionGUI.isMoonIslandClearDirecting &&
                DungeonManager.instance.isClearDungeon(RouteDataManager.instance.preHideHighHumandRouteData.predgId, false) &&
                !DungeonManager.instance.isClearDungeon(1081696, false)) {
                focusRegionId = 8;
                ScrollToPointedRegion(uiRegions[focusRegionId].gameObject);
                _pointHideDungeon.SetActive(true);
            }
        } else
            redOcean.SetActive(false);

        // A fresh delegate is added here; OnDisable removes an equal one, which matches because
        // delegates compare by target and method.
        EventGenerator.instance.OnChangeEventCoin += new EventGenerator.DelegateCangeEventCoin(OnChangeEventCoin);
    }

	/// <summary>
	/// Undoes what OnEnable and the map state turned on, closes the input breaker window and drops
	/// the coin-change subscription.
	/// </summary>
	protected override void OnDisable() {
        if (_pointHideDungeon != null && _pointHideDungeon.activeSelf) {
            _pointHideDungeon.SetActive(false);
        }

        if (redOceanDisappear != null) {
            redOceanDisappear.SetActive(false);
        }

        if (GUIManager.instance != null) {
            GUIManager.instance.CloseWindow(WindowType.InputBreaker);
        }

        if (EventGenerator.instance != null) {
            EventGenerator.instance.OnChangeEventCoin -= new EventGenerator.DelegateCangeEventCoin(OnChangeEventCoin);
        }
	}

	protected override void OnDestroy() {
		if (dungeonListPopup != null) {
			dungeonListPopup.OnCloseEvent -= OnCloseDungeonListPopup;
		}

        if (uiWorldmapIcon != null) {
            UIEventListener.Get(uiWorldmapIcon.gameObject).onClick -= OnClickWorldmapIconButton;
        }

		if (uiScrollView != null) {
			uiScrollView.OnScrollDragEvent -= OnScrollDrag;
		}
	}

	protected override void Update() {
	}

	/// <summary>
	/// A false result from the base window stops everything, so no handlers get added twice.
	/// </summary>
	public override bool OpenWindow() {
		if (base.OpenWindow() == false) {
			return false;
		}

		DungeonManager.instance.recentDungeonDetail = -1;
        DungeonManager.instance.MakeNewOpenDungeonList();

		SoundManager.PlayBGM(SoundSceneType.WorldMap, null);

		InitAtRegion();

		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoGUI.OpenWindow();
		// These handlers are added on each open and removed in CloseWindow; without that pairing a
		// reopen would fire them twice.
		lordInfoGUI.OnHomeButtonInLordInfoEvent += OnHomeButton;
		lordInfoGUI.InitAsMenu(MenuType.WorldMap);

		lordInfoGUI.OnCloseButtonInLordInfoEvent += OnBackLobbyInNormal;

		// 처음 들어올때만 던전 리스트 정보 팝업을 호출하고 돌아온경우에는 하지 않는다.
		if (dungeonListPopup == null) {
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonDaily);
			dungeonListPopup = GUIManager.instance.GetWindow(WindowType.DungeonDaily) as DailyDungeonPopupGUI;
			dungeonListPopup.OnCloseEvent += OnCloseDungeonListPopup;
		}

		// When the current region has a dungeon list popup, the popup is filled for that region's
		// type; otherwise the region clear direction plays at once, as Tutorial or Normal.
		if (GameRule.IsPopupDungeonListRegiond(DungeonManager.instance.curRegionId) == true) {
			RegionType regionType = (RegionType)DungeonManager.instance.CurRegion.regionType;

			dungeonListPopup.UpdateDisplay(regionType, DungeonManager.instance.curRegionId);
        }
        else {
            RegionType regionType = RegionType.Normal;

            if (DungeonManager.instance.CurRegion != null && DungeonManager.instance.CurRegion.regionType == (int)RegionType.Tutorial) {
                regionType = RegionType.Tutorial;
            }
            
            GUIManager.instance.dungeonGUIManager.DoRegionClearDirection(true, regionType);
        }
        
        // The red ocean directing is set here for the open: region 272 is cleared, 273 is not, and
        // no Ashan clear directing is running.
        bool isDirectingRedOcean = (DungeonManager.instance.IsClearRegion(272, DungeonMissionType.Main) && !DungeonManager.instance.IsClearRegion(273, DungeonMissionType.Main) &&
                            !ClearDirectRegionGUI.isAshanClearDirecting);
        
        redOcean.gameObject.SetActive(isDirectingRedOcean);

        // 오픈 시 게릴라 던전 표시
        UpdateWorldmapEvent();

		return true;
	}

	public override bool CloseWindow() {
		GUIManager.instance.dungeonGUIManager.DestroyRegionClearDirection();

		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordInfoGUI != null) {
			lordInfoGUI.OnCloseButtonInLordInfoEvent -= OnBackLobbyInNormal;
			lordInfoGUI.OnHomeButtonInLordInfoEvent -= OnHomeButton;
			lordInfoGUI.CloseWindow();
		}

		GUIManager.instance.CloseWindow(WindowType.DungeonDaily);

		return base.CloseWindow();
	}

	/// <summary>
	/// Resets every region widget, then refreshes the continent's event-coin badge.
	/// </summary>
	private void InitAtRegion() {
		for (int i = 0; i < uiRegions.Length; ++i) {
			uiRegions[i].InitRegion();
		}

        // 오픈 시 게릴라 던전 표시
        UpdateWorldmapEvent();
	}

    private void UpdateEventCoinAnotherRegion() {
	}

    /// <summary>
    /// 게릴라 던전 정보를 표시한다.
    /// </summary>
    private void UpdateWorldmapEvent() {
        // The badge starts hidden and shows the coin sprite of the first Normal region on this
        // continent with a dungeon coin event. Region 274 is skipped by both continents.
        if (uiWorldmapEventObj == null || uiWorldmapEventSprite == null) {
            return;
        }

        uiWorldmapEventObj.SetActive(false);

        List<RegionData> normalRegions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.Normal, true);
        for (int i = 0; i < normalRegions.Count; ++i) {
            if (worldmapContinent == WorldmapContinent.Sia && normalRegions[i].regionId < 275) {
                continue;
            }
            else if (worldmapContinent == WorldmapContinent.Ark && normalRegions[i].regionId > 273) {
                continue;
            }

            EventCoinEventInfo eventCoinInfo = EventManager.instance.GetCoinEventInfo(CoinEventGetType.CoinRewardInDungeon, normalRegions[i].regionId, -1);

            if (eventCoinInfo != null) {
                uiWorldmapEventObj.SetActive(true);
                uiWorldmapEventSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(eventCoinInfo.coinSpriteName, string.Empty);
                uiWorldmapEventSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(eventCoinInfo.coinSpriteName, string.Empty);
                break;
            }
        }
    }

	/// <summary>
	/// Both ids must match an entry in uiRegions, since a null from the lookup would fail at the
	/// transform access.
	/// </summary>
	public void MoveLordCharacterToNextRegion(int prevRegionId, int nextRegionId) {
		DungeonRegionGUI prevRegion = GetDungeonRegionAtId(prevRegionId);
		DungeonRegionGUI nextRegion = GetDungeonRegionAtId(nextRegionId);
		
		Transform prevLordCharacter = prevRegion.transform;
		Transform nextLordCharacter = nextRegion.transform;
		
		// Each region is moved under the dungeon GUI manager for a moment so that its
		// localPosition is read in that manager's space. Unity keeps world position on reparent.
		// The original parent is then restored.
		Transform regionParent = prevLordCharacter.parent;
		
		prevLordCharacter.parent = GUIManager.instance.dungeonGUIManager.transform;
		Vector3 prevLocalPos = prevLordCharacter.localPosition;

		nextLordCharacter.parent = GUIManager.instance.dungeonGUIManager.transform;
		Vector3 nextLocalPos = nextLordCharacter.localPosition;
		
		prevLordCharacter.parent = regionParent;
		nextLordCharacter.parent = regionParent;
		
		GUIManager.instance.dungeonGUIManager.MoveLordCharacterToNextRegion(prevLocalPos, nextLocalPos);
	}

	/// <summary>
	/// A linear search that returns the first widget with that id, or null.
	/// </summary>
	private DungeonRegionGUI GetDungeonRegionAtId(int regionID) {
		for (int i = 0; i < uiRegions.Length; ++i) {
			if (uiRegions[i].regionID == regionID) {
				return uiRegions[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Puts the region's local x at the left edge, clamped to the scrollable width. With a 1280
	/// clip width and 3000 content width, totalWidth is 1720, so a region at x 2000 scrolls to
	/// -1720. MoveRelative is given the difference from the current position.
	/// </summary>
	private void ScrollToPointedRegion(GameObject regionObj) {
		Vector3 delta = Vector3.zero;
		Vector3 temp = uiScrollView.transform.localPosition;
		
		float viewWidth = uiScrollView.panel.baseClipRegion.z;
		float totalWidth = uiScrollView.bounds.size.x - viewWidth;
		
		float localTargetX = regionObj.transform.localPosition.x;
		
		temp.x = -Mathf.Clamp(localTargetX, 0f, totalWidth);
		delta = temp - uiScrollView.transform.localPosition;
		
		uiScrollView.MoveRelative(delta);
		
		// The right arrow hides once the offset passes the background width minus the panel width.
		// The left arrow hides within 10 of the start, the same margin OnScrollDrag uses.
		if (uiScrollView.panel.clipOffset.x > uiWorldmapBG.width - uiScrollView.panel.width) {
			uiScrollArrowRight.gameObject.SetActive(false);
		} else {
			uiScrollArrowRight.gameObject.SetActive(true);
		}
		
		if (uiScrollView.panel.clipOffset.x < 10f) {
			uiScrollArrowLeft.gameObject.SetActive(false);
		} else {
			uiScrollArrowLeft.gameObject.SetActive(true);
		}
	}

	private void OnBackLobbyInNormal() {
		GUIManager.instance.dungeonGUIManager.ReturnWorldLobby();
	}	

    public void OnClickWorldmapIconButton(GameObject go) {
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        CloseWindow();
        GUIManager.instance.OpenWindow(WindowType.WorldChoiceLobby);
    }

	private void OnHomeButton() {
		GUIManager.instance.dungeonGUIManager.ReturnMainLobby();
	}

	/// <summary>
	/// Runs when the dungeon list popup closes. It plays the same region clear direction that
	/// OpenWindow plays directly when no popup is due.
	/// </summary>
	private void OnCloseDungeonListPopup() {
		RegionType regionType = RegionType.Normal;

        if (DungeonManager.instance.CurRegion != null && DungeonManager.instance.CurRegion.regionType == (int)RegionType.Tutorial) {
            regionType = RegionType.Tutorial;
        }
        
        GUIManager.instance.dungeonGUIManager.DoRegionClearDirection(true, regionType);
	}

	/// <summary>
	/// The drag amount is ignored; arrow visibility comes from the panel's current clip offset.
	/// </summary>
	private void OnScrollDrag(float value) {
		UIPanel panel = uiScrollView.panel;

		if (panel.clipOffset.x > uiWorldmapBG.width - panel.width) {
			uiScrollArrowRight.gameObject.SetActive(false);
		} else {
			uiScrollArrowRight.gameObject.SetActive(true);
		}

		if (panel.clipOffset.x < worldmapLeftMargin) {
			uiScrollArrowLeft.gameObject.SetActive(false);
		} else {
			uiScrollArrowLeft.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Any coin event state change rebuilds all region widgets and the badge, whatever the state
	/// type.
	/// </summary>
	private void OnChangeEventCoin(CoinEventStateType stateType) {
		for (int i = 0; i < uiRegions.Length; ++i) {
			uiRegions[i].InitRegion();
		}
        UpdateWorldmapEvent();
	}

	public void OnAniFlicByNewRegion(int regionID) {
		DungeonRegionGUI dungeonRegion = GetDungeonRegionAtId(regionID);
		if (dungeonRegion != null) {
			dungeonRegion.OnAniFlicByNewRegion();
		}
	}

	/// <summary>
	/// Region00 and Region01 map to regions 256 and 257. Any other phase leaves the object null,
	/// and nothing is registered for an inactive region either.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType) {
		GameObject tutorialUIObj = null;
		DungeonRegionGUI dungeonRegionGui = null;

		switch (uiType) {
			case TutorialUIBtnPhase.Region00:
			dungeonRegionGui = GetDungeonRegionAtId(256);
			tutorialUIObj = dungeonRegionGui.gameObject;
			break;

			case TutorialUIBtnPhase.Region01:
			dungeonRegionGui = GetDungeonRegionAtId(257);
			tutorialUIObj = dungeonRegionGui.gameObject;
			break;
		}

		if (tutorialUIObj != null && tutorialUIObj.activeSelf == true) {
			evnetbtn.SetEventGameObject(tutorialUIObj, tutorialUIObj.transform.parent, -1, true, true);
		}
	}
}
