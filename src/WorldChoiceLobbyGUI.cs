/*
 * Offers three world map destinations (the first map, a bridge and the second map) and opens the
 * chosen one through the dungeon GUI manager. Awake sets the two map labels and the click
 * handlers. OpenWindow opens the LordInfo header as a world map menu, subscribes to its close and
 * home events, and enables the bridge and second map buttons from dungeon progress. CloseWindow
 * unsubscribes and closes the header. Each navigation handler closes this window before opening
 * the next one, so the header handlers are detached first.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientCommon;

public class WorldChoiceLobbyGUI : WindowGUI {
    [SerializeField]
    private MenuButton     uiS1WorldmapButton;
    [SerializeField]
    private MenuButton     uiBridgeButton;
    [SerializeField]
    private MenuButton     uiS2WorldmapButton;

    [SerializeField]
    private GameObject     uiBridgePointer;
    [SerializeField]
    private GameObject     uiS2WorldmapPointer;

    protected override void Awake() {
        this.uiS1WorldmapButton.SetLabel(StringTableManager.GetString(UIText.WorldArk));
        this.uiS2WorldmapButton.SetLabel(StringTableManager.GetString(UIText.WorldSia));
        UIEventListener.Get(this.uiS1WorldmapButton.gameObject).onClick += this.OnWorldmapS1ButtonPressed;
        UIEventListener.Get(this.uiS2WorldmapButton.gameObject).onClick += this.OnWorldmapS2ButtonPressed;
        UIEventListener.Get(this.uiBridgeButton.gameObject).onClick += this.OnWorldmapBridgeButtonPressed;
    }

    protected override void OnEnable() {
    }

    protected override void OnDisable() {
    }

    protected override void Start() {
    }

    protected override void OnDestroy() {
        if (this.uiS1WorldmapButton != null)
        {
            UIEventListener.Get(this.uiS1WorldmapButton.gameObject).onClick -= this.OnWorldmapS1ButtonPressed;
        }

        if (this.uiS2WorldmapButton != null)
        {
            UIEventListener.Get(this.uiS2WorldmapButton.gameObject).onClick -= this.OnWorldmapS2ButtonPressed;
        }

        if (this.uiBridgeButton != null)
        {
            UIEventListener.Get(this.uiBridgeButton.gameObject).onClick -= this.OnWorldmapBridgeButtonPressed;
        }
    }

    public override bool OpenWindow() {
        LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        lordInfoGUI.OpenWindow();
        lordInfoGUI.InitAsMenu(MenuType.WorldMap);
        lordInfoGUI.OnCloseButtonInLordInfoEvent += new LordInfoGUI.OnCloseButtonInLordInfoHandler(this.OnExitButtonPressed);
        lordInfoGUI.OnHomeButtonInLordInfoEvent += new LordInfoGUI.OnHomeButtonInLordInfoHandler(this.OnHomeButtonPressed);

        // The bridge opens once the predecessor dungeon of the first route in region 274 is
        // cleared; the second map additionally needs the first route in region 275, so it stays
        // Off whenever the bridge is Off. Both lookups index [0], so each region must return at
        // least one route.
        List<RouteData> routeDatas = RouteDataManager.GetRoutesInRegion( 274, true, true ); 
        if (DungeonManager.instance.isClearDungeon( routeDatas[0].predgId, false ))
		{
			this.uiBridgeButton.state = ButtonState.On;

			List<RouteData> routeDatas2 = RouteDataManager.GetRoutesInRegion( 275, true, true ); 
			if (DungeonManager.instance.isClearDungeon( routeDatas2[0].predgId, false ))
			{
				this.uiS2WorldmapButton.state = ButtonState.On;
			}
			else
			{
				this.uiS2WorldmapButton.state = ButtonState.Off;
			}
		}
		else
		{
			this.uiBridgeButton.state = ButtonState.Off;
			this.uiS2WorldmapButton.state = ButtonState.Off;
		}

		// Both pointers are hidden first so that at most one shows: the bridge pointer for direct
		// region 274, the second map pointer for 275, and none for any other value.
		this.uiBridgePointer.SetActive (false);
        this.uiS2WorldmapPointer.SetActive(false);
        if(Global.IsValidValue(GameConfig.instance.openDirectWorldRegionID))
        {
            if(GameConfig.instance.openDirectWorldRegionID == 274 )
            {
                this.uiBridgePointer.SetActive (true);
            }
            else if(GameConfig.instance.openDirectWorldRegionID == 275)
            {
                this.uiS2WorldmapPointer.SetActive (true);
            }
        }
        return base.OpenWindow();
    }

    public override bool CloseWindow() {
        LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        // Delegate removal compares target and method, so these new delegate instances detach the
        // ones added in OpenWindow.
        lordInfoGUI.OnCloseButtonInLordInfoEvent -= new LordInfoGUI.OnCloseButtonInLordInfoHandler(this.OnExitButtonPressed);
        lordInfoGUI.OnHomeButtonInLordInfoEvent -= new LordInfoGUI.OnHomeButtonInLordInfoHandler(this.OnHomeButtonPressed);
        lordInfoGUI.CloseWindow();
        return base.CloseWindow();
    }

    private void OnExitButtonPressed() {
        this.CloseWindow();
        GUIManager.instance.OpenWindow(WindowType.WorldLobby);
    }

    private void OnHomeButtonPressed() {
        this.CloseWindow();
        GUIManager.instance.OpenWindow(WindowType.MainLobby);
    }

    private void OnWorldmapS1ButtonPressed(GameObject go) {
        SoundManager.PlaySFX(UISoundType.Button_GoDungeon, this.gameObject );
        this.CloseWindow();
        GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
    }

    private void OnWorldmapS2ButtonPressed(GameObject go) {
		// An Off second map button still receives clicks; it plays the cancel sound and shows the
		// not-open message instead of entering.
		if (this.uiS2WorldmapButton.state == ButtonState.Off) {
			SoundManager.PlayTouchSound (UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage (StringTableManager.GetStringAtValue (UIText.CLIENT_NOT_OPEN_DUNGEON_MSG), null, false);
			return;
		}
		SoundManager.PlaySFX (UISoundType.Button_GoDungeon, this.gameObject);
		this.CloseWindow ();
		GUIManager.instance.dungeonGUIManager.OnEnterWorldMapS2 ();
    }

	private void OnWorldmapBridgeButtonPressed(GameObject go) {
		// An Off bridge button ignores the click without any sound or message.
		if (this.uiBridgeButton.state == ButtonState.Off) {
			return;
		}
		SoundManager.PlayTouchSound (UITouchSoundType.ButtonOK);
		this.CloseWindow ();
		GUIManager.instance.dungeonGUIManager.OnEnterWorldMapBridge (WindowType.WorldChoiceLobby);
	}

    /// <summary>
    /// Only ever shows the second map pointer, and only when that button is On and the direct
    /// region is 275; it never hides a pointer.
    /// </summary>
    public void SetOpenContinentPointer() {
        if (this.uiS2WorldmapButton.state == ButtonState.Off) {
            return;
        }

        if (GameConfig.instance.openDirectWorldRegionID == 275) {
            this.uiS2WorldmapPointer.SetActive(true);
        }
    }

    /// <summary>
    /// Only the WorldmapS1Button phase maps to a button; other phases, or an inactive button,
    /// register nothing.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType) {
        GameObject btnObj = null;
        switch (uiType)
        {
            case TutorialUIBtnPhase.WorldmapS1Button :
                {
                    btnObj = this.uiS1WorldmapButton.gameObject;
                    break;
                }
        }
        if (btnObj != null && btnObj.activeSelf == true)
        {
            eventBtn.SetEventGameObject(btnObj, btnObj.transform.parent, -1, true, true);
        }
    }
}
