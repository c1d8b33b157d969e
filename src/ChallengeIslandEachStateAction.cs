/*
 * Runs as a repeating event action that raises chosen phase stats of one tagged character in the
 * opponent camp, each stat with its own rate. UpdateAction counts time until delay, and
 * IsCompletable then reports true. DoComplete does a one-time lookup, lets EnableAction decide
 * whether to apply, applies, and clears the timer flags so the cycle starts over. Stats change
 * once per stretch in which the trigger's current action index equals executeID, or only once when
 * the trigger is ignored. ExtractionSetupDataToStr and SelfSetupData write and read the settings
 * in one fixed field order.
 */
using UnityEngine;

public class ChallengeIslandEachStateAction : EventAction
{
    /// <summary>
    /// Compared with the trigger's ExecuteCurrentActionIndex; stats are applied only while the two
    /// match, unless isIgnoreChallengeIslandTrigger is set.
    /// </summary>
    [SerializeField]
    byte executeID;
    /// <summary>
    /// Parallel to upgradeStates: increaseRate[i] is the rate for upgradeStates[i], and
    /// SelfSetupData sizes both arrays from one stored count.
    /// </summary>
    [SerializeField]
    float[] increaseRate;
    [SerializeField]
    UpgradeChallengeStat[] upgradeStates;

    [SerializeField]
    bool isIgnoreChallengeIslandTrigger = false;
    [SerializeField]
    string targetCharacterTag;
    [SerializeField]
    int messageStringIndex;
    /// <summary>
    /// Chooses how ChangeIncreaeRate combines each rate with the stat's current value.
    /// </summary>
    [SerializeField]
    MaintainCondition maintainCondition;

    //핵심 지역변수, 게임에 실행에 직접적으로 관여하는 요소이다.
    ChallengeIslandStateTrigger challengeTrigger;
    /// <summary>
    /// Set after the first DoComplete, so the trigger and target lookups happen only once.
    /// </summary>
    bool IsInitSetup;
    /// <summary>
    /// True from the moment the delay elapses until InitRepeatSetup clears it; while true, time
    /// stops counting and IsCompletable reports true.
    /// </summary>
    bool IsDelayTime;
    /// <summary>
    /// Holds EnableAction's decision for the current completion only; InitRepeatSetup clears it
    /// afterwards.
    /// </summary>
    bool IsChangeStat;
    /// <summary>
    /// 바꾸려는 타겟 캐릭터
    /// </summary>
    Character targetCharacter;
    /// <summary>
    /// Set once stats are applied and blocks reapplying until the trigger index moves away from
    /// executeID; with the trigger ignored nothing clears it, so stats change only once.
    /// </summary>
    bool IsAlreadyChangeAction;
    /// <summary>
    /// Cached message text; the string table is read only while this is empty.
    /// </summary>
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
    /// Order matters: the lookups must exist before EnableAction reads challengeTrigger, and
    /// InitRepeatSetup runs last so the next delay period starts from zero whether or not stats
    /// changed.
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
            // Fetched only when the trigger is used, and it must sit on this same GameObject; when
            // ignored it stays null, and EnableAction never reads it.
            challengeTrigger = gameObject.GetComponent<ChallengeIslandStateTrigger>();
        }

        //상대 진영에서 태그로 대상 캐릭터를 찾는다.
        targetCharacter = FindTagCreature();

        IsInitSetup = true;
    }
    /// <summary>
    /// Example: the index equals executeID on two completions in a row. The first sets
    /// IsChangeStat, and UpgradeStatCharacter then marks the action done, so the second leaves
    /// stats alone. Once the index differs the mark clears, and a later match applies again.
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
    /// A missing or dead target returns before the action is marked done, so a later completion
    /// tries again.
    /// </summary>
    void UpgradeStatCharacter()
    {
        if (targetCharacter == null)
            return;

        if (targetCharacter.stats.IsDead())
            return;

        IsAlreadyChangeAction = true;
        //강화하려는 값이 존재할 시.
        GameGUI gameUi = GUIManager.instance.uiGameGUI;

        float tmpStatValue = 0.0f;

        for (int i = 0; i < upgradeStates.Length; i++)
        {

            // A rate at or below 0.001 is overwritten with 1 in the array itself, so the 1
            // persists for later runs and is what ExtractionSetupDataToStr writes out.
            if(increaseRate[i] <= 0.001f)
            {
                increaseRate[i] = 1;
            }

            // Each listed stat value maps to one phase field on the target's data; a value with no
            // case leaves the stats unchanged.
            switch (upgradeStates[i])
            {
                case UpgradeChallengeStat.AP:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseAP, increaseRate[i]);
                    targetCharacter.data.phaseAP = tmpStatValue;
                    break;
                }
                    
                case UpgradeChallengeStat.DGR:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseDGR, increaseRate[i]);
                    targetCharacter.data.phaseDGR = tmpStatValue;
                    break;
                }
                    
                case UpgradeChallengeStat.DR:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseDR, increaseRate[i]);
                    targetCharacter.data.phaseDR = tmpStatValue;
                    break;
                }
                    
                case UpgradeChallengeStat.MASTERY:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseMastery, increaseRate[i]);
                    targetCharacter.data.phaseMastery = tmpStatValue;
                    break;
                }
                   
                case UpgradeChallengeStat.MOVE_POINT:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseMovePoint, increaseRate[i]);
                    targetCharacter.data.phaseMovePoint = tmpStatValue;
                    break;
                }
                   
                case UpgradeChallengeStat.MP_REGEN:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseMPRegen, increaseRate[i]);
                    targetCharacter.data.phaseMPRegen = tmpStatValue;
                    break;
                }
                    
                case UpgradeChallengeStat.CR:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseCR, increaseRate[i]);
                    targetCharacter.data.phaseCR = tmpStatValue;
                    break;
                }
                    
                case UpgradeChallengeStat.HR:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseHR, increaseRate[i]);
                    targetCharacter.data.phaseHR = tmpStatValue;
                    break;
                }
                    
                case UpgradeChallengeStat.CAR:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseCAR, increaseRate[i]);
                    targetCharacter.data.phaseCAR = tmpStatValue;
                    break;
                }
                    
                case UpgradeChallengeStat.CADR:
                {
                    tmpStatValue = ChangeIncreaeRate(targetCharacter.data.phaseCADR, increaseRate[i]);
                    targetCharacter.data.phaseCADR = tmpStatValue;
                    break;
                }

            }
        }

        //몇 번 실행해도 시스템 메시지는 건드리지 않도록...
        bool isCheck = string.IsNullOrEmpty(textContent);
        // int.MaxValue marks "no message"; once the lookup yields non-empty text, that text is
        // reused on every later application.
        if (messageStringIndex != int.MaxValue && isCheck)
        {
            int dataIndex = DataFunc.ConverHexToDec(messageStringIndex);
            textContent = StringTableManager.instance.GetDataId(dataIndex);
        }

        // Shown once per application, however many stats changed.
        if(!string.IsNullOrEmpty(textContent))
            gameUi.ShowSystemMessageOnHUD(textContent);
    }
    /// <summary>
    /// Returns the first opponent-camp character whose tag matches, or null; since it runs only
    /// once, a matching character that appears later is not picked up.
    /// </summary>
    Character FindTagCreature()
    {
        Camp tempCamp = GameStage.instance.opponentCamp;
        foreach (Character child in  tempCamp)
        {
            if (child.gametag.IsEqualTagName(targetCharacterTag))
            {
                return child;
            }
        }

        return null;
    }

    /// <summary>
    /// Example with current value 1.5 and rate 1.2: AdjustCurrentValue gives 1.2, MaintainValueUp
    /// keeps the larger (1.5), MaintainValueDown keeps the smaller (1.2). Any other condition
    /// returns -1.
    /// </summary>
    float ChangeIncreaeRate( float cmpValue, float increadeValue)
    {
         switch (maintainCondition)
        {
            
            case MaintainCondition.AdjustCurrentValue:
            {
                return increadeValue;
            }
                    
            case MaintainCondition.MaintainValueUp:
                {
                    return (cmpValue > increadeValue) ? cmpValue : increadeValue;
                }
                    
            case MaintainCondition.MaintainValueDown:
                {
                    return (cmpValue < increadeValue) ? cmpValue : increadeValue;
                }
                   

        }

         return -1;
    }

    #region EventAction 파일가져오고 내보내기...
    /// <summary>
    /// Layout after the base data: ignore flag, tag, executeID, entry count, a rate and stat byte
    /// per entry, message index, condition byte.
    /// </summary>
    public override string ExtractionSetupDataToStr()
    {
        string myAllData = base.ExtractionSetupDataToStr();

        myAllData += GameEventParser.StrdataSpliter(isIgnoreChallengeIslandTrigger.ToString());

        myAllData += GameEventParser.StrdataSpliter(targetCharacterTag);

        myAllData += GameEventParser.StrdataSpliter(executeID.ToString());

        myAllData += GameEventParser.StrdataSpliter(upgradeStates.Length.ToString());
        for (int i = 0; i < upgradeStates.Length; i++)
        {
            myAllData += GameEventParser.StrdataSpliter(increaseRate[i].ToString());
            myAllData += GameEventParser.StrdataSpliter(((byte)upgradeStates[i]).ToString());
        }

        myAllData += GameEventParser.StrdataSpliter(messageStringIndex.ToString());
        myAllData += GameEventParser.StrdataSpliter(((byte)maintainCondition).ToString());
        return myAllData;
    }
    /// <summary>
    /// datas의 [Index]는 0이 이 액션의 [이벤트 타입 파일(Ex. GameEventAction000)]이다.
    /// </summary>
    /// <param name="datas"></param>
    public override int SelfSetupData(params string[] datas)
    {
        // Reads from the index the base returned, in exactly the order ExtractionSetupDataToStr
        // writes.
        int i_start = base.SelfSetupData(datas);

        isIgnoreChallengeIslandTrigger = GameEventParser.GetStrTypeBool(datas, i_start++, false);

        targetCharacterTag = GameEventParser.GetStrDataCheck(datas, i_start++);

        executeID = GameEventParser.GetStrTypeByte(datas, i_start++);

        int sizeOfState = GameEventParser.GetStrTypeInt(datas, i_start++);
        increaseRate = new float[sizeOfState];
        upgradeStates = new UpgradeChallengeStat[sizeOfState];
        for (int i = 0; i < upgradeStates.Length; i++)
        {
            increaseRate[i] = GameEventParser.GetStrTypeFloat(datas, i_start++);
            upgradeStates[i] = (UpgradeChallengeStat)GameEventParser.GetStrTypeByte(datas, i_start++);
        }

        messageStringIndex = GameEventParser.GetStrTypeInt(datas, i_start++);
        byte maintainCon = GameEventParser.GetStrTypeByte(datas, i_start++);

        // A condition byte of byte.MaxValue is read as AdjustCurrentValue.
        if (maintainCon == byte.MaxValue)
            maintainCondition = MaintainCondition.AdjustCurrentValue;
        else
            maintainCondition = (MaintainCondition)maintainCon;

        // Returns 0 rather than the next unread index.
        return 0;
    }
    #endregion
}
