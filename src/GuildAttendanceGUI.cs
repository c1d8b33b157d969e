/*
 * Displays the guild attendance reward tiers in a recycled scroll list and highlights the tier
 * that yesterday's attendance count reaches. OpenWindow captures that count and clears the focus
 * flag before calling the base open. OnEnable clamps the count to the guild capacity, fills the
 * member label and loads the tier table. UpdateItemsAsDraggable is the scroll's per-row callback,
 * and SetFocusScroll scrolls once per open to the same tier the rows highlight. Every exit path
 * plays a sound, closes the window and, unless reward-info mode is on, raises the guild attendance
 * update event.
 */
using UnityEngine;

public class GuildAttendanceGUI : WindowGUI
{
    [SerializeField]
    private UIScrollView2 uiGuildScroll;
    [SerializeField]
    private UIButton uiCloseButton;

    [SerializeField]
    private UILabel uiLabelTitle;
    [SerializeField]
    private UILabel uiLabelDateMessage;
    [SerializeField]
    private UILabel uiLabelMember;
    [SerializeField]
    private SpriteOnOff uiRewardSpriteButton;

    [SerializeField]
    private UILabel uiBottomLabel;

    [SerializeField]
    private GameObject uiGetReward;
    [SerializeField]
    private GameObject uiShowReward;

    [SerializeField]
    private UISprite uiBackground;

    /// <summary>
    /// Tier table from GuildAttendanceDataManager; the highlight and focus logic treats each
    /// guildAttendanceNo as a threshold that rises with the index.
    /// </summary>
    private GuildAttendanceData[] attendanceinfolist;
    private int attendancedCount;

    /// <summary>
    /// Lets SetFocusScroll move the scroll at most once per OpenWindow.
    /// </summary>
    private bool IsFocusScroll = false;

    /// <summary>
    /// When true the window only shows reward info, and OnExit skips raising the attendance update
    /// event.
    /// </summary>
    private bool IsShowRewardInfo = false;

    protected override void Awake()
    {
        uiLabelTitle.text = StringTableManager.GetGuildText(GuildText.GuildAttendanceReward);
        uiRewardSpriteButton.SetLabel(StringTableManager.GetString(UIText.OK));
        uiBottomLabel.text = StringTableManager.GetString(ClientMessage.DungeonGetRewardAsMail);

        WidgetGUIPrefabs prefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        // Registers UpdateItemsAsDraggable as the row filler, with the shared guild attendance
        // list item prefab as the row template.
        uiGuildScroll.Init(0, UpdateItemsAsDraggable, prefab.guildAttandanceItem.gameObject);
        // The close button and the OK button both go through OnExit.
        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnExit;
        UIEventListener.Get(uiRewardSpriteButton.gameObject).onClick += OnExit;
    }

    protected override void OnDestroy()
    {
        // The referenced objects may already be destroyed during teardown, so each is checked
        // before unhooking.
        if (uiCloseButton != null)
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnExit;

        if (uiRewardSpriteButton != null)
            UIEventListener.Get(uiRewardSpriteButton.gameObject).onClick -= OnExit;
    }

    protected override void OnEnable()
    {
        // Registers OnExit as the back action for this popup; OnDisable removes it again.
        InputController.instance.PushPopup(OnExit);
        EventGenerator.instance.OnAttendaceRewradUpdateEvent += OnUpdateGuildRewardButton;

        // Tapping the background also closes the window.
        if (uiBackground != null)
            UIEventListener.Get(uiBackground.gameObject).onClick += OnExit;

        string msg = StringTableManager.GetGuildText(GuildText.GuildTodayMemberCount);
        int guildmax = GuildSystemManager.instance.guilduserinfo.guildInfo.guild_max_count;

        // Keeps the count between 0 and the guild capacity; for example, 35 with a capacity of 30
        // shows 30.
        attendancedCount = UtilFunc.MinMax(0, attendancedCount, guildmax);
        uiLabelMember.text = string.Format(msg, attendancedCount);
        uiLabelDateMessage.gameObject.SetActive(false);
        UpdateAttendance();
    }

    protected override void OnDisable()
    {
        // The singletons may already be gone during shutdown, so each is checked before unhooking.
        if (InputController.instance != null)
            InputController.instance.RemoveAtPopupAction(OnExit);
        if (EventGenerator.instance != null)
            EventGenerator.instance.OnAttendaceRewradUpdateEvent -= OnUpdateGuildRewardButton;
        if (uiBackground != null)
            UIEventListener.Get(uiBackground.gameObject).onClick -= OnExit;
    }


    public override bool OpenWindow()
    {
        IsFocusScroll = false;
        attendancedCount = GuildSystemManager.instance.GetYesterdayAttendanceCount;
        return base.OpenWindow();
    }

    private void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        GuildAttendanceListItem listitem = item.Target.GetComponent<GuildAttendanceListItem>();
        // The scroll can ask for more rows than there are tiers, and extra rows are hidden.
        if (index >= attendanceinfolist.Length)
        {
            listitem.gameObject.SetActive(false);
            return;
        }

        // A row is highlighted when the count reaches its tier but not the next one, and the last
        // tier is highlighted once reached. With thresholds 5, 10 and 20, a count of 12 highlights
        // 10, a count of 25 highlights 20, and a count of 3 highlights nothing.
        bool IsEnableHighlight = false;
        if (index == attendanceinfolist.Length - 1 && attendancedCount >= attendanceinfolist[index].guildAttendanceNo)
        {
            IsEnableHighlight = true;

        }
        else if (index < attendanceinfolist.Length - 1
                && attendancedCount >= attendanceinfolist[index].guildAttendanceNo
                && attendancedCount < attendanceinfolist[index + 1].guildAttendanceNo)
        {
            IsEnableHighlight = true;
        }


        listitem.UpdateDisplay(attendanceinfolist[index], IsEnableHighlight);
        listitem.gameObject.SetActive(true);
    }


    private void UpdateAttendance()
    {
        // Reloads the tier table on each enable and sizes the scroll to it.
        attendanceinfolist = GuildAttendanceDataManager.instance.data;
        uiGuildScroll.UpdateTotalCount(attendanceinfolist.Length);
        // Only when ResetPosition returns false does this focus the current tier and refresh the
        // rows here.
        if (uiGuildScroll.ResetPosition() == false)
        {
            SetFocusScroll();
            uiGuildScroll.UpdateItemCallback();
        }
    }

    /// <summary>
    /// Uses the same threshold test as UpdateItemsAsDraggable; if no tier is reached, the target
    /// stays at index 0.
    /// </summary>
    private void SetFocusScroll()
    {
        if (IsFocusScroll)
        {
            return;
        }

        IsFocusScroll = true;
        int targetindex = 0;
        for (int i = 0; i < attendanceinfolist.Length; i++)
        {
            if (i == attendanceinfolist.Length - 1 && attendancedCount >= attendanceinfolist[i].guildAttendanceNo)
            {
                targetindex = i;
                break;
            }
            else if (i < attendanceinfolist.Length - 1
                && attendancedCount >= attendanceinfolist[i].guildAttendanceNo
                && attendancedCount < attendanceinfolist[i + 1].guildAttendanceNo)
            {

                targetindex = i;
                break;
            }

        }

        uiGuildScroll.ScrollMoveFirstAtIndex(targetindex);
    }


    /// <summary>
    /// Shared handler for the close button, the OK button, a background tap and the back action.
    /// </summary>
    public void OnExit(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        CloseWindow();
        if (!IsShowRewardInfo)
        {
            EventGenerator.instance.UpdateGuildAttedance();
        }
    }

    /// <summary>
    /// Runs on the attendance reward update event: switches the OK button off and has
    /// GuildSystemManager refresh the attendance GUI.
    /// </summary>
    private void OnUpdateGuildRewardButton()
    {
        uiRewardSpriteButton.state = ButtonState.Off;
        GuildSystemManager.instance.SetGuildRewardAttendanceGUI();
    }

    /// <summary>
    /// Reward-info mode shows the reward panel with the attendance bottom text. Otherwise the
    /// window shows the get-reward panel with the mail notice that Awake also sets.
    /// </summary>
    public void SetWindowRewardInfo(bool setRewardInfo)
    {
        IsShowRewardInfo = setRewardInfo;
        if (setRewardInfo)
        {
            uiGetReward.SetActive(false);
            uiShowReward.SetActive(true);
            uiBottomLabel.text = StringTableManager.GetGuildText(GuildText.GuildAttendanceBottomText);
        }
        else
        {
            uiGetReward.SetActive(true);
            uiShowReward.SetActive(false);
            uiBottomLabel.text = StringTableManager.GetString(ClientMessage.DungeonGetRewardAsMail);
        }
    }
}
