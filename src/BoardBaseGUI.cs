/*
 * Base window for a tabbed comment board. While enabled, it wires up the exit, tab, scroll-to-top,
 * comment input and send controls, and it unwires them when disabled. Each enable clears the
 * input, turns the send button off, hides every tab and page and sets the selected tab to -1, so
 * SelectTab must run before scroll or send do anything. The board network event is subscribed in
 * Awake and dropped in OnDestroy, so a successful registration clears the input and refreshes the
 * selected page. The Send methods are empty here and boardContentManager returns null.
 */
using UnityEngine;

public class BoardBaseGUI : WindowGUI
{
    [SerializeField]
    protected UIButton uiExitButton = null;
    [SerializeField]
    protected UILabel uiGUITitle = null;
    [SerializeField]
    protected SpriteOnOff[] uiTabButton = null;
    [SerializeField]
    protected BoardTabPage[] uiTabPages = null;
    [SerializeField]
    protected UIButton uiScrollToTopButton = null;
    [SerializeField]
    protected UIInput uiCommentInput = null;
    [SerializeField]
    protected SpriteOnOff uiCommentSendButton = null;

    /// <summary>
    /// Indexes both uiTabButton and uiTabPages; -1 means no tab is chosen, which makes the scroll
    /// and send handlers return early.
    /// </summary>
    protected int _selectedTabIndex = 0;

    public virtual BoardContentBaseManager boardContentManager
    {
        get{ return null; }
    }

    //=========================================================================
    // MonoBehaviour functions
    //=========================================================================
    protected override void Awake()
    {
        LocalizeDisplayText();

        // Subscribed here rather than in OnEnable, so the handler stays attached while the window
        // is disabled; OnDestroy removes it.
        EventGenerator.instance.OnBoardNetworkEvent += OnEventRegisterBoardContent;
    }

    protected override void OnEnable()
    {
        if( uiExitButton != null )
        {
            UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonPressed;
        }

        if( uiTabButton != null )
        {
            for( int ii=0; ii<uiTabButton.Length; ++ii )
            {
                if( uiTabButton[ii] != null )
                {
                    UIEventListener.Get(uiTabButton[ii].gameObject).onClick += OnTabPressed;
                }
            }
        }

        if( uiScrollToTopButton != null )
        {
            UIEventListener.Get(uiScrollToTopButton.gameObject).onClick += OnScrollToTopButtonPressed;
        }

        if( uiCommentInput != null )
        {
            // onChange is an event delegate list, so the handler is added with EventDelegate
            // instead of the += used for clicks.
            EventDelegate.Add(uiCommentInput.onChange, OnInputValueChanged);
        }

        if( uiCommentSendButton != null )
        {
            UIEventListener.Get(uiCommentSendButton.gameObject).onClick += OnCommentSendButtonPressed;
        }

        // Runs after the listeners are attached, so each enable starts from a blank input and no
        // selected tab.
        InitUI();
    }

    protected override void OnDisable()
    {
        if( uiExitButton != null )
        {
            UIEventListener.Get(uiExitButton.gameObject).onClick -= OnExitButtonPressed;
        }

        if( uiTabButton != null )
        {
            for( int ii=0; ii<uiTabButton.Length; ++ii )
            {
                if( uiTabButton[ii] != null )
                {
                    UIEventListener.Get(uiTabButton[ii].gameObject).onClick -= OnTabPressed;
                }
            }
        }

        if( uiScrollToTopButton != null )
        {
            UIEventListener.Get(uiScrollToTopButton.gameObject).onClick -= OnScrollToTopButtonPressed;
        }

        if( uiCommentInput != null )
        {
            EventDelegate.Remove(uiCommentInput.onChange, OnInputValueChanged);
        }

        if( uiCommentSendButton != null )
        {
            UIEventListener.Get(uiCommentSendButton.gameObject).onClick -= OnCommentSendButtonPressed;
        }
    }

    protected override void OnDestroy()
    {
        // Checked for null because the event source may already be gone when this window is
        // destroyed.
        if( EventGenerator.instance != null )
        {
            EventGenerator.instance.OnBoardNetworkEvent -= OnEventRegisterBoardContent;
        }
    }

    public override bool OpenWindow()
    {
        // Registers the exit handler with the input controller's popup stack so the same close
        // path runs from there; CloseWindow removes it again.
        InputController.instance.PushPopup(OnExitButtonPressed, false);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        InputController.instance.RemoveAtPopupAction(OnExitButtonPressed);
        return base.CloseWindow();
    }

    protected virtual void LocalizeDisplayText()
    {
        // The title, tab labels and input hint are all set to empty strings; only the scroll and
        // send labels come from the string table.
        string str = string.Empty;

        if( uiGUITitle != null )
        {
            uiGUITitle.text = str;
        }

        if( uiTabButton != null )
        {
            for( int ii=0; ii<uiTabButton.Length; ++ii )
            {
                if( uiTabButton[ii] != null )
                {
                    str = string.Empty;
                    uiTabButton[ii].SetOnLabel(str);
                    uiTabButton[ii].SetOffLabel(str);
                }
            }
        }

        if( uiScrollToTopButton != null )
        {
            str = StringTableManager.GetString(UIText.ScrollToTop);
            uiScrollToTopButton.titleText = str;
        }

        if( uiCommentInput != null )
        {
            str = string.Empty;
            uiCommentInput.mDefaultText = str;
        }

        if( uiCommentSendButton != null )
        {
            str = StringTableManager.GetString(UIText.ChattingSend);
            uiCommentSendButton.SetOnLabel(str);
            uiCommentSendButton.SetOffLabel(str);
        }
    }

    protected virtual void InitUI()
    {
        if( uiCommentInput != null )
        {
            uiCommentInput.value = string.Empty;
        }

        if( uiCommentSendButton != null )
        {
            // Send starts Off; OnInputValueChanged switches it On once the input holds non-space
            // text.
            uiCommentSendButton.state = ButtonState.Off;
        }

        if( uiTabButton != null )
        {
            for( int ii=0; ii<uiTabButton.Length; ++ii )
            {
                if( uiTabButton[ii] != null )
                {
                    uiTabButton[ii].gameObject.SetActive(false);
                }
            }
        }

        if( uiTabPages != null )
        {
            for( int ii=0; ii<uiTabPages.Length; ++ii )
            {
                if( uiTabPages[ii] != null )
                {
                    uiTabPages[ii].gameObject.SetActive(false);
                }
            }
        }

        _selectedTabIndex = -1;
    }

    protected virtual void SelectTab(int index)
    {
        _selectedTabIndex = index;

        // Uses the same index into uiTabPages as into uiTabButton with no null checks, so it
        // relies on both arrays matching in length and order; the chosen page opens and every
        // other page closes.
        for( int ii=0; ii<uiTabButton.Length; ++ii)
        {
            if( ii == _selectedTabIndex )
            {
                uiTabButton[ii].state = ButtonState.On;
                uiTabPages[ii].OpenWindow();
            }
            else
            {
                uiTabButton[ii].state = ButtonState.Off;
                uiTabPages[ii].CloseWindow();
            }
        }
    }

    protected virtual void OnExitButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        CloseWindow();
    }

    protected virtual void OnTabPressed(GameObject go)
    {
        if( uiTabButton == null )
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The pressed object is matched against each tab button's GameObject, and the first match
        // selects that tab; a press from an unknown object selects nothing.
        for( int ii=0; ii<uiTabButton.Length; ++ii )
        {
            if( uiTabButton[ii] != null && uiTabButton[ii].gameObject == go )
            {
                SelectTab(ii);
                break;
            }
        }
    }

    protected virtual void OnScrollToTopButtonPressed(GameObject go)
    {
        if( uiTabPages == null )
        {
            return;
        }

        // Catches the -1 left by InitUI and any index past the page array.
        if( _selectedTabIndex < 0 || _selectedTabIndex >= uiTabPages.Length )
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Scrolls the current page back to its first item.
        uiTabPages[_selectedTabIndex].SelectTopItem(0);
    }

    protected virtual void OnInputValueChanged()
    {
        if( uiCommentInput == null || uiCommentSendButton == null )
        {
            return;
        }

        // Whitespace-only text counts as empty: "  " trims to length 0 and leaves the button Off,
        // while " a " trims to "a" and turns it On.
        uiCommentSendButton.state = (uiCommentInput.value.Trim().Length > 0) ? ButtonState.On : ButtonState.Off;
    }

    protected virtual void OnCommentSendButtonPressed(GameObject go)
    {
        if( uiTabPages == null )
        {
            return;
        }

        if( _selectedTabIndex < 0 || _selectedTabIndex >= uiTabPages.Length )
        {
            return;
        }

        if( uiCommentSendButton == null )
        {
            return;
        }

        // The button state doubles as the send gate, so a press while it is Off, as with empty
        // input, is ignored without a sound.
        if( uiCommentSendButton.state != ButtonState.On )
        {
            return;
        }

        // Nothing beyond the sound happens in this base method.
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    public virtual void SendReadBoardContents(string boardCode, long nextBoardContentId)
    {
    }

    public virtual void SendLikeBoardContent(string boardCode, long boardContentId)
    {
    }

    public virtual void SendReportBoardContent(string boardCode, long boardContentId, BoardLike reportType)
    {
    }

    public virtual void SendDeleteBoardContent(string boardCode, long boardContentId)
    {
    }

    protected virtual void OnEventRegisterBoardContent(BoardNetworkEventType eventType, ErrorCodes errorCode)
    {
        // Only the two registration outcomes get past this check, and the failure case then
        // changes nothing.
        if( eventType != BoardNetworkEventType.RegisterBoardContentSucceeded && eventType != BoardNetworkEventType.RegisterBoardContentFailed )
        {
            return;
        }

        if( eventType == BoardNetworkEventType.RegisterBoardContentSucceeded )
        {
            // On success the typed text is cleared and the page at _selectedTabIndex pulls in the
            // newly registered posts.
            uiCommentInput.value = string.Empty;
            uiTabPages[_selectedTabIndex].UpdateNewRegisteredBoardContents();
        }
    }
}
