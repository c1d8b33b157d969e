using UnityEngine;

/// <summary>
/// Spawner that gives spawned monsters fixed move, skill-sequence and attack behaviour through
/// aiStateTypeData.
/// </summary>
public class ChallengeSpawnAction : SpawningAction
{
    //이 부분은 현재 변조성 스포너를 위한 데이터
    //변조성 전용 스포너(몬스터 이동 패턴 처리를 위한 데이터)
    [SerializeField]
    AIStateTypeData aiStateTypeData;
    //몬스터 이동 패턴 속도 데이터
    [SerializeField]
    SpawnMoveType moveType;
    //몬스터 스킬 시퀀스 실행 데이터
    [SerializeField]
    SpawnSkillSeqType skillseqType;
    //몬스터가 어떤식으로 공격 할 지에 대한 데이터
    [SerializeField]
    SpawnAttackType whoAttackType;
    //다른 몬스터 캐릭터 자신이 목표로 이동 해야하는 타겟 태그 지정
    [SerializeField]
    string moveToTargetTag = string.Empty;
    //몬스터가 만약 공격할 시 태그를 가진 캐릭터에서 해당되는 스킬 인덱스로 공격할 때
    [SerializeField]
    public SpawnSkillSeqType conditionSkillIndexType;
    //몬스터가 만약 공격할 시 이 태그를 가진 캐릭터에서 공격할 때(스킬을 지정하고 싶다면, 스킬 인덱스 type도 확인하도록)
    [SerializeField]
    string conditionSkillTargetTag = string.Empty;

    public override void Start()
    {
        //모든 컴포넌트의 start가 호출 된 후 실행
        base.Start();
        // Runs after base.Start so that the inspector values are copied into aiStateTypeData
        // before the spawn data is used.
        SetSpecialSpawnData();
    }
    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }
    protected override bool IsCompletable()
    {
        return currentAccumTime >= delay;
    }
    protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
    {
        base.DoSpawn(areaStartPoint, areaEndPoint);
    }

    protected override void SetSpeacialSpawnData()
    {
        base.SetSpeacialSpawnData();

        // Reuses an existing special spawn container and only changes its type, so no other data
        // it holds is replaced.
        if (_specialSpawnData == null)
        {
            _specialSpawnData = new SpawnContainerAdditionalData(SpawnType.SpecialChallengeType);
        }
        else
        {
            _specialSpawnData.ChangeSpawnType(SpawnType.SpecialChallengeType);
        }
        // Assigns aiStateTypeData, so the fields must be filled in by SetSpecialSpawnData before
        // this runs.
        specialSpawnData.aIStateDataType = aiStateTypeData;

    }

    /// <summary>
    /// Inspector로 넣어준 값들 중에서 eventAction 한 번 작동할 시 초기화 작업 일어나지 않는다.
    /// 그래서, 현재 챌린지 이벤트를 설정하기 위해 매 번 초기화에 그 값들을 설정
    /// </summary>
    void SetSpecialSpawnData()
    {
        aiStateTypeData.HasAIState = true;
        aiStateTypeData.moveType = moveType;
        aiStateTypeData.skillseqType = skillseqType;
        aiStateTypeData.whoAttackType = whoAttackType;

        aiStateTypeData.moveToTargetTag = moveToTargetTag;
        aiStateTypeData.conditionSkillIndexType = conditionSkillIndexType;
        aiStateTypeData.conditionSkillTargetTag = conditionSkillTargetTag;
    }

    public override string ExtractionSetupDataToStr()
    {
        string myAllData = base.ExtractionSetupDataToStr();

        // aiStateTypeData itself is not written out; it is rebuilt from these fields after
        // loading.
        myAllData += GameEventParser.StrdataSpliter(((byte)moveType).ToString());
        myAllData += GameEventParser.StrdataSpliter(((byte)skillseqType).ToString());
        myAllData += GameEventParser.StrdataSpliter(((byte)whoAttackType).ToString());

        myAllData += GameEventParser.StrdataSpliter(moveToTargetTag);
        myAllData += GameEventParser.StrdataSpliter(((byte)conditionSkillIndexType).ToString());
        myAllData += GameEventParser.StrdataSpliter(conditionSkillTargetTag);

        return myAllData;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int i_start = base.SelfSetupData(datas);

        moveType = (SpawnMoveType)GameEventParser.GetStrTypeByte(datas, i_start++);
        skillseqType = (SpawnSkillSeqType)GameEventParser.GetStrTypeByte(datas, i_start++);
        whoAttackType = (SpawnAttackType)GameEventParser.GetStrTypeByte(datas, i_start++);

        moveToTargetTag = GameEventParser.GetStrDataCheck(datas, i_start++);

        byte conditionSkillIndex = GameEventParser.GetStrTypeByte(datas, i_start++);
        conditionSkillTargetTag = GameEventParser.GetStrDataCheck(datas, i_start++);

        // 255 is read as having no skill-sequence condition.
        if (conditionSkillIndex == byte.MaxValue)
            conditionSkillIndexType = SpawnSkillSeqType.None;
        else
            conditionSkillIndexType = (SpawnSkillSeqType)conditionSkillIndex;

        SetSpecialSpawnData();

        return 0;
    }
}
