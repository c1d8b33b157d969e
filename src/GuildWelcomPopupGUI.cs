/*
 * Shows a guild banner with the guild name as title and a message picked by event type: guild
 * built, member joined, attendance or member expelled. Enabling replays the tweens on this object
 * and its children, and OpenWindow plays the tween on tweenGameObject. OnBeginTweenCompleted and
 * OnEndTweenCompleted are public handlers, not called in this class, that play a UI effect on the
 * message and close the window.
 */
using UnityEngine;

class GuildWelcomPopupGUI : WindowGUI
{
    [SerializeField]
    private UILabel uiGUITitle;
    [SerializeField]
    private UILabel uiMessage;
    [SerializeField]
    private GameObject tweenGameObject;

    protected override void Awake()
    {

    }

    protected override void OnEnable()
    {
        // Both labels are switched back on at each enable before the tweens replay.
        uiGUITitle.gameObject.SetActive(true);
        uiMessage.gameObject.SetActive(true);
        AnimationUtil.PlayTweenWithChild(gameObject, true, 0);
    }

    protected override void OnDisable()
    {

    }

    protected override void OnDestroy()
    {

    }

    public override bool OpenWindow()
    {
        AnimationUtil.PlayTween(tweenGameObject, true, 0, true);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        return base.CloseWindow();
    }

    /// <summary>
    /// A message type not listed leaves both labels as they were.
    /// </summary>
    public void SetupMessage(string guildname, string membername, GuildWelcomeMessage messagetype)
    {
        switch (messagetype)
        {
            case GuildWelcomeMessage.BuiltGuild:
                uiGUITitle.text = guildname;
                uiMessage.text = StringTableManager.GetGuildText(GuildText.GuildBuiltMesssage);
                break;
            case GuildWelcomeMessage.JoindGuildMember:
                uiGUITitle.text = guildname;
                uiMessage.text = StringTableManager.GetGuildText(GuildText.GuildJoinMessage);
                break;
            case GuildWelcomeMessage.Attendance:
                uiGUITitle.text = guildname;
                uiMessage.text = StringTableManager.GetGuildText(GuildText.GuildAttendanceMessage);
                break;
            case GuildWelcomeMessage.EliminateMember:
                uiGUITitle.text = guildname;
                uiMessage.text = StringTableManager.GetGuildText(GuildText.GuildEliminateMessage);
                break;
        }
    }

    public void OnBeginTweenCompleted()
    {
        EffectManager.PlayUIEffect(EffectId.PVPNewSeasonOpen, uiMessage.gameObject, true, true);
    }
    public void OnEndTweenCompleted()
    {
        CloseWindow();
    }
}
