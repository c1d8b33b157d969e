/*
 * Runs as a repeating event action that sets chosen phase stats of one tagged opponent character
 * to a single shared rate each time its delay elapses. UpdateAction counts time until delay, and
 * DoComplete then looks things up once, lets EnableAction decide, applies, and resets the timer
 * flags for the next cycle. Stats change once per stretch in which the trigger's action index
 * equals executeID, or only once when the trigger is ignored. The rate replaces each listed stat
 * outright, with no comparison against its current value.
 */
using UnityEngine;

public class ChallengeIslandStateAction : EventAction
{
    [SerializeField]
    byte executeID;
    /// <summary>
    /// One value written into every listed stat; a value of zero or less takes the reset branch
    /// instead.
    /// </summary>
    [SerializeField]
    float increaseRate;
    [SerializeField]
    UpgradeChallengeStat[] upgradeStates;

    [SerializeField]
    bool isIgnoreChallengeIslandTrigger = false;
    [SerializeField]
    string targetCharacterTag;
    [SerializeField]
    int messageStringIndex;

    //핵심 지역변수, 게임에 실행에 직접적으로 관여하는 요소이다.
    ChallengeIslandStateTrigger challengeTrigger;
    /// <summary>
    /// Set after the first DoComplete so the trigger and target lookups run once.
    /// </summary>
    bool IsInitSetup;
    /// <summary>
    /// Stops time counting and makes IsCompletable true until InitRepeatSetup clears it.
    /// </summary>
    bool IsDelayTime;
    bool IsChangeStat;
    /// <summary>
    /// 바꾸려는 타겟 캐릭터
    /// </summary>
    Character targetCharacter;
    /// <summary>
    /// Blocks reapplying until the trigger index leaves executeID; with the trigger ignored it is
    /// never cleared.
    /// </summary>
    bool IsAlreadyChangeAction;
    string textContent;

    #region EventAction 구현부.
    public override void Setup()
    {
        base.Setup();
    }
    protected override void UpdateAction()
    {
        if (IsDelayTime)
            return;

        currentAccumTime += Time.deltaTime;
        if (currentAccumTime >= delay)
        {
            IsDelayTime = true;
        }
    }
    protected override bool IsCompletable()
    {
        if (IsDelayTime)
            return true;

        return false;
    }
    /// <summary>
    /// Lookups come first because EnableAction reads challengeTrigger; InitRepeatSetup comes last
    /// so each cycle restarts the delay from zero.
    /// </summary>
    protected override void DoComplete()
    {
        InitOnceSetup();

        EnableAction();

        if (IsChangeStat)
            UpgradeStatCharacter();

        InitRepeatSetup();
    }

    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;

        UtilFunc.Destroy(this);
    }
    #endregion
    void InitRepeatSetup()
    {
        IsChangeStat = false;
        IsDelayTime = false;
        currentAccumTime = 0.0f;
    }
    void InitOnceSetup()
    {
        //한번만 Initalize
        if (IsInitSetup)
            return;

        //챌린지 트리거 체크
        if (!isIgnoreChallengeIslandTrigger)
        {
            // Needs a ChallengeIslandStateTrigger on this same GameObject when the trigger is
            // used; when ignored it stays null and is not read.
            challengeTrigger = gameObject.GetComponent<ChallengeIslandStateTrigger>();
        }

        //상대 진영에서 태그로 대상 캐릭터를 찾는다.
        targetCharacter = FindTagCreature();

        IsInitSetup = true;
    }
    /// <summary>
    /// Applies on the first completion of each matching stretch; a non-matching index clears the
    /// done mark so the next match applies again.
    /// </summary>
    void EnableAction()
    {
        if(isIgnoreChallengeIslandTrigger)
        {
            if (IsAlreadyChangeAction)
                IsChangeStat = false;
            else
                IsChangeStat = true;
        }          
        else
        {
            if (challengeTrigger.ExecuteCurrentActionIndex == executeID)
            {
                if (IsAlreadyChangeAction)
                    IsChangeStat = false;
                else
                    IsChangeStat = true;
            }
            else
            {
                IsAlreadyChangeAction = false;
                IsChangeStat = false;
            }
        }
    }

    /// <summary>
    /// Only a missing target stops it; the action is marked done before any stat is written.
    /// </summary>
    void UpgradeStatCharacter()
    {
        if (targetCharacter == null)
            return;

        IsAlreadyChangeAction = true;
        //강화하려는 값이 존재할 시.
        GameGUI gameUi = GUIManager.instance.uiGameGUI;

        // With a rate of zero or less, every phase stat goes back to 1, and the listed stats are
        // left at 1 as well.
        if(increaseRate <= 0.0f)
        {
            targetCharacter.data.phaseAP = 1.0f;
            targetCharacter.data.phaseDR = 1.0f;
            targetCharacter.data.phaseCR = 1.0f;
            targetCharacter.data.phaseDGR = 1.0f;
            targetCharacter.data.phaseMastery = 1.0f;
            targetCharacter.data.phaseMovePoint = 1.0f;
            targetCharacter.data.phaseMPRegen = 1.0f;
            targetCharacter.data.phaseHR = 1.0f;
            targetCharacter.data.phaseCAR = 1.0f;
            targetCharacter.data.phaseCADR = 1.0f;
        }

        // Example: rate 1.5 with AP and CR listed sets those two fields to 1.5 and leaves the
        // other eight as they were.
        for (int i = 0; i < upgradeStates.Length; i++)
        {
            // The guard covers only the switch; the message code below still runs on every pass.
            if (increaseRate > 0.0f)
            switch (upgradeStates[i])
            {
                case UpgradeChallengeStat.AP:
                    {
                        targetCharacter.data.phaseAP = increaseRate;
                        break;
                    }

                case UpgradeChallengeStat.DGR:
                    {
                        targetCharacter.data.phaseDGR = increaseRate;
                        break;
                    }

                case UpgradeChallengeStat.DR:
                    {
                        targetCharacter.data.phaseDR = increaseRate;
                        break;
                    }

                case UpgradeChallengeStat.MASTERY:
                    {
                        targetCharacter.data.phaseMastery = increaseRate;
                        break;
                    }

                case UpgradeChallengeStat.MOVE_POINT:
                    {
                        targetCharacter.data.phaseMovePoint = increaseRate;
                        break;
                    }

                case UpgradeChallengeStat.MP_REGEN:
                    {
                        targetCharacter.data.phaseMPRegen = increaseRate;
                        break;
                    }

                case UpgradeChallengeStat.CR:
                    {
                        targetCharacter.data.phaseCR = increaseRate;
                        break;
                    }

                case UpgradeChallengeStat.HR:
                    {
                        targetCharacter.data.phaseHR = increaseRate;
                        break;
                    }

                case UpgradeChallengeStat.CAR:
                    {
                        targetCharacter.data.phaseCAR = increaseRate;
                        break;
                    }

                case UpgradeChallengeStat.CADR:
                    {
                        targetCharacter.data.phaseCADR = increaseRate;
                        break;
                    }

            }

            //몇 번 실행해도 시스템 메시지는 건드리지 않도록...
            bool isCheck = string.IsNullOrEmpty(textContent);
            // int.MaxValue marks "no message"; the lookup repeats only while the cached text is
            // empty.
            if (messageStringIndex != int.MaxValue && isCheck)
            {
                int dataIndex = DataFunc.ConverHexToDec(messageStringIndex);
                textContent = StringTableManager.instance.GetDataId(dataIndex);
            }

            // Only the first pass shows the message, so it appears once per application; an empty
            // upgradeStates skips the loop and shows nothing.
            if(i == 0 && !string.IsNullOrEmpty(textContent))
                gameUi.ShowSystemMessageOnHUD(textContent);

        }
    }
    /// <summary>
    /// First opponent-camp character with a matching tag, or null; found once and then cached.
    /// </summary>
    Character FindTagCreature()
    {
        Camp tempCamp = GameStage.instance.opponentCamp;
        foreach (Character child in tempCamp)
        {
            if (child.gametag.IsEqualTagName(targetCharacterTag))
            {
                return child;
            }
        }

        return null;
    }

    #region EventAction 파일가져오고 내보내기...
    /// <summary>
    /// Layout after the base data: ignore flag, tag, executeID, rate, count, one stat byte per
    /// entry, message index; SelfSetupData reads it in this order.
    /// </summary>
    public override string ExtractionSetupDataToStr()
    {
        string myAllData = base.ExtractionSetupDataToStr();

        myAllData += GameEventParser.StrdataSpliter(isIgnoreChallengeIslandTrigger.ToString());
        
        myAllData += GameEventParser.StrdataSpliter(targetCharacterTag);

        myAllData += GameEventParser.StrdataSpliter(executeID.ToString());
        myAllData += GameEventParser.StrdataSpliter(increaseRate.ToString());

        myAllData += GameEventParser.StrdataSpliter(upgradeStates.Length.ToString());
        for (int i = 0; i < upgradeStates.Length; i++)
        {
            myAllData += GameEventParser.StrdataSpliter(((byte)upgradeStates[i]).ToString());
        }

        myAllData += GameEventParser.StrdataSpliter(messageStringIndex.ToString());
        return myAllData;
    }
    /// <summary>
    /// datas의 [Index]는 0이 이 액션의 [이벤트 타입 파일(Ex. GameEventAction000)]이다.
    /// </summary>
    /// <param name="datas"></param>
    public override int SelfSetupData(params string[] datas)
    {
        int i_start = base.SelfSetupData(datas);

        isIgnoreChallengeIslandTrigger = GameEventParser.GetStrTypeBool(datas, i_start++, false);


        targetCharacterTag = GameEventParser.GetStrDataCheck(datas, i_start++);

        executeID = GameEventParser.GetStrTypeByte(datas, i_start++);
        // The single shared rate sits before the count, unlike the stat bytes that follow it.
        increaseRate = GameEventParser.GetStrTypeFloat(datas, i_start++);

        int sizeOfState = GameEventParser.GetStrTypeInt(datas, i_start++);
        upgradeStates = new UpgradeChallengeStat[sizeOfState];
        for (int i = 0; i < upgradeStates.Length; i++)
        {
            upgradeStates[i] = (UpgradeChallengeStat)GameEventParser.GetStrTypeByte(datas, i_start++);
        }

        messageStringIndex = GameEventParser.GetStrTypeInt(datas, i_start++);

        //인덱스 증가 x

        return 0;
    }
    #endregion
}
