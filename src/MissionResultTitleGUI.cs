/*
 * Shows the win or lose title banner for a mission or PvP battle, then hides itself two seconds
 * later. PlayGameResult sets the banner state and picks the title from the stage type and from
 * whether the mission is main or challenge. On a loss it also shows the reason text. It then plays
 * the matching group's tween and starts the hide coroutine.
 */
using UnityEngine;
using System.Collections;

public class MissionResultTitleGUI : WindowGUI
{
    [SerializeField] SpriteOnOff uiGameResult;
    [SerializeField] UILabel	 uiWinTitle;
	[SerializeField] UILabel	 uiLoseTitle;
    [SerializeField] UILabel    uiLoseReasonText;

	[SerializeField] GameObject uiWinPlayGroup;
	[SerializeField] GameObject uiLosePlayGroup;

	#region Unity Function
	protected override void Awake()
    {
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

    protected override void OnDestroy()
    {

    }
    #endregion

    public void PlayGameResult(bool isWin, MAINSUBTYPE type, string loseReason)
    {
        gameObject.SetActive(true);

        if (isWin)
        {
            uiGameResult.state = ButtonState.On;
            // Relies on enum order: every stage type from Normal to GuildRaidDungeon inclusive gets
            // mission titles, and all others get PvP titles.
            if (GameStage.instance.stageType >= GameStageType.Normal && GameStage.instance.stageType <= GameStageType.GuildRaidDungeon)
            {
                uiWinTitle.text = (type == MAINSUBTYPE.MAIN) ? StringTableManager.GetString(UIText.MainMissionWin) : uiWinTitle.text = StringTableManager.GetString(UIText.ChallengeMissionWin);
            }
            else
            {
                uiWinTitle.text = StringTableManager.GetString(UIText.PVPBattleWin);
            }

            AnimationUtil.PlayTween(uiWinPlayGroup.gameObject, true, 0, true);
        }
        else
        {
            uiGameResult.state = ButtonState.Off;
            if (GameStage.instance.stageType >= GameStageType.Normal && GameStage.instance.stageType <= GameStageType.GuildRaidDungeon)
            {
                uiLoseTitle.text = (type == MAINSUBTYPE.MAIN) ? StringTableManager.GetString(UIText.MainMissionLose) : uiWinTitle.text = StringTableManager.GetString(UIText.ChallengeMissionLose);
            }
            else
            {
                uiLoseTitle.text = StringTableManager.GetString(UIText.PVPBattleLose);
            }

            // Only the lose branch writes the reason. After a win the label keeps its previous
            // text.
            uiLoseReasonText.text = loseReason;

            AnimationUtil.PlayTween(uiLosePlayGroup.gameObject, true, 0, true);
        }

        // Each call starts its own timer, so when a second call comes within two seconds, the
        // first call's timer can hide the newer result early.
        StartCoroutine(OnDestoryAsComplete());
    }

    /// <summary>
    /// WaitForSeconds uses scaled time. If the object is deactivated before the wait ends, the
    /// coroutine stops and this step does not run.
    /// </summary>
    IEnumerator OnDestoryAsComplete()
    {
        yield return new WaitForSeconds(2.0f);
        gameObject.SetActive(false);
    }
}
