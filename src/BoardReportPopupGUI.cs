/*
 * Popup for reporting one post under one of three reasons. BoardListItem passes in the page and
 * post through SetBoardContentData before opening it. Each reason button maps to a BoardLike value
 * and asks the page to send the report. While enabled, the popup listens for board network events
 * and shows a message on success or failure, closing only when that message is answered OK.
 */
using UnityEngine;

public class BoardReportPopupGUI : WindowGUI
{
    [SerializeField]
    private UIButton uiExitButton = null;
    [SerializeField]
    private UILabel uiGUITitle = null;
    [SerializeField]
    private UIButton uiReportWrongContentButton = null;
    [SerializeField]
    private UIButton uiReportAdsContentButton = null;
    [SerializeField]
    private UIButton uiReportSlangContentButton = null;

    private BoardTabPage _ownerBoardTabPage = null;
    private BoardBaseContent _boardContent = null;

    //=========================================================================
    // MonoBehaviour functions
    //=========================================================================
    protected override void Awake()
    {
        LocalizeDisplayText();
    }

    protected override void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so only an enabled popup reacts to
        // report results.
        EventGenerator.instance.OnBoardNetworkEvent += OnEventReportBoardContent;

        UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonPressed;
        UIEventListener.Get(uiReportWrongContentButton.gameObject).onClick += OnReportButtonPressed;
        UIEventListener.Get(uiReportAdsContentButton.gameObject).onClick += OnReportButtonPressed;
        UIEventListener.Get(uiReportSlangContentButton.gameObject).onClick += OnReportButtonPressed;
    }

    protected override void OnDisable()
    {
        if( uiExitButton != null )
        {
            UIEventListener.Get(uiExitButton.gameObject).onClick -= OnExitButtonPressed;
        }

        if( uiReportWrongContentButton != null )
        {
            UIEventListener.Get(uiReportWrongContentButton.gameObject).onClick -= OnReportButtonPressed;
        }
        
        if( uiReportAdsContentButton != null )
        {
            UIEventListener.Get(uiReportAdsContentButton.gameObject).onClick -= OnReportButtonPressed;
        }

        if( uiReportSlangContentButton != null )
        {
            UIEventListener.Get(uiReportSlangContentButton.gameObject).onClick -= OnReportButtonPressed;
        }

        EventGenerator.instance.OnBoardNetworkEvent -= OnEventReportBoardContent;
    }

    protected override void OnDestroy()
    {
    }
    
    public override bool OpenWindow()
    {
        // Pushes the exit handler onto the input controller's popup stack so the same close path
        // runs from there; CloseWindow removes it.
        InputController.instance.PushPopup(OnExitButtonPressed, false);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        InputController.instance.RemoveAtPopupAction(OnExitButtonPressed);
        return base.CloseWindow();
    }

    private void LocalizeDisplayText()
    {
        string str = StringTableManager.GetString(UIText.Cancel);
        uiExitButton.titleText = str;

        str = StringTableManager.GetString(UIText.BoardReportTitle);
        uiGUITitle.text = str;

        str = StringTableManager.GetString(UIText.BoardReportWrongContent);
        uiReportWrongContentButton.titleText = str;
        
        str = StringTableManager.GetString(UIText.BoardReportAdsContent);
        uiReportAdsContentButton.titleText = str;

        str = StringTableManager.GetString(UIText.BoardReportSlangContent);
        uiReportSlangContentButton.titleText = str;
    }

    public void SetBoardContentData(BoardTabPage ownerBoardTabPage, BoardBaseContent boardContent)
    {
        _ownerBoardTabPage = ownerBoardTabPage;
        _boardContent = boardContent;
    }

    private void OnExitButtonPressed(GameObject go)
    {
        // Exit plays the cancel sound, unlike the OK sound used by the report buttons.
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        CloseWindow();
    }

    private void OnReportButtonPressed(GameObject go)
    {
        // Like serves as the "no reason" value: a press from any object other than the three
        // report buttons keeps it and returns without a sound.
        BoardLike reportType = BoardLike.Like;

        // Compares the pressed object with each report button in turn.
        if( go == uiReportWrongContentButton.gameObject )
        {
            reportType = BoardLike.Wrong;
        }
        else if( go == uiReportAdsContentButton.gameObject )
        {
            reportType = BoardLike.Ads;
        }
        else if( go == uiReportSlangContentButton.gameObject )
        {
            reportType = BoardLike.Slang;
        }

        if( reportType == BoardLike.Like )
        {
            return;
        }

        // Reached only with a reason chosen; without a page or post, nothing is sent.
        if( _ownerBoardTabPage == null || _boardContent == null )
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        _ownerBoardTabPage.SendReportBoardContent(_boardContent.contentId, reportType);
    }

    private void OnEventReportBoardContent(BoardNetworkEventType eventType, ErrorCodes errorCode)
    {
        // Only report outcomes are handled; other board events are ignored.
        if( eventType != BoardNetworkEventType.ReportBoardContentSucceeded && eventType != BoardNetworkEventType.ReportBoardContentFailed )
        {
            return;
        }

        // A popup with no post set ignores results.
        if( _ownerBoardTabPage == null || _boardContent == null )
        {
            return;
        }

        if( eventType == BoardNetworkEventType.ReportBoardContentSucceeded )
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.BoardContentReported), OnNotifyReportCompleteMessageResult, false);
        }
        else
        {
            // These two codes are shown as client messages by error code; every other failure goes
            // through the server message path with a fixed key.
            if( errorCode == ErrorCodes.ERROR_BOARD_ALREADY_UNLIKEIT || errorCode == ErrorCodes.ERROR_BOARD_CANNOT_UNLIKEIT )
            {
                AlarmManager.instance.AlarmClientMessage(errorCode, OnNotifyReportCompleteMessageResult, false);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage("LIKEIT_DUNGEON_BOARD", errorCode, string.Empty, OnNotifyReportCompleteMessageResult, false);
            }
        }
    }

    private void OnNotifyReportCompleteMessageResult(MessageBoxResult result)
    {
        // Only OK closes the popup; any other answer leaves it open.
        if( result.resultType != MessageBoxResultType.OK )
        {
            return;
        }

        CloseWindow();
    }
}
