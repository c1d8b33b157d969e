/*
 * Holds one board post built from a raw server record. The constructor stores the id once, and
 * Update copies the writer, text, like count, state and best flag, so a later record for the same
 * post can refresh it in place while contentId stays fixed.
 */
using UnityEngine;

public class BoardBaseContent
{
    private long _contentId = 0;
    private long _writerId = 0;
    private string _writerNickName = null;
    private string _content = null;
    private int _likeCount = 0;
    private BoardState _state = BoardState.Normal;
    private bool _isBestContent = false;

    //=========================================================================
    // Constructor functions
    //=========================================================================
    public BoardBaseContent(BoardContents rawBoardContent, bool isBestContent)
    {
        // A null record leaves every field at its default, so contentId stays 0 and state stays
        // Normal.
        if( rawBoardContent == null )
        {
            return;
        }

        _contentId = rawBoardContent.idx;

        Update(rawBoardContent, isBestContent);
    }

    public long contentId
    {
        get{ return _contentId; }
    }

    public long writerId
    {
        get{ return _writerId; }
    }

    public string writerNickName
    {
        get{ return _writerNickName; }
    }

    public string content
    {
        get{ return _content; }
    }

    public int likeCount
    {
        get{ return _likeCount; }
    }

    public BoardState state
    {
        get{ return _state; }
    }

    public bool isBestContent
    {
        get{ return _isBestContent; }
    }

    public void Update(BoardContents rawBoardContent, bool isBestContent)
    {
        _writerId = rawBoardContent.lord_idx;
        _writerNickName = rawBoardContent.nick_name;
        _content = rawBoardContent.content;
        // Mathf.Abs turns a negative like value into a positive count; for example, -4 becomes 4.
        _likeCount = Mathf.Abs(rawBoardContent.like);
        _state = rawBoardContent.state;
        _isBestContent = isBestContent;
    }
}
