/*
 * Menu button behaviour for guild raids: each press of the buff-detail button toggles the detail
 * instead of holding it, and the battle-info button swaps the game GUI for a character detail
 * popup. Awake caches the sibling MenuButtonGUI, registers for GUI events and closes any open
 * detail popup. Update pushes the buff-detail flag every frame.
 */
using UnityEngine;

public class MenuButtonGuildRaidLogic : MenuButtonBaseLogic
{
    #region "Normal Message"

    private void Awake()
    {
        //For GUI Management
        menuButtonGUI = GetComponent<MenuButtonGUI>();

        EventGenerator.instance.OnGUIEvent += OnGUIEvent;
        GUIManager.instance.CloseWindow(WindowType.GuildRaidCharacterDetailPopup);
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Start()
    {
        gameGUI = GUIManager.instance.uiGameGUI;
    }

    private void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnGUIEvent -= OnGUIEvent;
        }
    }

    private void Update()
    {
        ShowBuffIconDetail(isClickingBuffDetail);
    }

    #endregion

    /// <summary>
    /// Only presses count and releases are ignored. Each press sets the flag opposite to the
    /// button's current state, and Update then applies it, so each press flips the detail.
    /// </summary>
    public override void OnBuffDetailButtonPressed(GameObject go, bool pressed)
    {
        if (GameStage.instance.isStartGame == false)
        {
            return;
        }

        if (pressed == true)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
            if (menuButtonGUI.uiBuffDetail.state == ButtonState.On)
            {
                isClickingBuffDetail = false;
            }
            else
            {
                isClickingBuffDetail = true;
            }
        }
    }

    /// <summary>
    /// The OK sound plays on every press, but the popup opens only when the button is Off. It
    /// closes the game GUI, creates the popup through a Create GUI event, subscribes the close
    /// handler and then opens the popup.
    /// </summary>
    public override void OnBttleInfoButtonPressed()
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (menuButtonGUI.uiBattleInfoButton.state == ButtonState.Off)
        {
            menuButtonGUI.uiBattleInfoButton.state = ButtonState.On;

            GUIManager.instance.CloseWindow(WindowType.GameGUI);

            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidCharacterDetailPopup);
            GuildRaidCharacterDetailPopupGUI detailPopup = GUIManager.instance.GetWindow(WindowType.GuildRaidCharacterDetailPopup) as GuildRaidCharacterDetailPopupGUI;
            detailPopup.OnCloseEvent += OnCloseDetailPopupGUI;
            detailPopup.OpenWindow();
        }
    }

    /// <summary>
    /// Unsubscribes so the handler runs once per opening, then turns the button back Off, closes
    /// the popup and reopens the game GUI.
    /// </summary>
    private void OnCloseDetailPopupGUI()
    {
        GuildRaidCharacterDetailPopupGUI detailPopup = GUIManager.instance.GetWindow(WindowType.GuildRaidCharacterDetailPopup) as GuildRaidCharacterDetailPopupGUI;
        detailPopup.OnCloseEvent -= OnCloseDetailPopupGUI;
        menuButtonGUI.uiBattleInfoButton.state = ButtonState.Off;

        GUIManager.instance.CloseWindow(WindowType.GuildRaidCharacterDetailPopup);
        GUIManager.instance.OpenWindow(WindowType.GameGUI);
    }
}
