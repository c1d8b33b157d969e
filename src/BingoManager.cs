/*
 * Singleton that links network results to the bingo window and cells. A view result opens the
 * window and fills it. A draw result goes only to a window already open. Two events let the window
 * broadcast a lit index to the cells, and let cells tell the window to enable its buttons.
 * Schedule lookups return only an event that is active at server time.
 */
using UnityEngine;
using System;

public class BingoManager
{
    public delegate void DelegateUpdateBingoCardState(int num);
    public event DelegateUpdateBingoCardState OnUpdateBingoCardState;

    public delegate void DelegateUpdateButtonState();
    public event DelegateUpdateButtonState OnUpdateBingoButtonState;
    /// <summary>
    /// Created eagerly as a plain object, so instance is never null and components can subscribe in
    /// OnEnable.
    /// </summary>
    private static readonly BingoManager _instance = new BingoManager();
    #region Property
    public static BingoManager instance
    {
        get
        {
            return _instance;
        }
    } 
    #endregion

    #region Function
    public void UpdateBingoInfo(Result_GET_BINGO_VIEW info)
    {
        BingoGUI gui = GUIManager.instance.OpenAndReturnWindow(WindowType.BingoGUI) as BingoGUI;
        if(gui != null)
        {
            gui.DisplayView(info);
        }
    }

    /// <summary>
    /// A draw is a shop purchase; its answer carries the new bingo state for the bingo window.
    /// </summary>
    public void UpdateBingoCardInfo(Result_SHOP_BUY info)
    {
        // Fetches without opening, so a draw result does nothing when the window is closed or the
        // result has no bingo_info.
        BingoGUI gui = GUIManager.instance.GetWindow<BingoGUI>(WindowType.BingoGUI);
        if (gui != null && info.bingo_info != null)
        {
            gui.UpdateBingoCardInfo(info);
        }
    }

    /// <summary>
    /// Returns the first bingo schedule with this id whose start is at or before server now and
    /// whose end is after it; otherwise null, which callers treat as no active event.
    /// </summary>
    public AchieveEventSchedule GetBingoEventSchedule(int eventId)
    {
        DateTime now = UtilFunc.getServetDatime();
        foreach (AchieveEventSchedule schedule in AchieveEventScheduleManager.instance.data)
        {
            if (schedule.activityType == (int)ActivityType.BINGO && schedule.eventId == eventId)
            {
                DateTime enableStartTime = Convert.ToDateTime(schedule.startDate);
                DateTime enableEndTime = Convert.ToDateTime(schedule.endDate);
                if (enableStartTime <= now && enableEndTime > now)
				{
                    return schedule;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Does nothing when no cell is subscribed.
    /// </summary>
    public void UpdateBingoCardState(int num)
    {
        if (OnUpdateBingoCardState != null)
            OnUpdateBingoCardState(num);
    }

    public void UpdateBingoButtonState()
    {
        if (OnUpdateBingoButtonState != null)
            OnUpdateBingoButtonState();
    }

    public void Clear()
    {
    }
    #endregion
}
