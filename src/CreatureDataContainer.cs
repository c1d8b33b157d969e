/*
 * Keeps one creature's in-game state on top of a CreatureData record loaded by id. An optional
 * MonsterData can override the move point, move speed, level and skill levels. The full
 * constructor sets the fields in a fixed order: it stores the monster data, fills the five
 * potential slots, and calls CreateData to load the record and work out job info and character
 * type. For monsters it then calls InitDataAsMonster to set level and skill levels. Most stat
 * properties read and write straight through to the loaded record, while grade, phase and
 * "ConstUp" values live here. The equipment, rune and soul gear slot arrays feed the potential
 * sums, the set-bonus skill list and the combat power totals.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 크리쳐가 가지는 정보들을 다룬다.
/// 크리쳐에 대한 정보를 모아놓은 Data파일을 기본으로 진행중에만 가지는 정보들을 다룬다.
/// </summary>
public class CreatureDataContainer : IBasicDataContainer, IDataContainer, ICharDataContainer
{
    // 기본 정보 (기본정보의 CreatureDataManager 직접참조를 최소화 하기위해 구조 변경)
    private LordType _lordBelongType = LordType.None; //진영 1,2
    //게임 ID 는 null = 몬스터, [CharacterType]0, [CharacterType]1, [CharacterType]2 순으로 int형
    //CharacterType의 identifier와 맞추어져있으나 파일구조와 별개이므로 주의해야한다.
    private CharacterType _characterType = CharacterType.Monster;
    private JobType _jobType = JobType.Knight; //GameRule.GetCreatureIdByJobType(), GameRule.GetJobTypeByCreatureId()의 정보로 불러온다.
    /// <summary>
    /// CreateData fills this and _jobLevel from the numbering info for the creature id; the public
    /// properties have empty setters, so CreateData is the only place they change.
    /// </summary>
    private int _numbering;
    private byte _jobLevel = 1;
    /// <summary>
    /// The level setter copies every assigned level here as a plain int, next to the obscured
    /// _level; both start at 1.
    /// </summary>
    public int backL = 1;
    #region obscured value
    /// <summary>
    /// This is a public field, so writing it directly skips the level setter and leaves backL at
    /// its old value.
    /// </summary>
    public ObscuredInt _level = (ObscuredInt) 1;
    /// <summary>
    /// Assign this through the grade property so the grade bonuses are refreshed at the same time;
    /// rebirthCount is derived from it.
    /// </summary>
    private ObscuredByte _grade = (ObscuredByte) (byte)1;
    #endregion
    
    //인챈트를 위해 추가된 부분이 있음.
    //GetPotentialValue() 함수는 해당 타입의 이펙트들을 찾아 값을 반환해준다.
    protected PotentialData[] _potentials = new PotentialData[5];

    /// <summary>
    /// These nine values start at zero and are reached only through plain get/set properties;
    /// nothing in this class uses them in a calculation.
    /// </summary>
    private int _mpConstUpFromHP = 0;
    private float _apConstUpFromHP = 0.0f;
    private int _hpConstUpFromMP = 0;
    private float _apConstUpFromMP = 0.0f;
    private float _crConstUpFromDR = 0.0f;
    private float _dgrConstUpFromDR = 0.0f;
    private float _hrConstUpFromCR = 0.0f;
    private float _carConstUpFromHR = 0.0f;
    private float _cadrConstUpFromCAR = 0.0f;

    /// <summary>
    /// These stay zero until the grade setter finds a GradeReward; when the lookup returns null,
    /// the previous bonuses are kept rather than reset.
    /// </summary>
    private float _hpGradeBonus = 0.0f;
    private float _mpGradeBonus = 0.0f;
    private float _apGradeBonus = 0.0f;
    private float _drGradeBonus = 0.0f;
    private float _crGradeBonus = 0.0f;
    private float _dgrGradeBonus = 0.0f;
    private float _hrGradeBonus = 0.0f;

    private InventoryCostumeData _costume; //코스튬 착용시 전투력에 영향을 준다. (현재 배경에만 영향)

    /// <summary>
    /// Every phase value starts at 1.0f, which leaves a stat unchanged when it is used as a
    /// multiplier, until the matching property assigns something else.
    /// </summary>
    private float _phaseAP = 1.0f; //Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 ap영향력
    private float _phaseDR = 1.0f; //Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 dr영향력
    private float _phaseDGR = 1.0f; //Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 dgr영향력
    private float _phaseCR = 1.0f; //Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 cr영향력
    private float _phaseMPRegen = 1.0f; //Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 mpregen영향력
    private float _phaseMovePoint = 1.0f; //Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 ap영향력
    private float _phaseMastery = 1.0f;//Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 마스터리
    private float _phaseHR = 1.0f; //Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 HR영향력
    private float _phaseCAR = 1.0f; //Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 CAR영향력
    private float _phaseCADR = 1.0f; //Phase 시스템(직업변화에 더 높은 돌연변이들에 의한 성능)의 CADR영향력

    //스킬을 위해 추가된 부분이 있음.
    //GetSkillBaseLevel() 로 해당값 반환
    //기본 레벨 1, 20, 27, 34, 41이 5레벨마다 변화
    //조각이나 인챈트의 예외 사항 적용시에는 레벨이 1 감소해야한다.
    protected ObscuredInt[] skillBaseLevel = new ObscuredInt[] { (ObscuredInt)1, (ObscuredInt)1, (ObscuredInt)1, (ObscuredInt)1, (ObscuredInt)1 };
    //GetSkillBonusLevel() 로 해당값 반환
    //전승의 조각 착용으로 +1 변화, 증폭의 인챈트 착용으로 +2 변화
    protected ObscuredInt[] skillBonusLevel = new ObscuredInt[] { (ObscuredInt)0, (ObscuredInt)0, (ObscuredInt)0, (ObscuredInt)0, (ObscuredInt)0 };

    //Game Play시에 정보
    private List<InventoryCostumeData> _retentionCostumes = new List<InventoryCostumeData>(); //공격시 확률적으로 코스튬 교체 기능 (현재 배경에만 영향)
    /// <summary>
    /// Slot i holds the soul gear for SoulGearParts value i + 1; GetActiveSoulGear relies on that
    /// offset.
    /// </summary>
    protected InventorySoulGearData[] soulGear = new InventorySoulGearData[3]; //현재 착용중인 조각정보
    private List<InventorySoulGearData> _retentionSoulGear = new List<InventorySoulGearData>(); //공격시 확률적으로 조각 교체 기능

    /// <summary>
    /// The loops below hard-code 15 equipment slots and 3 rune slots to match these array sizes;
    /// resizing one array without the loops would skip slots or throw.
    /// </summary>
    protected InventoryEquipmentData[] equipment = new InventoryEquipmentData[15]; //현재 착용중인 아이템 정보
    protected InventoryRuneData[] Rune = new InventoryRuneData[3]; //현재 착용중인 룬 정보

    //정보를 가져오은 파일까지 묶는 파일, 매번 파일을 불러오지 않고 따로 변수를 두어 정보를 직접 가져온다.
    public CreatureData data { get; protected set; }
    /// <summary>
    /// Only the full constructor sets this; it stays null for non-monsters and when the first
    /// constructor is used.
    /// </summary>
    public MonsterData mdata { get; protected set; }
    /// <summary>
    /// A monster with MonsterData reports its monsterId; everything else reports the record's
    /// creatureId. The empty setter discards assignments.
    /// </summary>
    public int id { get { return (characterType == CharacterType.Monster && mdata != null) ? mdata.monsterId : data.creatureId;} set{} }
    /// <summary>
    /// Like the other empty setters here, assignments are ignored; the value comes only from the
    /// constructor.
    /// </summary>
    public LordType lordBelongType { get { return _lordBelongType; } set { } }

    public CharacterType characterType { get { return _characterType; } set { } }

    public JobType jobType { get { return _jobType; } set { } } //GameRule.GetCreatureIdByJobType(), GameRule.GetJobTypeByCreatureId()의 정보로 불러온다.
    public int numbering { get { return _numbering; } set { } }
    public byte jobLevel { get { return _jobLevel; } set { } } //GameRule.GetCreatureNumbering().jobLevel의 정보로 불러온다. 에너미의 계급체계 표현가능.
    
    #region obscured value
    //정보가 암호화 되어있어 소스 수정시에 round변수를 통한 새로운 값으로 변경할 경우 ObscuredByte.EncryptDecrypt()를 통해 변경된 값을 세팅해주어야 한다.
    public virtual int level {
        // Every read writes a log line through GameLogObject before the ObscuredInt converts to
        // int, so hot loops that read level also produce log output.
        get {
            GameLogObject.Log(StatContainer.statLogObject,
                String.Format("[FUNCTION Called] {0}.{1}() Called!", GetType().ToString(), MethodBase.GetCurrentMethod().Name));
            return _level;
        } 
        set {
            // backL is updated before the obscured value, so the two always hold the same number
            // after a set through this property.
            backL = value;
            _level = (ObscuredInt)value;
        }
    }

    /// <summary>
    /// The setter needs data to be loaded, because the reward lookup uses data.creatureId together
    /// with the new grade.
    /// </summary>
    public byte grade {
        get {return (byte)_grade;} 
        set {
            _grade = value;
            GradeReward gradeReward = GradeRewardManager.GetGradeReward(data.creatureId, _grade);
            if(gradeReward != null) {
                _hpGradeBonus = gradeReward.hpBonus;
                _mpGradeBonus = gradeReward.mpBonus;
                _apGradeBonus = gradeReward.apBonus;
                _drGradeBonus = gradeReward.drBonus;
                _crGradeBonus = gradeReward.crBonus;
                _dgrGradeBonus = gradeReward.dgrBonus;
                _hrGradeBonus = gradeReward.hrBonus;
            }
        }
    }
    #endregion

    /// <summary>
    /// This is grade minus one: grade 1 gives 0 and grade 3 gives 2; a grade of 0 would give -1.
    /// </summary>
    public int rebirthCount
    {
        get { return (byte)_grade - 1; }
    }

    public CombatType combatType
    {
        // The record stores this as a byte, and the property casts it both ways.
        get { return (CombatType)data.combatType; }
        set { data.combatType = (byte)value; }
    }

    public GrowthType growthType
    {
        get { return (GrowthType)data.levelType; }
        set { data.levelType = (byte)value; }
    }

    /// 생성자.
    public CreatureDataContainer(Character owner, LordType lordBelongType) //필요하면 정보추가할것
    {
        // This constructor loads no record, so data and mdata stay null; members that read data
        // need it set through CreateData or the protected setter first.
        _lordBelongType = lordBelongType;
        // All five potential slots are filled so that the scans over potentials never meet null.
        for(int i = 0; i < 5; ++i) {
            _potentials[i] = new PotentialData();
        }
    }

    public CreatureDataContainer(Character owner, CreatureData creatureData, LordType lordBelongType, MonsterData monsterData = null)
    {
        //몬스터데이터 등록.
        mdata = monsterData;
        _lordBelongType = lordBelongType;
        for (int i = 0; i < 5; ++i)
        {
            _potentials[i] = new PotentialData();
        }
        // CreateData loads the record and sets job type, numbering, job level and character type.
        CreateData(creatureData.creatureId, owner);

        //몬스터 전용 값 세팅, 타워디펜스 와 같은 특별한 모드에서 무조건 호출.
        if (mdata != null)
        {
            // This runs after CreateData, because it writes level and skill levels that a later
            // step must not overwrite.
            InitDataAsMonster(owner);
        }
    }

    /// 캐릭터의 움직임(range)을 가져온다.
    public byte movingRange
    {
        get
        {
            // A valid monster move point wins over the record's value; the setter writes to
            // whichever source this getter would read, so a get after a set returns the assigned
            // value.
            if (mdata != null && Global.IsValidValue(mdata.movePoint))
            {
                return mdata.movePoint;
            }

            return data.movePoint;
        }
        set
        {
            if (mdata != null && Global.IsValidValue(mdata.movePoint))
            {
                mdata.movePoint = value;
            }
            else
            {
                data.movePoint = value;
            }
        }
    }

    /// <summary>
    /// 캐릭터의 기본 체력 정보를 얻어온다.
    /// </summary>
    public int baseHp
    {
        get
        {
            // Reads and writes go straight to the loaded record, which is where the base value
            // lives.
            return data.baseHp;
        }
        set
        {
            data.baseHp = value;
        }
    }

    public float hpf { get { return data.hpf; } 
        // Outside debug mode the assignment is ignored. In debug mode the value is cast to byte
        // first, so 2.7 is stored as 2; the other debug-only setters store the float unchanged.
        set { if (GameApp.instance.isDebugMode) { data.hpf = (byte)value; } }
    }

    /// <summary>
    /// This property and the ConstUp properties after it are plain pass-throughs to the
    /// zero-initialised fields above.
    /// </summary>
    public int mpConstUpFromHP
    {
        get
        {
            return _mpConstUpFromHP;
        }

        set
        {
            _mpConstUpFromHP = value;
        }
    }

    public float apConstUpFromHP
    {
        get
        {
            return _apConstUpFromHP;
        }

        set
        {
            _apConstUpFromHP = value;
        }
    }

    public int hpConstUpFromMP
    {
        get
        {
            return _hpConstUpFromMP;
        }

        set
        {
            _hpConstUpFromMP = value;
        }
    }

    public float apConstUpFromMP
    {
        get
        {
            return _apConstUpFromMP;
        }

        set
        {
            _apConstUpFromMP = value;
        }
    }

    public float crConstUpFromDR
    {
        get
        {
            return _crConstUpFromDR;
        }

        set
        {
            _crConstUpFromDR = value;
        }
    }

    public float dgrConstUpFromDR
    {
        get
        {
            return _dgrConstUpFromDR;
        }

        set
        {
            _dgrConstUpFromDR = value;
        }
    }

    public float hrConstUpFromCR
    {
        get
        {
            return _hrConstUpFromCR;
        }

        set
        {
            _hrConstUpFromCR = value;
        }
    }

    public float carConstUpFromHR
    {
        get
        {
            return _carConstUpFromHR;
        }

        set
        {
            _carConstUpFromHR = value;
        }
    }

    public float cadrConstUpFromCAR
    {
        get
        {
            return _cadrConstUpFromCAR;
        }

        set
        {
            _cadrConstUpFromCAR = value;
        }
    }

    /// <summary>
    /// Assigning these overrides what the grade setter stored; the next grade assignment that finds
    /// a GradeReward overwrites them again.
    /// </summary>
    public float hpGradeBonus
    {
        get
        {
            return _hpGradeBonus;
        }

        set
        {
            _hpGradeBonus = value;
        }
    }

    public float mpGradeBonus
    {
        get
        {
            return _mpGradeBonus;
        }

        set
        {
            _mpGradeBonus = value;
        }
    }

    public float apGradeBonus
    {
        get
        {
            return _apGradeBonus;
        }

        set
        {
            _apGradeBonus = value;
        }
    }

    public float drGradeBonus
    {
        get
        {
            return _drGradeBonus;
        }

        set
        {
            _drGradeBonus = value;
        }
    }

    public float crGradeBonus
    {
        get
        {
            return _crGradeBonus;
        }

        set
        {
            _crGradeBonus = value;
        }
    }

    public float dgrGradeBonus
    {
        get
        {
            return _dgrGradeBonus;
        }

        set
        {
            _dgrGradeBonus = value;
        }
    }

    public float hrGradeBonus
    {
        get
        {
            return _hrGradeBonus;
        }

        set
        {
            _hrGradeBonus = value;
        }
    }

    /// <summary>
    /// The phase properties are plain pass-throughs to multipliers that start at 1.0f.
    /// </summary>
    public float phaseAP
    {
        get
        {
            return _phaseAP;
        }

        set
        {
            _phaseAP = value;
        }
    }

    public float phaseDR
    {
        get
        {
            return _phaseDR;
        }

        set
        {
            _phaseDR = value;
        }
    }

    public float phaseDGR
    {
        get
        {
            return _phaseDGR;
        }

        set
        {
            _phaseDGR = value;
        }
    }

    public float phaseCR
    {
        get
        {
            return _phaseCR;
        }

        set
        {
            _phaseCR = value;
        }
    }

    public float phaseMPRegen
    {
        get
        {
            return _phaseMPRegen;
        }

        set
        {
            _phaseMPRegen = value;
        }
    }

    public float phaseMovePoint
    {
        get
        {
            return _phaseMovePoint;
        }

        set
        {
            _phaseMovePoint = value;
        }
    }

    public float phaseMastery
    {
        get
        {
            return _phaseMastery;
        }

        set
        {
            _phaseMastery = value;
        }
    }

    public float phaseHR
    {
        get
        {
            return _phaseHR;
        }

        set
        {
            _phaseHR = value;
        }
    }

    public float phaseCAR
    {
        get
        {
            return _phaseCAR;
        }

        set
        {
            _phaseCAR = value;
        }
    }

    public float phaseCADR
    {
        get
        {
            return _phaseCADR;
        }

        set
        {
            _phaseCADR = value;
        }
    }

    /// <summary>
    /// 캐릭터의 기본 마나 정보를 얻어온다.
    /// </summary>
    public int baseMp
    {
        // Like baseHp, this reads and writes the record directly, with no debug-mode guard.
        get
        {
            return data.baseMp;
        }
        set
        {
            data.baseMp = value;
        }
    }

    public float mpf { get { return data.mpf; }
        // The factor setters in this block change the record only in debug mode; release builds
        // silently ignore them.
        set { if (GameApp.instance.isDebugMode) { data.mpf = value; } }
    }

    /// <summary>
    /// 캐릭터의 한턴당 회복되는 마나의 량을 얻어온다.
    /// </summary>
    public float baseRegenMp
    {
        // The per-turn MP regeneration is read from and written to the record's baseMpRegen,
        // without a debug guard.
        get
        {
            return data.baseMpRegen;
        }
        set
        {
            data.baseMpRegen = value;
        }
    }

    public float mprf { get { return data.mprf; }
        set { if (GameApp.instance.isDebugMode) { data.mprf = value; } }
    }

    /// <summary>
    /// 캐릭터의 AP 정보를 얻어온다.
    /// </summary>
    public int attackPoint
    {
        // attackPoint writes are not debug-guarded, unlike defenceRate and the rate setters below.
        get
        {
            return data.baseAttackPoint;
        }
        set
        {
            data.baseAttackPoint = value;
        }
    }

    public float apf { get { return data.apf; }
        set { if (GameApp.instance.isDebugMode) { data.apf = value; } }
    }

    /// <summary>
    /// 캐릭터의 DR 정보를 가져온다.
    /// </summary>
    public float defenceRate {
        // The getter returns the record's base value; the setter works only in debug mode.
        get { return data.baseDr; }
        set { if (GameApp.instance.isDebugMode) { data.baseDr = value; } }
    }

    public float drf { get { return data.drf; }
        set { if (GameApp.instance.isDebugMode) { data.drf = value; } }
    }

    /// <summary>
    /// 캐릭터의 DGR 정보를 가져온다.
    /// </summary>
    public float dodgeRate {
        get { return data.baseDgr; }
        set { if (GameApp.instance.isDebugMode) { data.baseDgr = value; } }
    }

    public float dgrf { get { return data.dgrf; }
        set { if (GameApp.instance.isDebugMode) { data.dgrf = value; } }
    }

    /// <summary>
    /// 캐릭터의 HR 정보를 가져온다.
    /// </summary>
    public float hitRate {
        get {return data.baseHr;}
        set { if (GameApp.instance.isDebugMode) { data.baseHr = value; } }
    }

    public float hrf { get { return data.hrf; }
        set { if (GameApp.instance.isDebugMode) { data.hrf = value; } }
    }

    /// <summary>
    /// 캐릭터의 CR 정보를 가져온다.
    /// </summary>
    public float criticalRate {
        get {return data.baseCr;}
        set { if (GameApp.instance.isDebugMode) { data.baseCr = value; } }
    }

    public float crf { get { return data.crf; }
        set { if (GameApp.instance.isDebugMode) { data.crf = value; } }
    }

    public float mastery {
        // Unlike the neighbouring rate properties, the mastery setter writes the record in every
        // build.
        get { return data.mastery; }
        set { data.mastery = value; }
    }

    /// <summary>
    /// 캐릭터의 CAR 정보를 가져온다.
    /// </summary>
    public float counterAttackRate {
        get {return data.baseCar;}
        set {if (GameApp.instance.isDebugMode) { data.baseCar = value; } }
    }

    public float carf { get { return data.carf; }
        set { if (GameApp.instance.isDebugMode) { data.carf = value; } }
    }

    /// <summary>
    /// 캐릭터의 CADR 정보를 가져온다.
    /// </summary>
    public float counterAttackDamageRate {
        get {return data.baseCadr;}
        set { if (GameApp.instance.isDebugMode) { data.baseCadr = value; } }
    }

    public float cadrf { get { return data.cadrf; }
        set { if (GameApp.instance.isDebugMode) { data.cadrf = value; } }
    }

    /// <summary>
    /// Indexes 0 to 2 pick one of three move-type fields on the record; any other index returns
    /// Land instead of throwing.
    /// </summary>
    public MovingType movingType(int index)
    {
        switch(index)
        {
            case 0:
                return (MovingType)data.moveType0;
            case 1:
                return (MovingType)data.moveType1;
            case 2:
                return (MovingType)data.moveType2;
            default:
                return MovingType.Land;
        }
    }

    /// <summary>
    /// 생성된 데이터의 그래픽 프리팹 파일명을 얻어오거나 저장한다.
    /// </summary>
    public string prefabName {
        // The getter sends the stored name through GameRule.GetCreaturePrefab, while the setter
        // stores the raw value, so a get after a set can return a different string.
        get { return GameRule.GetCreaturePrefab(data.graphicPrefeb); }
        set { data.graphicPrefeb = value; }
    }

    /// <summary>
    /// 몬스터의 객체 이동 속도.
    /// </summary>
    public float moveSpeed {
        // Non-monsters, and monsters without MonsterData, always report 1, and setting the value
        // has no effect on them.
        get { return (characterType == CharacterType.Monster && mdata != null) ? mdata.moveSpeed : 1; }
        set { if (characterType == CharacterType.Monster && mdata != null) { mdata.moveSpeed = value; } }
    }

    /// <summary>
    /// 캐릭터의 죽기전에 스킬 사용자 유무 확인.
    /// </summary>
    public bool hasSkillBeforeDie {
        // This is hard-coded to false and reads no data.
        get { return false; }
    }

    //협력플레이1vs2 체계
    public CoopPlayType coopPlayType
    {
        // The record stores the cooperation type as a byte, which this property casts to and from
        // CoopPlayType.
        get { return (CoopPlayType)data.coopertaion; }
        set { data.coopertaion = (byte)value; }
    }

    public byte coopPlayGrade
    {
        get { return (byte)data.cooperationGrade; }
        set { data.cooperationGrade = value; }
    }

    public PotentialData[] potentials
    {
        // This returns the internal array itself, so changes made through it change this
        // container's potentials.
        get{return _potentials;}
    }

    /// <summary>
    /// 포텐셜을 가지고 있는지 확인한다.
    /// </summary>
    public bool HasPotential(PotentialType type)
    {
        // The scan stops at the first slot whose type matches; since every slot is filled, no null
        // check is needed.
        for(int i = 0; i < 5; ++i)
        {
            if(_potentials[i].type == type)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 포텐셜 인스턴스 아이디를 통해 해당 포텐셜을 반환한다.
    /// </summary>
    public PotentialData GetPotential(long potentialID)
    {
        // An id that fails the Global validity check, after conversion to float, returns null
        // before any slot is scanned.
        if(Global.IsInvalidValue((float)potentialID))
        {
            return null;
        }

        for (int i = 0; i < 5; ++i)
        {
            // The slot whose instanceID equals the id is returned; if none match, the result is
            // null.
            if (_potentials[i].instanceID == potentialID)
            {
                return _potentials[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 포텐셜 인덱스를 통해 해당 포텐셜을 반환한다.
    /// </summary>
    public PotentialData GetPotential(int index)
    {
        // There is no range check; an index outside 0 to 4 throws IndexOutOfRangeException.
        return _potentials[index];
    }

    /// <summary>
    /// 크리쳐 자신의 포텐셜 정보로 해당 수치 정보를 반환.
    /// </summary>
    public float GetPotentialValue(PotentialType type)
    {
        // Every matching slot is added in, so two slots of the same type with values 3 and 5
        // return 8; no match returns 0.
        float value = 0.0f;

        for(int i = 0; i < 5; ++i)
        {
            if(_potentials[i].type == type)
            {
                value += _potentials[i].value;
            }
        }

        return value;
    }

    /// <summary>
    /// Equipment is checked before runes and empty slots are skipped; the first item whose
    /// GetPotential is non-null gives true. This reads the arrays directly, so the no-item rules
    /// checked in GetEquipment and GetRune do not apply here.
    /// </summary>
    public bool HasEquipmentPotential(PotentialType type)
    {
        for (int i = 0; i < 15; ++i)
        {
            if (equipment[i] == null) { continue; }
            if (equipment[i].GetPotential(type) == null) { continue; }
            return true;
        }

        for (int j = 0; j < 3; ++j)
        {
            if (Rune[j] == null) { continue; }
            if (Rune[j].GetPotential(type) == null) { continue; }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each occupied equipment and rune slot adds its own GetPotentialValue for the type, and empty
    /// slots add nothing.
    /// </summary>
    public float GetEquipmentPotentialValue(PotentialType type)
    {
        float value = 0.0f;

        for (int i = 0; i < 15; ++i)
        {
            if (equipment[i] == null) { continue; }
            value += equipment[i].GetPotentialValue(type);
        }

        for(int j = 0; j < 3; ++j)
        {
            if(Rune[j] == null) { continue; }
            value += Rune[j].GetPotentialValue(type);
        }
        return value;
    }

    public InventoryCostumeData costume {
        get { return _costume; }
        set { _costume = value; }
    }

    /// <summary>
    /// These return the live lists that AddRetentionCostumes and AddRetentionSoulGear append to;
    /// duplicates are not filtered.
    /// </summary>
    public List<InventoryCostumeData> retentionCostumes {
        get { return _retentionCostumes; }
    }

    public List<InventorySoulGearData> retentionSoulGear {
        get{return _retentionSoulGear;}
    }

    //스킬 프리셋에서 가지고 있는 또는 현재 배치되어있는 스킬의 id를 반환 - 스킬프리셋 적용 완료
    public int skillId(int index)
    {
        //캐릭터와 몬스터가 사용하는 스킬 정보를 구분하여 저장한다. - 이동시의 케릭터의 스킬과 몬스터들의 스킬이 형식이 다르기 때문에 구분하여 저장된다.
        if(characterType == CharacterType.Monster)
        {
            // Monsters always get skill0; slots 1 to 4 are returned only when the LearnSkillTable
            // for the current grade and level unlocks them, and locked slots give -1. Reading
            // level here also writes a log line. An index outside 0 to 4 falls through to the
            // second switch, which returns -1.
            switch (index)
            {
                case 0: return data.skill0;
                case 1:
                    {
                        // Each case looks up its own table for the current grade and level, so a
                        // change to either one changes which slots are unlocked.
                        LearnSkillTable learnSkillTable = LearnSkillTableManager.instance.GetLearnSkillTable(grade, level);
                        if (learnSkillTable.skill1 == true) { return data.skill1; }
                        else { return -1; }
                    }
                case 2:
                    {
                        LearnSkillTable learnSkillTable = LearnSkillTableManager.instance.GetLearnSkillTable(grade, level);
                        if (learnSkillTable.skill2 == true) { return data.skill2; }
                        else { return -1; }
                    }
                case 3:
                    {
                        LearnSkillTable learnSkillTable = LearnSkillTableManager.instance.GetLearnSkillTable(grade, level);
                        if (learnSkillTable.skill3 == true) { return data.skill3; }
                        else { return -1; }
                    }
                case 4:
                    {
                        LearnSkillTable learnSkillTable = LearnSkillTableManager.instance.GetLearnSkillTable(grade, level);
                        if (learnSkillTable.skill4 == true) { return data.skill4; }
                        else { return -1; }
                    }
            }
        }

        // For non-monsters, slots 0 to 3 come straight from the record. Slot 4 needs job level 6:
        // a creature whose numbering gives job level 5 gets -1.
        switch (index)
        {
            case 0: return data.skill0;
            case 1: return data.skill1;
            case 2: return data.skill2;
            case 3: return data.skill3;
            case 4:
                {
                    GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering(data.creatureId);
                    if (numberingInfo.jobLevel == 6) { return data.skill4; }
                    else { return -1; }
                }
            default: return -1;
        }
    }

    /// <summary>
    /// The new id is written into the record with no lock check; indexes outside 0 to 4 are
    /// ignored.
    /// </summary>
    public void changeSkillId(int index, int skillId)
    {
        switch(index)
        {
            case 0: { data.skill0 = skillId; break; }
            case 1: { data.skill1 = skillId; break; }
            case 2: { data.skill2 = skillId; break; }
            case 3: { data.skill3 = skillId; break; }
            case 4: { data.skill4 = skillId; break; }
        }
    }
    
	//스킬 프리셋에서 가지고 있는 또는 현재 배치되어있는 스킬의 id로 해당 스킬의 index 반환 - 스킬프리셋 적용 완료
    public int skillIndex(int skillId)
    {
        // The raw record fields are checked in slot order, so an id found in two slots resolves to
        // the lower slot. A skill that skillId reports as locked still gets its index, and an
        // unknown id gives -1.
        if(skillId == data.skill0) { return 0; }
        if(skillId == data.skill1) { return 1; }
        if(skillId == data.skill2) { return 2; }
        if(skillId == data.skill3) { return 3; }
        if(skillId == data.skill4) { return 4; }
        return -1;
    }

    /// <summary>
    /// An id that resolves to no valid index gives level 1. When GameRule fixes target skill
    /// levels, that fixed value wins. Otherwise base and bonus are added: base 20 plus bonus 2
    /// gives 22.
    /// </summary>
    public byte skillLevel(int skillId)
    {
        int index = skillIndex(skillId);

        if (Global.IsInvalidValue(index)) { return 1; }
        if (GameRule.FixTargetSkillLevel()) { return GameRule.GetFixedTargetSkillLevel(); }

        // The two ObscuredInt values are added as ints and cast to byte, so a sum above 255 wraps.
        var r = (byte)(skillBaseLevel[index] + skillBonusLevel[index]);
        return r;
    }

    /// <summary>
    /// Only the base level is returned; the bonus level and the fixed-level rule are both left out,
    /// unlike skillLevel.
    /// </summary>
    public byte SkillBaseLevel(int skillId)
    {
        int index = skillIndex(skillId);

        if(Global.IsInvalidValue(index)) { return 1; }

        var r = (byte)skillBaseLevel[index];
        return r;
    }

    /// <summary>
    /// The record is loaded by id, and its numbering info supplies job type, numbering, job level
    /// and group. The group, mdata and the owner's type then choose the character type. The method
    /// returns true on every path it reaches.
    /// </summary>
    protected bool CreateData(int id, Character owner = null)
    {
        data = CreatureDataManager.GetData(id);

        GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering((int)data.creatureId);

        _jobType = numberingInfo.jobType;
        _numbering = numberingInfo.numbering;
        _jobLevel = numberingInfo.jobLevel;

        // Player groups become Player without mdata; with mdata they become NightmareNPCPlayer for
        // that owner type, or Monster otherwise. Monster groups become NightmareNPCPlayer or
        // Monster whether or not mdata is set. Any other group keeps the default Monster.
        switch (numberingInfo.CreatureGroupType)
        {
            case CreatureGroupType.Player:
            case CreatureGroupType.PlayerOther:
                {
                    if (mdata != null)
                    {
                        if (owner != null && owner is NightmareNPCPlayer)
                        {
                            _characterType = CharacterType.NightmareNPCPlayer;
                        }
                        else
                        {
                            _characterType = CharacterType.Monster;
                        }
                    }
                    else
                    {
                        _characterType = CharacterType.Player;
                    }
                    break;
                }
            case CreatureGroupType.Monster:
            case CreatureGroupType.MonsterOther:
                {
                    if (owner != null && owner is NightmareNPCPlayer)
                    {
                        _characterType = CharacterType.NightmareNPCPlayer;
                    }
                    else
                    {
                        _characterType = CharacterType.Monster;
                    }
                    break;
                }
        }

        return true;
    }

    private void InitDataAsMonster(Character owner)
    {
        //monster level
        int extra1stLv = 0;
        int extra2stLv = 0;
        // Only a DefenseType special spawn adds bonuses, and each bonus is used only when it
        // passes the Global validity check; every other case leaves both extras at 0.
        if (owner != null && owner.specialspawn != null)
        {
            SpawnType stype = owner.specialspawn.spawnType;
            switch (stype)
            {
                case SpawnType.DefenseType:
                    {
                        if (Global.IsValidValue(owner.specialspawn.creatureBonusLevel))
                        {
                            extra1stLv = owner.specialspawn.creatureBonusLevel;
                        }
                        if (Global.IsValidValue(owner.specialspawn.creatureBonusSkillLevel))
                        {
                            extra2stLv = owner.specialspawn.creatureBonusSkillLevel;
                        }
                        break;
                    }
            }
        }

        // This goes through the level setter, so backL follows it. With a monster level of 10 and
        // a bonus of 3, the level becomes 13.
        level = mdata.level + extra1stLv;
        // A valid monster skill level is raised to at least 1, and an invalid one becomes 1. Slot
        // 3 takes passiveLv, and slot 4 keeps its initial value of 1.
        skillBaseLevel[0] = Global.IsValidValue(mdata.skill0Lv) ? Math.Max(mdata.skill0Lv, (byte)1) : 1;
        skillBaseLevel[1] = Global.IsValidValue(mdata.skill1Lv) ? Math.Max(mdata.skill1Lv, (byte)1) : 1;
        skillBaseLevel[2] = Global.IsValidValue(mdata.skill2Lv) ? Math.Max(mdata.skill2Lv, (byte)1) : 1;
        skillBaseLevel[3] = Global.IsValidValue(mdata.passiveLv) ? Math.Max(mdata.passiveLv, (byte)1) : 1;
        
        // The bonus skill level is copied into all five bonus slots, including slot 4, whose base
        // level was not set above.
        for (int i = 0; i < 5; ++i)
        {
            skillBonusLevel[i] = extra2stLv;
        }
    }

    /// <summary>
    /// 지정된 타입의 장비 또는 Rune을 반환합니다.
    /// </summary>
    /// <param name="index">
    /// Weapon = 0,
    /// Earrings = 1,
    /// Necklace = 2,
    /// RightRing = 3,
    /// LeftRing = 4,
    /// Boots = 5,
    /// Gloves = 6,
    /// Armor = 7,
    /// Celestialsphere1 = 8,
    /// Celestialsphere2 = 9,
    /// Celestialsphere3 = 10,
    /// Celestialsphere4 = 11,
    /// Sash = 12, //허리띠
    /// Epaulet = 13, //견장
    /// Cloak = 14, //망토
    /// Heart = 15
    /// </param>
    public InventoryEquipmentData GetEquipment(int index)
    {
        // Under the no-item rule every slot reads as empty. Otherwise there is no range check, so
        // an index outside 0 to 14 throws IndexOutOfRangeException.
        if (GameRule.instance.IsNoItemRule())
        {
            return null;
        }
        return equipment[index];
    }

    public InventoryEquipmentData GetEquipment(EquipCategory category, int grade)
    {
        if (GameRule.instance.IsNoItemRule())
        {
            return null;
        }
        // EnumFunctions turns the category and grade into the slot index used by the equipment
        // array.
        int index = EnumFunctions.instance.GetIndex(category, grade);
        return equipment[index];
    }

    public InventoryRuneData GetRune(int index)
    {
        if (GameRule.instance.IsNoItemRule() || GameRule.instance.IsNoRuneRule())
        {
            return null;
        }

        // Any exception from the array access is caught. If LogReporter exists, the cause is sent
        // to the server: a length other than 3, or an index outside 0 to 2, such as index 3 being
        // reported as "Get Rune index = 3". The method then returns null.
        try
        {
            return Rune[index];
        }
        catch
        {
            if (LogReporter.instance != null)
            {
                string msg = null;
                string addStackTrace = string.Format("{0}.{1}() ", "CreatureDataContainer", MethodBase.GetCurrentMethod().Name);

                if (Rune != null) {
                    int length = Rune.Length;
                    if(length != 3) {
                        msg = string.Format("Rune.Length == {0} ", Rune.Length);
                        LogReporter.instance.SendLogToServer(msg, addStackTrace, LogType.Exception);
                    }
                }

                if( index < 0 || index >= 3) {
                    msg = string.Format("Get Rune index = {0} ", index);
                    LogReporter.instance.SendLogToServer(msg, addStackTrace, LogType.Exception);
                }
            }
        }

        return null;
    }

    public InventoryRuneData GetRune(RuneCategory category, int grade)
    {
        if(GameRule.instance.IsNoItemRule() || GameRule.instance.IsNoRuneRule())
        {
            return null;
        }

        // RuneCategory values start at 1, so category 1 reads slot 0; category 0 would give index
        // -1 and throw.
        int index = (int)category;
        return Rune[index-1];
    }

    //효율이 좋지 못함
    public InventoryRuneData GetRune(RuneCategory category)
    {
        if (GameRule.instance.IsNoItemRule() || GameRule.instance.IsNoRuneRule())
        {
            return null;
        }

        int index = (int)category;
        return Rune[index-1];
    }

    public InventoryEquipmentData[] GetAllEquipment()
    {
        // These return the live arrays, not copies, and they ignore the no-item and no-rune rules.
        return equipment;
    }

    public InventoryRuneData[] GetAllRune()
    {
        return Rune;
    }

    //장비와 소울기어의 추가 스킬을 설정한다.
    public List<int> GetEquipmentExtraSkillIds()
    {
        // Pieces are counted per set group, with -1 meaning no set, first across the equipment and
        // then separately across the soul gear. The dictionary is cleared between the two passes,
        // so an equipment piece and a soul gear piece with the same group id are never counted
        // together. Both passes append to the same result list.
        Dictionary<int, int> setItemDic = new Dictionary<int, int>();
        List<int> extraSkillIds = new List<int>();

        int setGroupId;
        int count;

        //장비 착용에 따른 추가스킬 설정
        for (int i = 0; i < 15; ++i) {
            setGroupId = equipment[i] != null ? equipment[i].data.setgroupid : -1;
            if (setGroupId != -1) {
                // When the group is missing, TryGetValue leaves count at 0, so the first piece
                // stores 1 and the third stores 3.
                setItemDic.TryGetValue(setGroupId, out count);
                setItemDic[setGroupId] = count + 1;
            }
        }

        ExtraSkillIds(setItemDic, extraSkillIds);
        setItemDic.Clear();

        //소울기어 착용에 따른 추가스킬 설정
        for (int i = 0; i < 3; ++i)
        {
            if (soulGear[i] == null) { continue; }
            setGroupId = soulGear[i].data.setgroupid;
            // Soul gear skips group ids that fail the Global validity check, while the equipment
            // pass above skips only -1.
            if (Global.IsInvalidValue(setGroupId)) { continue; }

            setItemDic.TryGetValue(setGroupId, out count);
            setItemDic[setGroupId] = count + 1;
        }
        ExtraSkillIds(setItemDic, extraSkillIds);

        return extraSkillIds;
    }

    /// <summary>
    /// A group with n pieces checks every tier from 1 to n. For example, three pieces of one group
    /// look up tiers 1, 2 and 3. Each tier that has a table row and passes its precondition adds
    /// each of its four skill ids that is not -1. Duplicate ids are kept.
    /// </summary>
    private void ExtraSkillIds(Dictionary<int, int> setItemDic, List<int> extraSkillIds)
    {
        SetItemTable setItemTable;
        bool contained = false;

        foreach (KeyValuePair<int, int> item in setItemDic)
        {
            for (int tier = 1; tier <= item.Value; ++tier)
            {
                setItemTable = SetItemTableManager.instance.GetDataByIdAndCount(item.Key, tier);

                contained = false;
                if (setItemTable != null)
                {
                    // The precondition is checked against this container, so the result can depend
                    // on its current state.
                    contained = GameRule.IsPreconditionPassedForBonusEffect(this, (EffectConditionType)setItemTable.setPreconditionid, setItemTable.preconValue2);
                }
                if (setItemTable != null && contained)
                {
                    if (setItemTable.setSkillid01 != -1)
                    {
                        extraSkillIds.Add(setItemTable.setSkillid01);
                    }
                    if (setItemTable.setSkillid02 != -1)
                    {
                        extraSkillIds.Add(setItemTable.setSkillid02);
                    }
                    if (setItemTable.setSkillid03 != -1)
                    {
                        extraSkillIds.Add(setItemTable.setSkillid03);
                    }
                    if (setItemTable.setSkillid04 != -1)
                    {
                        extraSkillIds.Add(setItemTable.setSkillid04);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both outputs start at zero. Set tiers are counted the same way as in
    /// GetEquipmentExtraSkillIds: setCptype true adds to the rate and false adds to the constant.
    /// For example, two pieces whose tier 1 gives a constant of 100 and whose tier 2 gives a rate
    /// of 0.05 produce 100 and 0.05 when both preconditions pass.
    /// </summary>
    public void GetEquipmentSetEffectCombatPower(out float combatPowerConst, out float combatPowerRate)
    {
        combatPowerConst = 0.0f;
        combatPowerRate = 0.0f;

        Dictionary<int, int> setItemDic = new Dictionary<int, int>();

        int setGroupId;
        int count;
        for (int i = 0; i < 15; ++i)
        {
            setGroupId = equipment[i] != null ? equipment[i].data.setgroupid : -1;
            if (setGroupId != -1)
            {
                setItemDic.TryGetValue(setGroupId, out count);
                setItemDic[setGroupId] = count + 1;
            }
        }

        SetItemTable setItemTable;

        foreach (KeyValuePair<int, int> item in setItemDic)
        {
            for (int tier = 1; tier <= item.Value; ++tier)
            {
                setItemTable = SetItemTableManager.instance.GetDataByIdAndCount(item.Key, tier);
                if (setItemTable != null && GameRule.IsPreconditionPassedForBonusEffect(this, (EffectConditionType)setItemTable.setPreconditionid, setItemTable.preconValue2))
                {
                    if (setItemTable.setCptype)
                    {
                        combatPowerRate += setItemTable.setCombatpower;
                    }
                    else
                    {
                        combatPowerConst += setItemTable.setCombatpower;
                    }
                }
            }
        }

        // The counts are cleared so the soul gear pass below does not add to the equipment pieces,
        // while both passes add to the same two totals.
        setItemDic.Clear();

        for (int i = 0; i < 3; ++i)
        {
            if (soulGear[i] == null) { continue; }
            setGroupId = soulGear[i].data.setgroupid;
            if (Global.IsInvalidValue(setGroupId)) { continue; }

            setItemDic.TryGetValue(setGroupId, out count);
            setItemDic[setGroupId] = count + 1;
        }

        foreach (KeyValuePair<int, int> item in setItemDic)
        {
            for (int tier = 1; tier <= item.Value; ++tier)
            {
                setItemTable = SetItemTableManager.instance.GetDataByIdAndCount(item.Key, tier);
                if (setItemTable != null && GameRule.IsPreconditionPassedForBonusEffect(this, (EffectConditionType)setItemTable.setPreconditionid, setItemTable.preconValue2))
                {
                    if (setItemTable.setCptype)
                    {
                        combatPowerRate += setItemTable.setCombatpower;
                    }
                    else
                    {
                        combatPowerConst += setItemTable.setCombatpower;
                    }
                }
            }
        }
    }

    public void AddRetentionCostumes(InventoryCostumeData invenCostume)
    {
        // Costumes are appended with no duplicate check; the list only grows through this method.
        _retentionCostumes.Add(invenCostume);
    }

    public void AddRetentionSoulGear(InventorySoulGearData invenSoulGear)
    {
        _retentionSoulGear.Add(invenSoulGear);
    }

    //지정한 인덱스의 소울기어 데이터를 반환 (0:검, 1:방어구, 2:가호) - 스킬프리셋 적용 완료
    public InventorySoulGearData GetActiveSoulGear(SoulGearParts soulGearParts)
    {
        // The enum value minus one selects the slot, so value 1 reads slot 0; values outside 1 to
        // 3 throw IndexOutOfRangeException.
        return soulGear[(int)soulGearParts - 1];
    }

    //장착된 소울기어의 정보를 배열로 반환
    public SoulGearTable[] GetActiveSoulGearTables()
    {
        // The result lines up with the three soul gear slots, and an empty slot gives a null
        // entry.
        SoulGearTable[] result = new SoulGearTable[3];
        for (int i = 0; i < result.Length; ++i)
        {
            InventorySoulGearData currentSoulGear = GetActiveSoulGear((SoulGearParts)(i + 1));
            result[i] = (currentSoulGear == null ? null : currentSoulGear.data);
        }
        return result;
    }

    //캐릭터가 가진 스킬의 모든 레벨이 최대인지 확인
    public bool IsAllSkillLevelMax()
    {
        // Slot 4 is skipped when the creature cannot awaken. Every other slot needs a valid id, a
        // valid base level, a level table and a base level at least equal to maxLevel: base 20
        // with a max of 20 passes, while 19 returns false. Bonus levels are not counted, and any
        // exception returns false.
        try
        {
            for (int i = 0; i < 5; ++i)
            {
                if (i == 4 && GameRule.CanAwakeningCreature(data) == false) { continue; }

                // This goes through skillId, so for monsters a locked slot returns -1 and fails
                // the check unless Global treats -1 as valid.
                int skillId = this.skillId(i);
                if (Global.IsInvalidValue(skillId)) { return false; }

                int skillLevel = skillBaseLevel[i];
                if (Global.IsInvalidValue(skillLevel)) { return false; }

                SkillLevelTable skillLevelTable = SkillLevelTableManager.GetData(skillId);
                if (skillLevelTable == null) { return false; }

                if (skillLevel < skillLevelTable.maxLevel) { return false; }
            }
        }
        catch (Exception) { return false; }

        return true;
    }

	//IBasicDataContainer 를 구현해 놓은 클래스 이기에 미리 마련해두는 인터페이스 구현 함수
    public void StartGame() { }
    /// <summary>
    /// These interface hooks are empty, so calling them in any order has no effect on this
    /// container.
    /// </summary>
    public void GameOver() { }
    public void StartCampTurn() { }
    public void EndCampTurn() { }
    public void StartTurn() { }
    public void ClearTurn() { }
    public void EndTurn() { }
    public void StartSystemTurn() { }
    public void Update() { }
    public void ResumeGame() { }
}
