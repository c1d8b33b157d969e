using UnityEngine;

/// <summary>
/// Spawner driven by a challenge trigger. It skips startPhaseAction completions, then spawns every
/// intervalPhaseAction completions up to repeatAction times, where -1 means no limit.
/// </summary>
public class ChallengeSpawnStatTriggerAction : SpawningAction
{
    [SerializeField]
    AIStateTypeData aiStateTypeData;
    [SerializeField]
    SpawnMoveType moveType;
    [SerializeField]
    SpawnSkillSeqType skillseqType;
    [SerializeField]
    SpawnAttackType whoAttackType;

    /// <summary>
    /// 몬스터를 스폰할 특정 스탯의 트리거 ID
    /// </summary>
    [SerializeField]
    int executeID;
    /// <summary>
    /// 해당 되는 스탯이 활성화 될 때, 이벤트 들어가는 횟수 전까지는 이벤트를 건너 뛴다.
    /// 하나의 이벤트가 여러 개의 몬스터를 생성(스폰)할 수 도 있기 때문에 이를 위해 이렇게 설정
    /// </summary>
    [SerializeField]
    int startPhaseAction;
    /// <summary>
    /// 이벤트가 한 번 실행 될 때마다 이 전까지의 이벤트를 건너 뛴다.
    /// </summary>
    [SerializeField]
    int intervalPhaseAction;
    /// <summary>
    /// 해당 되는 특정 스탯이 작동 상태일 동안에만 이벤트가 몇 번 실행 될 것인지? 
    /// </summary>
    [SerializeField]
    int repeatAction;
    [SerializeField]
    string onlyTargetTag = string.Empty;

    //핵심 지역변수, 게임에 실행에 직접적으로 관여하는 요소이다.
    bool IsDealyTime;
    //실행 도중 스탯이 executeID 스탯을 벗어나도 이벤트가 정지하지 않음. 
    //IsKeepActiveStat = false; 그저 통과시킴.
    int currentInterval;
    bool IsOnceDataSetup;
    bool IsKeepActiveStat;
    ChallengeIslandStateTrigger challengeTrigger;

    public override void Start()
    {
        //모든 컴포넌트의 start가 호출 된 후 실행
        base.Start();
        InitData();
    }
    protected override void UpdateAction()
    {
        if(IsDealyTime)
            return;

        currentAccumTime += Time.deltaTime;
        if (currentAccumTime >= delay)
        {
            IsDealyTime = true;
        }
    }

    /// <summary>
    /// Once the delay ends this always completes, and whether anything spawns is decided later in
    /// DoComplete.
    /// </summary>
    protected override bool IsCompletable()
    {
        //스폰 시작은 완료되지 않음.
        if (IsDealyTime)
        {
            InitOnceData();
            if (EnableActionActive())
                return true;
        }

        return false;
    }

    protected override void DoComplete()
    {
        //반복 실행을 위해 값 초기화, 디레이 작업으로 인한...
        InitData();
        if(ExecutePhaseSpawnAction())
            base.DoComplete();
    }
    protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
    {
        base.DoSpawn(areaStartPoint, areaEndPoint);
    }

    protected override void SetSpeacialSpawnData()
    {
        base.SetSpeacialSpawnData();

        if (_specialSpawnData == null)
        {
            _specialSpawnData = new SpawnContainerAdditionalData(SpawnType.SpecialChallengeType);
        }
        else
        {
            _specialSpawnData.ChangeSpawnType(SpawnType.SpecialChallengeType);
        }

        specialSpawnData.aIStateDataType = aiStateTypeData;
    }

    void InitData()
    {
        IsDealyTime = false;
        currentAccumTime = 0.0f;
    }

    void InitOnceData()
    {
        if (IsOnceDataSetup)
            return;

        challengeTrigger = gameObject.GetComponent<ChallengeIslandStateTrigger>();

        SetupSpawnCreatureData();

        IsKeepActiveStat = false;
        currentInterval = intervalPhaseAction;
        IsOnceDataSetup = true;
    }

    bool EnableActionActive()
    {
        // challengeTrigger must be on the same object, or this throws.
        if (challengeTrigger.ExecuteCurrentActionIndex == executeID)
        {
            IsKeepActiveStat = true;
        }
            
        else
        {
            IsKeepActiveStat = false;
        }
            

        return true;
    }
    bool ExecutePhaseSpawnAction()
    {
        if (IsKeepActiveStat)
        {
            // Counts down the completions that are skipped while the trigger is at executeID.
            // Example: with startPhaseAction of 3, the first two completions are skipped.
            startPhaseAction = (--startPhaseAction <= 0) ? 0 : startPhaseAction;
            if (startPhaseAction != 0)
                return false;
        }
        else
        {
            // Leaving the executeID state resets the interval, but startPhaseAction stays used up.
            currentInterval = intervalPhaseAction;
            return false;
        }

        --currentInterval;

        //반복할 필요 없으니 스폰 시키지 않는다.
        if (repeatAction == 0)
            return false;

        //Interval Time 조건 설정
        //해당 되는 Stat 본체(ChallengeIsland)에서 트리거 값이 true면 수생성물 출력
        if (currentInterval <= 0)
        {
            //interval에 의해서 작동이 종료되지는 않으며, repeat Action임.
            if (repeatAction != -1)
            {
                // Example: with repeatAction of 2 and an interval of 3, this spawns on the 3rd and
                // 6th eligible completions, then never again.
                repeatAction--; 
                repeatAction = (repeatAction <= 0) ? 0 : repeatAction;
            }
               
            currentInterval = intervalPhaseAction;
            return true;
        }

        return false;
    }

    public override string ExtractionSetupDataToStr()
    {
        string myAllData = base.ExtractionSetupDataToStr();

        myAllData += GameEventParser.StrdataSpliter(executeID.ToString());
        // The write order is executeID, repeat, start, interval, and SelfSetupData reads in the
        // same order.
        myAllData += GameEventParser.StrdataSpliter(repeatAction.ToString());
        myAllData += GameEventParser.StrdataSpliter(startPhaseAction.ToString());
        myAllData += GameEventParser.StrdataSpliter(intervalPhaseAction.ToString());

        myAllData += GameEventParser.StrdataSpliter(((byte)moveType).ToString());
        myAllData += GameEventParser.StrdataSpliter(((byte)skillseqType).ToString());
        myAllData += GameEventParser.StrdataSpliter(((byte)whoAttackType).ToString());

        myAllData += GameEventParser.StrdataSpliter(onlyTargetTag);
        return myAllData;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int i_start = base.SelfSetupData(datas);

        executeID = GameEventParser.GetStrTypeInt(datas, i_start++);
        repeatAction = GameEventParser.GetStrTypeInt(datas, i_start++);
        startPhaseAction = GameEventParser.GetStrTypeInt(datas, i_start++);
        intervalPhaseAction = GameEventParser.GetStrTypeInt(datas, i_start++);

        moveType = (SpawnMoveType)GameEventParser.GetStrTypeByte(datas, i_start++);
        skillseqType = (SpawnSkillSeqType)GameEventParser.GetStrTypeByte(datas, i_start++);
        whoAttackType = (SpawnAttackType)GameEventParser.GetStrTypeByte(datas, i_start++);

        onlyTargetTag = GameEventParser.GetStrDataCheck(datas, i_start++);

        SetupSpawnCreatureData();
        return 0;
    }

    void SetupSpawnCreatureData()
    {
        aiStateTypeData.HasAIState = true;
        aiStateTypeData.moveType = moveType;
        aiStateTypeData.skillseqType = skillseqType;
        aiStateTypeData.whoAttackType = whoAttackType;
        // onlyTargetTag becomes the tag the spawned monsters move toward.
        aiStateTypeData.moveToTargetTag = onlyTargetTag;
    }
}
