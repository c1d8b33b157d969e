/*
 * One row in a board tab's list, showing either a post or a read-more entry. SetItemData fills the
 * labels and state sprites from a BoardBaseContent and the local lord id, and
 * SetItemDataAsReadMore switches the row to the read-more look. Like, report, delete and read-more
 * presses pass the post to the owning BoardTabPage, with reports going through BoardReportPopupGUI
 * and deletes through a confirmation box. Button listeners are attached only while the row is
 * enabled.
 */
using UnityEngine;

public class BoardListItem : MonoBehaviour
{
    [SerializeField]
    private SpriteOnOff uiContentItemReadMoreItemOnOff = null;
    [SerializeField]
    private SpriteOnOff uiOtherContentMineContentOnOff = null;
    [SerializeField]
    private SpriteOnOff uiBestMark = null;
    [SerializeField]
    private UILabel uiWriterNickName = null;
    [SerializeField]
    private UILabel uiComment = null;
    [SerializeField]
    private UIButton uiLikeButton = null;
    [SerializeField]
    private UIButton uiReportButton = null;
    [SerializeField]
    private UIButton uiDeleteButton = null;
    [SerializeField]
    private UIButton uiReadMoreButton = null;

    /// <summary>
    /// Set by SetItemData or SetItemDataAsReadMore; each press handler returns early while it is
    /// null.
    /// </summary>
    private BoardTabPage _ownerBoardTabPage = null;
    private BoardBaseContent _boardContent = null;
    private BoardTabPage _deleteOwnerBoardTabPage = null;
    private BoardBaseContent _deleteBoardContent = null;

    //=========================================================================
    // MonoBehaviour functions
    //=========================================================================
    private void Awake()
    {
        LocalizeDisplayText();

        uiComment.isInputLabel = true;
    }

    private void OnEnable()
    {
        UIEventListener.Get(uiLikeButton.gameObject).onClick += OnLikeButtonPressed;
        UIEventListener.Get(uiReportButton.gameObject).onClick += OnReportButtonPressed;
        UIEventListener.Get(uiDeleteButton.gameObject).onClick += OnDeleteButtonPressed;
        UIEventListener.Get(uiReadMoreButton.gameObject).onClick += OnReadMoreButtonPressed;
        
    }

    private void OnDisable()
    {
        if( uiLikeButton != null )
        {
            UIEventListener.Get(uiLikeButton.gameObject).onClick -= OnLikeButtonPressed;
        }

        if( uiReportButton != null )
        {
            UIEventListener.Get(uiReportButton.gameObject).onClick -= OnReportButtonPressed;
        }

        if( uiDeleteButton != null )
        {
            UIEventListener.Get(uiDeleteButton.gameObject).onClick -= OnDeleteButtonPressed;
        }

        if( uiReadMoreButton != null )
        {
            UIEventListener.Get(uiReadMoreButton.gameObject).onClick -= OnReadMoreButtonPressed;
        }
    }

    private void OnDestroy()
    {
    }
    
    private void LocalizeDisplayText()
    {
        uiReadMoreButton.titleText = StringTableManager.GetString(UIText.BoardReadMore);
    }

    public void SetItemData(BoardTabPage ownerBoardTabPage, BoardBaseContent boardContent)
    {
        _ownerBoardTabPage = ownerBoardTabPage;
        _boardContent = boardContent;

        // The fields are still stored before this check, so after hiding the row its later presses
        // return early.
        if( _ownerBoardTabPage == null || _boardContent == null )
        {
            gameObject.SetActive(false);
            return;
        }

        // On gives the post look; SetItemDataAsReadMore sets Off for the read-more look.
        uiContentItemReadMoreItemOnOff.state = ButtonState.On;
        // A Normal post by someone else gives On and a Normal post by the local lord gives Off;
        // any other state gives Disable, and the text then shows the blind message.
        uiOtherContentMineContentOnOff.state = (_boardContent.state == BoardState.Normal) ? 
                                                ((_boardContent.writerId != LordUserManager.instance.lordData.lordID) ? ButtonState.On : ButtonState.Off) : ButtonState.Disable; // blind
        uiBestMark.state = (_boardContent.isBestContent == true) ? ButtonState.On : ButtonState.Off;
        uiWriterNickName.text = _boardContent.writerNickName;
        uiComment.text = (_boardContent.state == BoardState.Normal) ? _boardContent.content : StringTableManager.GetString(UIText.BoardBlindContent);
        uiLikeButton.titleText = _boardContent.likeCount.ToString();
        // The collider is turned off on the writer's own post so it cannot be liked by its writer,
        // and the whole button is hidden unless the post is Normal.
        uiLikeButton.GetComponent<Collider>().enabled = (_boardContent.writerId != LordUserManager.instance.lordData.lordID); // if writer
        uiLikeButton.gameObject.SetActive(_boardContent.state == BoardState.Normal);
    }

    public void SetItemDataAsReadMore(BoardTabPage ownerBoardTabPage)
    {
        _ownerBoardTabPage = ownerBoardTabPage;
        // Clearing the post makes like, report and delete do nothing, while read-more still works
        // because it checks only the page.
        _boardContent = null;

        uiContentItemReadMoreItemOnOff.state = ButtonState.Off;
    }

    void OnLikeButtonPressed(GameObject go)
    {
        if( _ownerBoardTabPage == null || _boardContent == null )
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        _ownerBoardTabPage.SendLikeBoardContent(_boardContent.contentId);
    }

    void OnReportButtonPressed(GameObject go)
    {
        if( _ownerBoardTabPage == null || _boardContent == null )
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The popup is created through the GUI event and then fetched by window type; it receives
        // the row's page and post before opening.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.BoardReportPopup);
        BoardReportPopupGUI gui = GUIManager.instance.GetWindow(WindowType.BoardReportPopup) as BoardReportPopupGUI;
        gui.SetBoardContentData(_ownerBoardTabPage, _boardContent);
        gui.OpenWindow();
    }

    void OnDeleteButtonPressed(GameObject go)
    {
        if( _ownerBoardTabPage == null || _boardContent == null )
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        MessageBoxData uiData = new MessageBoxData();
        uiData.messageText = StringTableManager.GetString(MessageBoxType.ConfirmDeleteMyDungeonBoardContent);
        uiData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        _deleteOwnerBoardTabPage = _ownerBoardTabPage;
        _deleteBoardContent = _boardContent;
        // The handler runs when the box is answered, reading the copies stored just above.
        uiData.OnResultHandler += OnConfirmDeleteMessageResult;
        MessageBoxManager.instance.RequestOpen(ref uiData);
    }

    void OnConfirmDeleteMessageResult(MessageBoxResult result)
    {
        // Cancel or any other non-OK answer leaves the post untouched.
        if( result.resultType != MessageBoxResultType.OK )
        {
            return;
        }

        // Uses the post kept when the box opened, since SetItemData can replace the row's post
        // before the answer comes.
        _deleteOwnerBoardTabPage.SendDeleteBoardContent(_deleteBoardContent.contentId);
    }

    void OnReadMoreButtonPressed(GameObject go)
    {
        // Only the page is required, so this works on a read-more row.
        if( _ownerBoardTabPage == null )
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        _ownerBoardTabPage.SendReadMore();
    }
}
