/*
 * Base class for the per-mode battle menu logic components that MenuButtonGUI forwards its button
 * events to. It holds the references subclasses fill in (menuButtonGUI, gameGUI) and the flags
 * they share. It also supplies the behaviour common to every mode: the system menu button, the
 * chat button, syncing the buff-detail button and unlocking the buttons on a GUI event.
 * Mode-specific handlers are virtual and do nothing here.
 */
using UnityEngine;

public class MenuButtonBaseLogic : MonoBehaviour
{
    /// <summary>
    /// Set by the subclasses' press handlers; their Update pushes it to the buff-detail button
    /// every frame through ShowBuffIconDetail.
    /// </summary>
    [HideInInspector]
    public bool isClickingBuffDetail = false;

    protected MenuButtonGUI menuButtonGUI = null;

    protected GameGUI gameGUI = null;

    /// <summary>
    /// False until an EnableDungeonMenu GUI event arrives; nothing here sets it back to false.
    /// </summary>
    protected bool isUsableButtons = false;

    [HideInInspector]
    public bool canAutoSpeedChange = true;

    #region "Normal Message"

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Start()
    {
    }

    private void OnDestroy()
    {
    }

    #endregion

    public virtual void ShowTimeScale(float value)
    {
        //dummy
    }

    /// <summary>
    /// It writes only when the GUI flag differs from the request, so calling it every frame does
    /// not reassign the button state each time.
    /// </summary>
    protected void ShowBuffIconDetail(bool isShow)
    {
        if (isShow)
        {
            if (GUIManager.instance.uiGameGUI.isBuffIconDetail == false)
            {
                GUIManager.instance.uiGameGUI.isBuffIconDetail = true;
                menuButtonGUI.uiBuffDetail.state = ButtonState.On;
            }
        }
        else
        {
            if (GUIManager.instance.uiGameGUI.isBuffIconDetail == true)
            {
                GUIManager.instance.uiGameGUI.isBuffIconDetail = false;
                menuButtonGUI.uiBuffDetail.state = ButtonState.Off;
            }
        }
    }

    /// <summary>
    /// Reacts only to EnableDungeonMenu: it unlocks the buttons and redraws the speed label from
    /// the current time scale.
    /// </summary>
    protected void OnGUIEvent(GUIEventType guiEvent, WindowType windowType)
    {
        if (guiEvent != GUIEventType.EnableDungeonMenu)
        {
            return;
        }

        isUsableButtons = true;
        menuButtonGUI.UpdateTimeScale();
    }

    public virtual void OnAutoButtonPressed() { }

    /// <summary>
    /// The cancel sound plays only when the menu button is Off. Otherwise the OK sound plays even
    /// if a later guard (exit disabled, buttons still locked, game not started) quietly stops the
    /// popup.
    /// </summary>
    public void OnSystemButtonPressed()
    {
        if (menuButtonGUI.uiMenuButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (menuButtonGUI.IsDisableExitBattle == true)
        {
            return;
        }

        if (isUsableButtons == false)
        {
            return;
        }

        if (GameStage.instance.isStartGame == false)
        {
            return;
        }

        menuButtonGUI.SendMenuPopupEvent();
    }

    public virtual void OnSpeedButtonPressed() { }

    public void OnChatButtonPressed()
    {
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.GameMenus) == false)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CantMenuButtonsInTutorialMap));
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        ChattingPopupGUI window = GUIManager.instance.GetWindow(WindowType.Chatting) as ChattingPopupGUI;
        // Subscribes before opening; OnBackChattingPopup removes the handler on close so repeated
        // openings don't stack handlers.
        window.OnCloseEvent += OnBackChattingPopup;
        GUIManager.instance.OpenWindow(WindowType.Chatting);
    }

    private void OnBackChattingPopup()
    {
        ChattingPopupGUI window = GUIManager.instance.GetWindow(WindowType.Chatting) as ChattingPopupGUI;
        window.OnCloseEvent -= OnBackChattingPopup;
    }

    public virtual void OnBuffDetailButtonPressed(GameObject go, bool pressed) { }

    public virtual void OnBttleInfoButtonPressed() { }
}
