/*
 * Keeps posts per board code in three parts: a main list, a list of best posts, and a paging
 * cursor. Most calls first run Ensure, so any board code reads as empty lists with a cursor of -1
 * until it is filled. SortAndDistinct orders the main list newest first and puts up to three best
 * posts, ranked by likes, at its head. GetBoardContentAt and GetCount read that combined list.
 */
using System.Collections.Generic;

public class BoardContentBaseManager
{
    /// <summary>
    /// Main list per board; after SortAndDistinct it also holds the best posts at its head.
    /// </summary>
    private Dictionary<string, List<BoardBaseContent>> _boardContentDic = new Dictionary<string, List<BoardBaseContent>>();
    private Dictionary<string, List<BoardBaseContent>> _boardBestContentDic = new Dictionary<string, List<BoardBaseContent>>();
    /// <summary>
    /// Next page start for each board; Ensure and Clear(boardCode) both set it to -1.
    /// </summary>
    private Dictionary<string, long> _nextBoardContentIdDic = new Dictionary<string, long>();


    /// <summary>
    /// Protected, so the manager can only be created through a subclass.
    /// </summary>
    protected BoardContentBaseManager()
    {
    }

    protected void Ensure(string boardCode)
    {
        if( !_boardContentDic.ContainsKey(boardCode) )
        {
            _boardContentDic[boardCode] = new List<BoardBaseContent>();
        }
        
        if( !_boardBestContentDic.ContainsKey(boardCode) )
        {
            _boardBestContentDic[boardCode] = new List<BoardBaseContent>();
        }

        if( !_nextBoardContentIdDic.ContainsKey(boardCode) )
        {
            _nextBoardContentIdDic[boardCode] = -1;
        }
    }

    public void Clear()
    {
        _boardContentDic.Clear();
        _boardBestContentDic.Clear();
        _nextBoardContentIdDic.Clear();
    }

    public void Clear(string boardCode)
    {
        Ensure(boardCode);
        _boardContentDic[boardCode].Clear();
        _boardBestContentDic[boardCode].Clear();
        _nextBoardContentIdDic[boardCode] = -1;
    }

    public void AddBoardContent(string boardCode, BoardBaseContent boardContent)
    {
        if( boardContent == null )
        {
            return;
        }

        Ensure(boardCode);

        if( boardContent.isBestContent == false )
        {
            _boardContentDic[boardCode].Add(boardContent);
        }
        else
        {
            _boardBestContentDic[boardCode].Add(boardContent);
        }
    }

    public void InsertBoardContentToTop(string boardCode, BoardBaseContent boardContent)
    {
        if( boardContent == null )
        {
            return;
        }

        Ensure(boardCode);

        // Inserts before the first main-list entry whose best flag matches the new post, and also
        // puts a best post first in the best list. If nothing matches, for example when the list
        // is empty, AddBoardContent appends the post instead.
        for( int ii=0; ii<_boardContentDic[boardCode].Count; ++ii )
        {
            if( _boardContentDic[boardCode][ii].isBestContent == boardContent.isBestContent )
            {
                _boardContentDic[boardCode].Insert(ii, boardContent);
                if( boardContent.isBestContent )
                {
                    _boardBestContentDic[boardCode].Insert(0, boardContent);
                }
                return;
            }
        }

        AddBoardContent(boardCode, boardContent);
    }

    public void RemoveBoardContent(string boardCode, long boardContentId)
    {
        if( Global.IsInvalidValue(boardContentId) )
        {
            return;
        }

        Ensure(boardCode);
        
        // Removes every copy from both lists, because a best post can sit in both after
        // SortAndDistinct.
        _boardContentDic[boardCode].RemoveAll(e => e.contentId == boardContentId);
        _boardBestContentDic[boardCode].RemoveAll(e => e.contentId == boardContentId);
    }

    public BoardBaseContent GetBoardContent(string boardCode, long boardContentId, bool isBestContent)
    {
        if( Global.IsInvalidValue(boardContentId) )
        {
            return null;
        }

        Ensure(boardCode);

        if( isBestContent == false )
        {
            // Only non-best entries match, so a best post copied into the main list is not
            // returned from here.
            return _boardContentDic[boardCode].Find(e => e.contentId == boardContentId && e.isBestContent == false);
        }
        else
        {
            return _boardBestContentDic[boardCode].Find(e => e.contentId == boardContentId);
        }
    }

    public BoardBaseContent GetBoardContentAt(string boardCode, int index)
    {
        Ensure(boardCode);

        // Any out-of-range index gives null, including every index on an empty board.
        if( index < 0 || index >= _boardContentDic[boardCode].Count )
        {
            return null;
        }

        return _boardContentDic[boardCode][index];
    }

    public List<BoardBaseContent> FindBoardContents(string boardCode, long boardContentId)
    {
        Ensure(boardCode);
        
        return _boardContentDic[boardCode].FindAll(e => e.contentId == boardContentId);
    }

    public int GetCount(string boardCode)
    {
        Ensure(boardCode);

        return _boardContentDic[boardCode].Count;
    }

    public int GetBestContentCount(string boardCode)
    {
        Ensure(boardCode);
        
        return _boardBestContentDic[boardCode].Count;
    }

    public void SetNextBoardContentId(string boardCode, long nextBoardContentId)
    {
        Ensure(boardCode);
        
        _nextBoardContentIdDic[boardCode] = nextBoardContentId;
    }

    public long GetNextBoardContentId(string boardCode)
    {
        Ensure(boardCode);
        
        return _nextBoardContentIdDic[boardCode];
    }

    public void SortAndDistinct(string boardCode)
    {
        Ensure(boardCode);

        List<BoardBaseContent> contentList = _boardContentDic[boardCode];
        // Best copies left by an earlier call are dropped first so they are not doubled when the
        // best list goes back in; the main list is then sorted by contentId, highest first.
        List<BoardBaseContent> bestContentList = _boardBestContentDic[boardCode];

        // distinct best contents
        contentList.RemoveAll(e => e.isBestContent == true);

        // sort
        contentList.Sort((e1, e2) => e2.contentId.CompareTo(e1.contentId));
        // Best posts are ordered by like count, highest first, with ties going to the lower
        // contentId. For example, likes 5 with id 9, likes 5 with id 4 and likes 7 with id 2 end
        // up ordered as id 2, id 4, id 9.
        bestContentList.Sort((e1, e2) =>
        { 
            int result = (e1.likeCount == e2.likeCount) ? 0 : ((e1.likeCount > e2.likeCount) ? -1 : 1);
            if( result == 0 )
            {
                result = e1.contentId.CompareTo(e2.contentId);
            }

            return result;
        });

        int bestContentCount = bestContentList.Count;
        // Keeps at most three best posts: with five, RemoveRange(3, 2) drops the two lowest-ranked
        // ones from the stored best list itself.
        if( bestContentCount > 3 )
        {
            bestContentList.RemoveRange(3, bestContentCount - 3);
        }

        // combine
        contentList.InsertRange(0, bestContentList);
    }
}
