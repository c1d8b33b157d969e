/*
 * Battle menu window that owns the auto, speed and battle-info buttons plus one menu, chat and
 * buff-detail button per mode, and routes every click to the active logic component. PreStartGame
 * chooses the Dungeon or GuildRaid component from the stage type, enables only that one and resets
 * the button states. StartGame then turns the menu and speed buttons on. The uiMenuButton,
 * uiChatButton and uiBuffDetail properties index by currentLogicType, so they point at the Dungeon
 * entries until PreStartGame selects GuildRaid.
 */
using UnityEngine;

public class MenuButtonGUI : WindowGUI
{
    public delegate void OnMenuPopupHandler();
    /// <summary>
    /// Raised by SendMenuPopupEvent; with no subscribers nothing happens.
    /// </summary>
    public event OnMenuPopupHandler OnMenuPopupEvent = null;

    [SerializeField]
    public SpriteOnOff uiAutoButton;
    [HideInInspector]
    public Transform uiAutoButtonTrans { get { return uiAutoButton.transform; } }

    [SerializeField]
    public SpriteOnOff uiSpeedButton;

    [SerializeField]
    public UISprite uiSpeedPreventSprite;

    [SerializeField]
    public SpriteOnOff uiBattleInfoButton;

    [SerializeField]
    private GameObject[] uiAnchorObjects;

    [SerializeField]
    private SpriteOnOff uiLogicOnOff;

    [HideInInspector]
    public bool IsDisableExitBattle = false;

    /// <summary>
    /// Max serves as the array length, and the order must match the logicComponents slots 0 and 1
    /// filled in Awake.
    /// </summary>
    private enum MenuButtonLogicType
    {
        Dungeon,
        GuildRaid,
        Max
    }

    [SerializeField]
    private SpriteOnOff[] uiMenuButtons = new SpriteOnOff[(int)MenuButtonLogicType.Max];

    [SerializeField]
    private SpriteOnOff[] uiChatButtons = new SpriteOnOff[(int)MenuButtonLogicType.Max];

    [SerializeField]
    private SpriteOnOff[] uiButtonDetails = new SpriteOnOff[(int)MenuButtonLogicType.Max];

    /// <summary>
    /// Filled in Awake with GetComponent, so both logic components must sit on this same
    /// GameObject.
    /// </summary>
    private MenuButtonBaseLogic[] logicComponents = new MenuButtonBaseLogic[(int)MenuButtonLogicType.Max];

    private MenuButtonBaseLogic currentComponent = null;
    private MenuButtonLogicType currentLogicType = MenuButtonLogicType.Dungeon;

    public SpriteOnOff uiMenuButton
    {
        get
        {
            return uiMenuButtons[(int)currentLogicType];
        }
    }

    public SpriteOnOff uiChatButton
    {
        get
        {
            return uiChatButtons[(int)currentLogicType];
        }
    }

    public SpriteOnOff uiBuffDetail
    {
        get
        {
            return uiButtonDetails[(int)currentLogicType];
        }
    }

    protected override void Awake()
    {
        // currentLogicType is still Dungeon here; the loop below then reparents every chat button,
        // including this one, to the game GUI.
        uiChatButton.transform.parent = GUIManager.instance.uiAnchor.transform;

        uiAutoButton.SetLabel(StringTableManager.GetString(UIText.AutoBattle));

        UIEventListener.Get(uiAutoButton.gameObject).onClick += OnAutoButtonPressed;
        UIEventListener.Get(uiSpeedButton.gameObject).onClick += OnSpeedButtonPressed;
        UIEventListener.Get(uiBattleInfoButton.gameObject).onClick += OnBttleInfoButtonPressed;

        for (int i = 0; i < (int)MenuButtonLogicType.Max; i++)
        {
            UIEventListener.Get(uiMenuButtons[i].gameObject).onClick += OnSystemButtonPressed;
            UIEventListener.Get(uiChatButtons[i].gameObject).onClick += OnChatButtonPressed;

            uiChatButtons[i].transform.parent = GUIManager.instance.uiGameGUI.transform;
            // Chat buttons start hidden; OnEnable shows only the current mode's button.
            uiChatButtons[i].gameObject.SetActive(false);

            UIEventListener.Get(uiButtonDetails[i].gameObject).onPress += OnBuffDetailButtonPressed;
        }

        logicComponents[0] = GetComponent<MenuButtonDungeonLogic>();
        logicComponents[1] = GetComponent<MenuButtonGuildRaidLogic>();
    }

    protected override void OnEnable()
    {
        uiChatButton.gameObject.SetActive(true);

        // The chat button's state mirrors the guild chat alarm setting; OnChattingGuildNewAlram
        // updates it while the window is enabled.
        if (GameConfig.instance.chattingGuildAlarm)
        {
            uiChatButton.state = ButtonState.On;
        }
        else
        {
            uiChatButton.state = ButtonState.Off;
        }

        EventGenerator.instance.OnChattingGuildNewAlram += OnChattingGuildNewAlram;
    }

    protected override void OnDisable()
    {
        // Unity's null check also covers an object that has already been destroyed.
        if (uiChatButton != null)
        {
            uiChatButton.gameObject.SetActive(false);
        }

        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnChattingGuildNewAlram -= OnChattingGuildNewAlram;
        }
    }

    protected override void Start()
    {
    }

    protected override void OnDestroy()
    {
        if (uiAutoButton != null)
        {
            UIEventListener.Get(uiAutoButton.gameObject).onClick -= OnAutoButtonPressed;
        }

        if (uiSpeedButton != null)
        {
            UIEventListener.Get(uiSpeedButton.gameObject).onClick -= OnSpeedButtonPressed;
        }

        if (uiBattleInfoButton != null)
        {
            UIEventListener.Get(uiBattleInfoButton.gameObject).onClick -= OnBttleInfoButtonPressed;
        }

        for (int i = 0; i < (int)MenuButtonLogicType.Max; i++)
        {
            if (uiMenuButtons[i] != null)
            {
                UIEventListener.Get(uiMenuButtons[i].gameObject).onClick -= OnSystemButtonPressed;
            }

            if (uiChatButtons[i] != null)
            {
                UIEventListener.Get(uiChatButtons[i].gameObject).onClick -= OnChatButtonPressed;
            }

            if (uiButtonDetails[i] != null)
            {
                UIEventListener.Get(uiButtonDetails[i].gameObject).onPress -= OnBuffDetailButtonPressed;
            }
        }
    }

    public void PreStartGame()
    {
        if (DungeonManager.instance.curDungeon == null)
        {
            return;
        }

        // All components are disabled and then only the chosen one is enabled, so only its Update
        // keeps syncing the buff-detail button.
        for (int i = 0; i < logicComponents.Length; i++)
        {
            logicComponents[i].enabled = false;
        }

        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            currentComponent = logicComponents[(int)MenuButtonLogicType.GuildRaid];
            uiLogicOnOff.state = ButtonState.Off;
            currentLogicType = MenuButtonLogicType.GuildRaid;
        }
        else
        {
            currentComponent = logicComponents[(int)MenuButtonLogicType.Dungeon];
            uiLogicOnOff.state = ButtonState.On;
            currentLogicType = MenuButtonLogicType.Dungeon;
        }

        currentComponent.enabled = true;

        // Before the start every button is Off, the auto state comes from isAutoPlay_ref and the
        // label from dungeonTimeScale_ref. StartGame later reads isAutoPlay and timeScale instead.
        uiSpeedPreventSprite.fillAmount = 0.0f;
        uiBuffDetail.state = ButtonState.Off;
        uiMenuButton.state = ButtonState.Off;
        uiSpeedButton.state = ButtonState.Off;
        uiBattleInfoButton.state = ButtonState.Off;
        SetAutoButtonState(GameConfig.instance.isAutoPlay_ref);
        currentComponent.ShowTimeScale(GameConfig.instance.dungeonTimeScale_ref);
    }

    public void StartGame()
    {
        if (DungeonManager.instance.curDungeon == null)
        {
            return;
        }

        uiSpeedPreventSprite.fillAmount = 0.0f;
        SetAutoButtonState(GameConfig.instance.isAutoPlay);
        uiBuffDetail.state = ButtonState.Off;
        uiMenuButton.state = ButtonState.On;
        uiSpeedButton.state = ButtonState.On;
        uiBattleInfoButton.state = ButtonState.Off;

        UpdateTimeScale();
    }

    public void EndGame()
    {
        // Moves the chat button back under this window after the battle.
        uiChatButton.transform.parent = this.gameObject.transform;
    }

    public void ChangeUIMode()
    {
        GameRule.ChangeDungeonUIMode(uiAnchorObjects);
    }

    public void SetAutoButtonState(bool isOn)
    {
        uiAutoButton.state = isOn == true ? ButtonState.On : ButtonState.Off;
    }

    public void UpdateTimeScale()
    {
        // Relies on currentComponent having been set by PreStartGame.
        currentComponent.ShowTimeScale(GameConfig.instance.timeScale);
    }

    public void SendMenuPopupEvent()
    {
        if (OnMenuPopupEvent != null)
        {
            OnMenuPopupEvent();
        }
    }

    /// <summary>
    /// The click handlers below only forward to whichever logic component PreStartGame selected.
    /// </summary>
    public void OnSystemButtonPressed(GameObject go)
    {
        currentComponent.OnSystemButtonPressed();
    }

    public void OnSpeedButtonPressed(GameObject go)
    {
        currentComponent.OnSpeedButtonPressed();
    }

    public void OnChatButtonPressed(GameObject go)
    {
        currentComponent.OnChatButtonPressed();
    }

    private void OnAutoButtonPressed(GameObject go)
    {
        currentComponent.OnAutoButtonPressed();
    }

    private void OnBuffDetailButtonPressed(GameObject go, bool pressed)
    {
        currentComponent.OnBuffDetailButtonPressed(go, pressed);
    }

    private void OnBttleInfoButtonPressed(GameObject go)
    {
        currentComponent.OnBttleInfoButtonPressed();
    }

    private void OnChattingGuildNewAlram(bool isNew)
    {
        if (isNew)
        {
            uiChatButton.state = ButtonState.On;
        }
        else
        {
            uiChatButton.state = ButtonState.Off;
        }
    }
}
