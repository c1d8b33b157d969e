/*
 * Shows a one-line guild notice that closes itself when its alpha tween completes: takeover,
 * expulsion, join, leave or disband. OpenWindow enables the TweenAlpha and subscribes
 * OnCloseTweenEvent to its completion. CloseWindow rewinds the tween and unsubscribes, so each
 * open and close pair adds and removes the handler once, and the next open fades from the start.
 */
using UnityEngine;

public class GuildNagativeDirectPopupGUI : WindowGUI
{
    [SerializeField]
    private UILabel uiLabel;

    protected override void Awake()
    {

    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnEnable()
    {

    }

    protected override void OnDisable()
    {

    }

    protected override void Start()
    {

    }


    public override bool OpenWindow()
    {
        // Without a TweenAlpha the window opens but does not close itself.
        TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
        if (tween)
        {
            tween.enabled = true;
            tween.OnCompleteEvent += OnCloseTweenEvent;
        }
        return base.OpenWindow();        
    }

    public override bool CloseWindow()
    {
        TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
        if (tween)
        {
            tween.ResetToBeginning();
            tween.OnCompleteEvent -= OnCloseTweenEvent;
        }
        return base.CloseWindow();
    }


    /// <summary>
    /// Takeover fills the message with member, and every other case uses targetname. A type not
    /// listed leaves the previous label text in place.
    /// </summary>
    public void SetupMessage(string targetname, string member, GuildMarkType guildtype)
    {
        string msg = string.Empty;
        switch (guildtype)
        {
            case GuildMarkType.Takeover:
                msg = StringTableManager.GetGuildText(GuildText.GuildMasterTakeoverMessage);
                uiLabel.text = string.Format(msg, member);
                break;
            case GuildMarkType.Eliminate:
                msg = StringTableManager.GetGuildText(GuildText.GuildEliminateMessage);
                uiLabel.text = string.Format(msg, targetname);
                break;
            case GuildMarkType.JoinGuild:
                msg = StringTableManager.GetGuildText(GuildText.GuildJoinMessage);
                uiLabel.text = string.Format(msg, targetname);
                break;
            case GuildMarkType.OutGuild:
                msg = StringTableManager.GetGuildText(GuildText.GuildLeaveMessageConfirm);
                uiLabel.text = string.Format(msg, targetname);
                break;
            case GuildMarkType.GuildDisband:
                msg = StringTableManager.GetGuildText(GuildText.GuildDismissComfirmMessage);
                uiLabel.text = string.Format(msg, targetname);
                break;
        }
    }

    public void OnCloseTweenEvent()
    {
        CloseWindow();
    }
}
