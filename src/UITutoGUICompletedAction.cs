/*
 * Finishes a tutorial: after a short fixed wait it reports completion, then closes the tutorial
 * GUI and may show a follow-up button or a completion message. UpdateAction runs InitAction once
 * and starts the timer. Once the timer is done, IsCompletable calls SendCompletedTutorial a single
 * time, then holds completion while TutorialManager.IsWaitServerRequest is true. DoComplete and
 * the skip path both go through DoExecuteAction, which calls SendCompletedTutorial itself if that
 * has not happened, so the report is attempted on either path. The tutorial's process-event button
 * is shared GUI state: InitAction configures and hides it, and DoExecuteAction shows it.
 */
using System;
using UnityEngine;

public class UITutoGUICompletedAction : EventAction
{
    [SerializeField]
    private TutorialCompletedType compltedType;
 
    [SerializeField]
    private bool isSelectEnterDungeon;

    [SerializeField]
    private int entranceDungeonId = -1;

    [SerializeField]
    private bool isShowCompleteMessage;

    /// <summary>
    /// Set by UpdateAction once the timer reaches delay; IsCompletable sends nothing before that.
    /// </summary>
    private bool isTimeComplete;

    /// <summary>
    /// Guards SendCompletedTutorial so it runs once; the RaidBattleAttackTeam branch clears it
    /// again to force a retry.
    /// </summary>
    private bool IsOnceSendServer;

    /// <summary>
    /// Makes InitAction run only on the first UpdateAction call; until then IsCompletable returns
    /// false.
    /// </summary>
    private bool isInitAction= false;

    /// <summary>
    /// The shared process-event button from the tutorial GUI manager, assigned only by InitAction
    /// when isSelectEnterDungeon is true; DoExecuteAction relies on that assignment when it shows
    /// the button.
    /// </summary>
    private TutorialKeepProcessButton keepEventButton;

    /// <summary>
    /// Set up
    /// </summary>
    public override void Setup()
    {
        base.Setup();

        isTimeComplete = false;
        currentAccumTime = 0;
        // Overrides any delay set by base.Setup, so the wait is 0.1 seconds of accumulated
        // Time.deltaTime.
        delay = 0.1f;
    }

    // Action
    protected override void UpdateAction()
    {
        if (!isInitAction)
        {
            isInitAction = true;
            InitAction();
        }

        currentAccumTime += Time.deltaTime;

        if (currentAccumTime >= delay)
        {
            isTimeComplete = true;
            currentAccumTime = delay + 1;
        }
    }

    /// <summary>
    /// Is completable
    /// </summary>
    protected override bool IsCompletable()
    {
        if (!isInitAction)
            return false;

        if (isTimeComplete)
        {
            // The first call after the timer sends the completion. For step-based types
            // SendCompletedTutorial sets IsWaitServerRequest to true, so the check below keeps
            // returning false until that flag is cleared outside this class.
            if (!IsOnceSendServer)
            {
                IsOnceSendServer = true;
                SendCompletedTutorial(false);
            }

            // isTimeComplete stays true until Setup runs again, so from here on only the pending
            // request decides the result.
            if (!TutorialManager.instance.IsWaitServerRequest)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Completed
    /// </summary>
    protected override void DoComplete()
    {
        DoExecuteAction(false);
    }

    /// <summary>
    /// Skip
    /// </summary>
    public override void OnSkipEventScript()
    {
        DoExecuteAction(true);

        // DoExecuteAction runs before the mode change and self-destroy, so the GUI is closed and
        // the completion reported even when the tutorial is skipped.
        excutionMode = ExcutionMode.Completion;

        UtilFunc.Destroy(this);
    }

    /// <summary>
    /// Execute action
    /// </summary>
    private void DoExecuteAction(bool isSkip)
    {
        // Shared by DoComplete (isSkip false) and the skip path (isSkip true). It sends the
        // completion only if IsCompletable has not, which is the case when skipping before the
        // timer finished.
        if (!IsOnceSendServer)
            SendCompletedTutorial(isSkip);

        // Unlocks the tutorial back button on both a normal finish and a skip.
        InputController.instance.isTutoBackButtonLock = false;

        GUIManager.instance.tutorialGUIManager.CloseTutorialSkipButton();

        GUIManager.instance.tutorialGUIManager.CloseAllTutorialGUI();

        // Only a normal finish reinitialises the tutorial manager; a skip leaves it as it is.
        if (!isSkip)
            TutorialManager.instance.InitTutorialManager(false);

        // 던전에서 안내가 끝나는시점.
        switch(compltedType)
        {
            case TutorialCompletedType.UseLordSkillInDungeon:
            case TutorialCompletedType.UseMercenary:
                TutorialManager.instance.EnableShowGridBox();
                break;
        }

        // Shows the button InitAction prepared and hid. A skip never shows it, which also keeps
        // this line from touching a button InitAction never assigned when no UpdateAction ran.
        if (isSelectEnterDungeon && !isSkip)
        {
            keepEventButton.gameObject.SetActive(true);
        }

        // Equivalent to isShowCompleteMessage && (!isSelectEnterDungeon || isSkip). With the
        // dungeon button in use, a normal finish passes the message flag to the button instead,
        // while a skip shows the message here. Example: isShowCompleteMessage true,
        // isSelectEnterDungeon true, isSkip false gives no message here.
        if ((isShowCompleteMessage && !isSelectEnterDungeon) || (isShowCompleteMessage && isSkip))
        {
            GUIManager.instance.tutorialGUIManager.ShowSystemMessage(StringTableManager.GetTutorialString(TutorialStringType.UITutorialCompleted));
        }
    }

    /// <summary>
    /// Send completed tutorial
    /// </summary>
    private void SendCompletedTutorial(bool isSkip)
    {
        // 장비 장착 했을경우.
        if (compltedType == TutorialCompletedType.SetGearEquip)
        {
            // Each branch below is a separate if on compltedType, which holds one value, so at
            // most one branch runs; types that match none still reach the final
            // EventGenerator.UpdateTutorialFinish call with the skip flag. Branches either call
            // InitRequestWaitServer, or set the tutorial state and, when IsGetTutorialClear
            // reports the step not yet cleared, set IsWaitServerRequest and send the step, which
            // is what makes IsCompletable wait.
            TutorialManager.instance.InitRequestWaitServer();
        }

        // 특성 설정 했을경우
        if (compltedType == TutorialCompletedType.Potential)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        // Set party party
        if (compltedType == TutorialCompletedType.SetPartyAlfredo)
        {
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.SetPartyAlfredo);

            // If the step is already cleared, only the state type is set and nothing is sent, so
            // completion is not held back.
            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.SetPartyAlfredo))
            {
                TutorialManager.instance.IsWaitServerRequest = true;
                ///<summary>
                ///튜토리얼 완료 처리함
                ///</summary>
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.SetPartyAlfredo, 0, 0);
            }
        }

        // Set party party
        if (compltedType == TutorialCompletedType.SetPartySraca)
        {
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.SetPartySraca);

            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.SetPartySraca))
            {
                ///<summary>
                ///튜토리얼 완료 처리함
                ///</summary>
                TutorialManager.instance.IsWaitServerRequest = true;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.SetPartySraca, 0, 0);
            }
        }

        // 도전과제를 완료 하면
        if (compltedType == TutorialCompletedType.ChallengeMission)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        // 신분증재료 조합
        // Compose
        if (compltedType == TutorialCompletedType.Compose)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        // Hired solider
        if (compltedType == TutorialCompletedType.HiredSolider)
        {
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.HiredSoldier);

            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.HiredSoldier))
            {
                ///<summary>
                ///튜토리얼 완료 처리함
                ///</summary>
                TutorialManager.instance.IsWaitServerRequest = true;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.HiredSoldier, 0, 0);
            }
        }

        // Use lord skill indungeon
        if (compltedType == TutorialCompletedType.UseLordSkillInDungeon)
        {
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.UseLordSkill);

            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseLordSkill))
            {
                ///<summary>
                ///튜토리얼 완료 처리함
                ///</summary>
                TutorialManager.instance.IsWaitServerRequest = true;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.UseLordSkill, 0, 0);
            }
        }

        // 로드스킬 선택
        if (compltedType == TutorialCompletedType.LordSkillSelect)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        if (compltedType == TutorialCompletedType.LordSkillMastery)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        if (compltedType == TutorialCompletedType.Rebirth ||
            compltedType == TutorialCompletedType.SubStroy ||
            compltedType == TutorialCompletedType.StartTutorial)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        // Use mercenary
        if (compltedType == TutorialCompletedType.UseMercenary)
        {
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.UseMercenary);

            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseMercenary))
            {
                ///<summary>
                ///튜토리얼 완료 처리함
                ///</summary>
                TutorialManager.instance.IsWaitServerRequest = true;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.UseMercenary, 0, 0);
            }
        }

        // 레이드 전후 처리루틴.
        if (compltedType == TutorialCompletedType.RaidBattleAttackTeam)
        {
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.RaidAttackTeam);

            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.RaidAttackTeam))
            {
                // The raid step is sent only while the SpawnSelectItemGUI window can be fetched.
                SpawnSelectItemGUI obj = GUIManager.instance.GetWindow(WindowType.SpawnSelectItemGUI) as SpawnSelectItemGUI;
                if (obj != null)
                {
                    TutorialManager.instance.IsWaitServerRequest = true;
                    NetworkManager.instance.SendTutorialStep(TutorialNumbering.RaidAttackTeam, 0, 0);
                }
                else
                {
                    // Clearing the guard makes the send run again, either on the next
                    // IsCompletable call or in DoExecuteAction if IsCompletable returns true now
                    // because no request is pending. UpdateTutorialFinish below still runs on each
                    // attempt.
                    IsOnceSendServer = false;
                }
            }
        }

        // 환수 레벨업 완료튜토리얼
        if (compltedType == TutorialCompletedType.DimensionSurment)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        // 명예의 대결 설정
        if (compltedType == TutorialCompletedType.HonorFight)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        // 길드 스킬을 사용후 완료시
        if (compltedType == TutorialCompletedType.UseGuildSkillInDungeon)
        {
            
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.RaidGuildSkill);

            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.RaidGuildSkill))
            {
                TutorialManager.instance.IsWaitServerRequest = true;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.RaidGuildSkill, 0, 0);
            }
        }

        // Equipment transcend
        if (compltedType == TutorialCompletedType.EquipmentTranscend)
        {
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.EquipTranscend);

            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.EquipTranscend))
            {
                ///<summary>
                ///튜토리얼 완료 처리함
                ///</summary>
                TutorialManager.instance.IsWaitServerRequest = true;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.EquipTranscend, 0, 0);
            }
        }

        // Defense start
        if (compltedType == TutorialCompletedType.DefenseStart)
        {
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.DefenseStart);

            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.DefenseStart))
            {
                ///<summary>
                ///튜토리얼 완료 처리함
                ///</summary>
                TutorialManager.instance.IsWaitServerRequest = true;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.DefenseStart, 0, 0);
            }
        }

        // 실험실 기본 설정 튜토리얼
        if (compltedType == TutorialCompletedType.Laboratory)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }


        // 무료 영웅 영입권 구매
        if (compltedType == TutorialCompletedType.ShopFreeGacha)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        // 길드가입
        if (compltedType == TutorialCompletedType.GuildFirstOpen)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        //장비 분배권 습득
        if (compltedType == TutorialCompletedType.EquipmentDivert)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        //장비 추출권 습득
        if (compltedType == TutorialCompletedType.EquipmentExtract)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        if (compltedType ==TutorialCompletedType.PlaySecondSeasonMovie)
        {
            TutorialManager.instance.SetTutorialStateType(TutorialNumbering.PlaySecondSeasonMovie);

            if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.PlaySecondSeasonMovie))
            {
                ///<summary>
                ///튜토리얼 완료 처리함
                ///</summary>
                TutorialManager.instance.IsWaitServerRequest = true;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.PlaySecondSeasonMovie, 0, 0);
            }
        }

        if (compltedType == TutorialCompletedType.SoulGearEquipment)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        if (compltedType == TutorialCompletedType.NeptisTutorial)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        if (compltedType == TutorialCompletedType.NeptisCompletedTutorial)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        // bernard
        if (compltedType == TutorialCompletedType.BernaEnterDungeon)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        if (compltedType == TutorialCompletedType.TowerOfDawn)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        if (compltedType == TutorialCompletedType.LibraryInTheSky)
        {
            TutorialManager.instance.InitRequestWaitServer();
        }

        // 튜토리얼 서버 체크
        EventGenerator.instance.UpdateTutorialFinish(compltedType, isSkip);
    }

    /// <summary>
    /// Init action
    /// </summary>
    private void InitAction()
    {
        // Runs once from the first UpdateAction. The skip button is closed for every completed
        // type; the rest applies only when a follow-up dungeon entry is offered.
        GUIManager.instance.tutorialGUIManager.CloseTutorialSkipButton();

        if (!isSelectEnterDungeon)
            return;

        // 버튼이 켜넣어진상태라면 나감
        if (keepEventButton != null)
            return;

        // button
        keepEventButton = GUIManager.instance.tutorialGUIManager.tutorialProcessEventButton;
        // Kept hidden until DoExecuteAction shows it on a normal finish, so it stays out of sight
        // during the timer and the server wait.
        keepEventButton.gameObject.SetActive(false);

        // GuildFirstOpen uses the guild-content text and every other type uses the keep-tutorial
        // text; both pass isShowCompleteMessage and entranceDungeonId to the button.
        if (compltedType == TutorialCompletedType.GuildFirstOpen)
        {
            keepEventButton.InitButton(isShowCompleteMessage, TutorialStringType.GuildContent, entranceDungeonId);
        }
        else
        {
            keepEventButton.InitButton(isShowCompleteMessage, TutorialStringType.KeepTutorial, entranceDungeonId);
        }
    }

    // ----- Editer

    // Extraction data
    public override string ExtractionSetupDataToStr()
    {
        string str = base.ExtractionSetupDataToStr();

        // Appended after the base data in this order, which SelfSetupData must match. The enum is
        // written as a byte, so only values 0 to 255 round-trip.
        str += GameEventParser.StrdataSpliter(((byte)compltedType).ToString());
        str += GameEventParser.StrdataSpliter(isSelectEnterDungeon.ToString());
        str += GameEventParser.StrdataSpliter(isShowCompleteMessage.ToString());
        str += GameEventParser.StrdataSpliter(entranceDungeonId.ToString());

        return str;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int i = base.SelfSetupData(datas);

        // Reads the four values in the order ExtractionSetupDataToStr writes them, starting at the
        // index the base class returns.
        compltedType = (TutorialCompletedType)GameEventParser.GetStrTypeByte(datas, i++);
        isSelectEnterDungeon = GameEventParser.GetStrTypeBool(datas, i++);
        isShowCompleteMessage = GameEventParser.GetStrTypeBool(datas, i++);
        entranceDungeonId = GameEventParser.GetStrTypeInt(datas, i++);

        // A parsed Int32.MaxValue is mapped back to -1, the field's initial value.
        if (entranceDungeonId == Int32.MaxValue)
            entranceDungeonId = -1;

        return 0;
    }
}
