/*
 * Spawns a guild raid boss in stages from the raid boss table rows that share this action's group
 * id, and attaches per-turn AI settings to the spawned creature. On its first update the action
 * loads the matching rows, restores any saved row index and remaining count, and then waits out
 * its delay. Completion depends on a recorded death tile: with none, the action completes at once.
 * Otherwise, once the delay passes, it spawns the current row's monster on that tile, plays a
 * gauge directing object and waits until that directing reports success. Saving and loading cover
 * the setup, the current row index and that row's remaining spawn count.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 보스 레이드 정보를 전달하기 위한 임시 클래스
/// </summary>
public class SpawnRaidData
{
    public int skillId;
    public int monsterId;
    public int spawanCount;
    public int sequenceidx;
    public float spawnscale;
    public int stringdataId;
    public float camerascale;

    public SpawnRaidData()
    {

    }

    /// <summary>
    /// Copies one table row; GetRaidSpawnData decrements this copy's spawanCount as bosses spawn,
    /// so the count here is live state.
    /// </summary>
    public SpawnRaidData(GuildRaidBossTable data)
    {
        skillId = data.skillId;
        monsterId = data.monsterId;
        spawanCount = data.spawnCount;
        sequenceidx = data.spawnNum;
        spawnscale = data.spawnScale;
        stringdataId = data.stringId;
        camerascale = data.camaraScale;
    }
}

/// <summary>
/// One AI entry for a spawned creature, built from the same index of the four serialized arrays.
/// </summary>
public class GuildRaidActionAI
{
    public int turnValue = 0;
    public CombatType combatType = 0;
    public int attackingSequence = 0;
    public int usingSkill = 0;

    public GuildRaidActionAI()
    {

    }

    public GuildRaidActionAI(int setturnvalue, CombatType setcombatType, int setattackSequence, int setUsingSkill)
    {
        this.turnValue = setturnvalue;
        this.combatType = setcombatType;
        this.attackingSequence = setattackSequence;
        this.usingSkill = setUsingSkill;
    }
}

public class GuildRaidBossSpawningAction : SpawningAction
{

    [UnityEngine.SerializeField]
    private int _groupId = 0;
    /// <summary>
    /// Matched against each table row's spawnGroupId to choose the rows this action uses.
    /// </summary>
    protected int groupId { set { _groupId = value; } get { return _groupId; } }

    /// <summary>
    /// Row index and remaining count read by DeserializeAsCsv; they start at -1, and
    /// RestoreSpawnData sets them back to -1 once it has applied them.
    /// </summary>
    private int restoreIndex = -1;
    private int restoreSpawnCount = -1;

    /// <summary>
    /// Index into spawnRaidData of the row to spawn next; GetRaidSpawnData advances it when a row's
    /// count runs out.
    /// </summary>
    private int _currentIndex = 0;
    public int currentIndex { get { return _currentIndex; } }

    private bool IsInit = false;

    #region 테이블델 가져오는 명령

    /// <summary>
    /// 가져올 수 있느 데이터를 전부 리스트에 담아준다
    /// </summary>
    private List<SpawnRaidData> spawnRaidData = new List<SpawnRaidData>();
    #endregion
    /// <summary>
    /// Tile and facing where the next boss appears; set by OnDyingEvent when the spawned boss dies,
    /// or by SetDyingPoint.
    /// </summary>
    private GameMapTile _dyingSpawonPoint = null;
    private DirectionType _dytingDirection = DirectionType.Back;
    private GameMapTile dyingSpawonPoint
    {
        get { return _dyingSpawonPoint; }
        set { _dyingSpawonPoint = value; }
    }

    private DirectionType dyingDirection
    {
        get { return _dytingDirection; }
        set { _dytingDirection = value; }
    }
    /// <summary>
    /// Stages of one spawn cycle: delay elapsed, boss spawned, gauge directing reported done;
    /// DoSpawn clears all three.
    /// </summary>
    private bool IsTimeComplete = false;
    private bool IsDoSpawnComplete = false;
    private bool IsGaugeDirectingComplete = false;

    private CreatureGaugeDirecting gaugeDirectingComponent = null;
    private Character spawnCharacter = null;

    /// <summary>
    /// Parallel arrays with one element per AI entry; SelfSetupData allocates all four with the
    /// same length, which CopySpecialSpawnData relies on.
    /// </summary>
    [UnityEngine.SerializeField]
    private byte[] turnValues = new byte[0];

    [UnityEngine.SerializeField]
    private CombatType[] targetTypes = new CombatType[0];

    [UnityEngine.SerializeField]
    private byte[] targetSequence = new byte[0];

    [UnityEngine.SerializeField]
    private byte[] usingSkills = new byte[0];

    public override void Start()
    {
        base.Start();
        // Bosses are spawned as monsters, overriding whatever the base Start set.
        this._objectType = StageObjectType.Monster;
    }

    protected override void UpdateAction()
    {
        // Rows are loaded on the first update, so a position read by DeserializeAsCsv before then
        // is applied to the loaded rows.
        if (IsInit == false)
        {
            InitData();
        }

        if (IsTimeComplete == false)
        {
            // The timer runs once per cycle; after the delay it stops and IsCompletable takes
            // over.
            this.currentAccumTime += Time.deltaTime;

            if (this.currentAccumTime >= this.delay)
            {
                IsTimeComplete = true;
            }
        }
    }

    protected override bool IsCompletable()
    {
        // Without a death tile there is nowhere to spawn, so the action completes without
        // spawning.
        if (dyingSpawonPoint == null)
        {
            return true;
        }

        if (IsGaugeDirectingComplete == true)
        {
            return true;
        }

        if (IsTimeComplete == false)
        {
            return false;
        }

        // IsDoSpawnComplete makes this run once per cycle, so later polls don't create a second
        // boss or directing object.
        if (IsTimeComplete == true && IsDoSpawnComplete == false)
        {
            IsDoSpawnComplete = true;
            actualSpawnPoint = dyingSpawonPoint;
            DowSpawn(actualSpawnPoint);

            GameObject directingObject = new GameObject("Directing Gague");
            gaugeDirectingComponent = directingObject.AddComponent<CreatureGaugeDirecting>();
            // The handler stores the directing result; until that result is true this method keeps
            // returning false.
            gaugeDirectingComponent.OnEventDirectingComplete += OnDirectingCompleteEvent;
            gaugeDirectingComponent.PlayDirectingGaugeEvent(spawnCharacter);
        }
        
        return false;
    }

    protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
    {
        // Starts a new cycle by zeroing the flags and timer and destroying any directing object
        // left from the previous cycle; the boss itself is spawned later by DowSpawn, called from
        // IsCompletable.
        IsTimeComplete = false;
        IsDoSpawnComplete = false;
        IsGaugeDirectingComplete = false;
        
        spawnCharacter = null;
        actualSpawnPoint = null;
        currentAccumTime = 0;

        if (gaugeDirectingComponent != null)
        {
            UtilFunc.Destroy(gaugeDirectingComponent.gameObject);
        }
    }

    /// <summary>
    /// 집어넣장.
    /// </summary>
    /// <param name="spawnPoint"></param>
    private bool DowSpawn(GameMapTile spawnPoint)
    {
        spawnCharacter = null;
        InventoryCreatureData itemCreatureData = null;
        // Scale is read before GetRaidSpawnData, which may advance _currentIndex, so the scale and
        // the spawn data come from the same row.
        spawnScale = GetRaidMonsterScale();

        SpawnRaidData getspawndata = GetRaidSpawnData();
        int stringdataid = -1;
        float cameraScale = 1.7f;
        // With no row left, a fixed monster id, no string id and the default camera scale of 1.7
        // are used.
        if (getspawndata == null)
        {
            this.dataId = 1073745921;
        }
        else
        {
            this.dataId = getspawndata.monsterId;
            stringdataid = getspawndata.stringdataId;
            cameraScale = getspawndata.camerascale;
        }

        // The bonus level rises while the same monster id keeps spawning in a row; see
        // GetReserveBonusLevel.
        int newBonusLevel = GetReserveBonusLevel(this.dataId);

        _specialSpawnData = new SpawnContainerAdditionalData(SpawnType.GuildRaidtype);
        _specialSpawnData.creatureBonusLevel = newBonusLevel;
        _specialSpawnData.creatureBonusSkillLevel = newBonusLevel;
        CopySpecialSpawnData(out _specialSpawnData.raidAIData);

        // The index here is the one left after GetRaidSpawnData: with tagname "Boss" and a row
        // whose count drops from 1 to 0, _currentIndex moves from 0 to 1 and the tag becomes
        // "Boss1".
        string genTagname = this.tagname + _currentIndex.ToString();
        spawnCharacter = GameStage.instance.SpawnObject(this.objectType, this.dataId, spawnPoint, dyingDirection, spawnScale, genTagname, IsTurnOnVfxEffect, specialSpawnData, itemCreatureData, false,null,true);
        transCharacter = spawnCharacter.transform;

        // Removing before adding keeps the handler subscribed only once, even if this character
        // already had it.
        spawnCharacter.OnDieEvent -= OnDyingEvent;
        spawnCharacter.OnDieEvent += OnDyingEvent;

        if (this.spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
        {
            GameCamera.MoveTo(spawnPoint);
        }
        else if (this.spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && cameraPosition)
        {
            GameCamera.MoveTo(cameraPosition);
        }

        // 캐릭터 스폰 처리 플래그(스테이지 시작 후 스폰되는 놈들의 후처리)
        if (GameStage.instance.isStartGame)
        {
            Character newCh = spawnCharacter;
            if (newCh != null)
                GameStage.instance.PostProcessIntrudedSpawnObject(newCh);
        }

        //대칭 타겟 UI처리 시작
        DirectingEffectStringGUI(stringdataid, spawnCharacter.creatureName);
        SetupCameraSize(cameraScale);
        return true;
    }

    /// <summary>
    /// 넣을 수 있는 데이터가 있느냐.
    /// </summary>
    private void InitData()
    {
        // The flag is set first so later updates don't reload; Clear also drops any rows
        // PreserveLoadingData appended.
        this.IsInit = true;
        this.spawnRaidData.Clear();


        GuildRaidBossTable[] bosstable = GuildRaidBossTableManager.instance.data;

        for (int i = 0; i < bosstable.Length; ++i)
        {
            if (bosstable[i].spawnGroupId != this.groupId)
            {
                continue;
            }
            SpawnRaidData saveData = new SpawnRaidData(bosstable[i]);

            this.spawnRaidData.Add(saveData);
        }

        this.RestoreSpawnData();
    }
    /// <summary>
    /// Applies a saved position: the index is clamped to the last row (a saved 5 with three rows
    /// becomes 2), and a saved count replaces that row's remaining count.
    /// </summary>
    private void RestoreSpawnData() 
    {
        this._currentIndex = 0;

        if (Global.IsValidValue(this.restoreIndex)) 
        {
            this._currentIndex = this.restoreIndex;

            if (this._currentIndex >= this.spawnRaidData.Count) 
            {
                this._currentIndex = this.spawnRaidData.Count - 1;
            }

            if (Global.IsValidValue(this.restoreSpawnCount)) 
            {
                this.spawnRaidData[this.currentIndex].spawanCount = this.restoreSpawnCount;
            }
        }
        this.restoreIndex = -1;
        this.restoreSpawnCount = -1;
    }

    /// <summary>
    /// 띄어줄 레이드의 사이즈
    /// </summary>
    /// <returns></returns>
    private float GetRaidMonsterScale()
    {
        if (spawnRaidData == null || spawnRaidData.Count <= 0 || _currentIndex >= spawnRaidData.Count)
        {
            return 1f;
        }

        // Reads the current row; once _currentIndex has moved past the last row the default
        // scale is used.
        SpawnRaidData returnData = spawnRaidData[_currentIndex];
        return returnData.spawnscale;
    }

    /// <summary>
    /// 떠오르는 보스 몬스터를 알려줌
    /// </summary>
    /// <returns></returns>
    private SpawnRaidData GetRaidSpawnData()
    {
        if (spawnRaidData == null || spawnRaidData.Count <= 0 || _currentIndex >= spawnRaidData.Count)
        {
            return null;
        }

        SpawnRaidData returnData = spawnRaidData[_currentIndex];

        // A count of 255 is left unchanged, so that row never runs out and the index never moves
        // past it.
        if (returnData.spawanCount != 255)
        {
            returnData.spawanCount -= 1;
        }

        // The index advances once the count reaches zero, but this call still returns the row: a
        // count of 2 spawns twice, and the second call moves the index on.
        if (returnData.spawanCount <= 0)
        {
            _currentIndex++;
        }

        return returnData;
    }


    /// <summary>
    /// 로딩 페이지에서 보여줄 몬스터들.
    /// </summary>
    /// <returns></returns>
    public int[] PreserveLoadingData()
    {
        // Appends the matching rows without clearing the list and returns their monster ids in
        // table order; InitData later clears and rebuilds the list.
        GuildRaidBossTable[] bosstable = GuildRaidBossTableManager.instance.data;

        for (int i = 0; i < bosstable.Length; ++i)
        {
            if (bosstable[i].spawnGroupId != this.groupId)
            {
                continue;
            }
            SpawnRaidData saveData = new SpawnRaidData(bosstable[i]);

            this.spawnRaidData.Add(saveData);
        }

        int[] returnArray = new int[spawnRaidData.Count];
        for (int i = 0; i < returnArray.Length; i++)
        {
            returnArray[i] = spawnRaidData[i].monsterId;
        }
        return returnArray;
    }

    protected override void DoComplete()
    {
        base.DoComplete();
    }

    /// <summary>
    /// 스폰하는 정보. 보스에 인공지능행동을 제어하는 곳이네용.
    /// </summary>
    /// <param name="setRaidData"></param>
    private void CopySpecialSpawnData(out GuildRaidActionAI[] setRaidData)
    {
        // turnValues sets the number of entries; the other three arrays are read at the same
        // indices.
        setRaidData = new GuildRaidActionAI[turnValues.Length];

        for (int i = 0; i < setRaidData.Length; i++)
        {
            setRaidData[i] = new GuildRaidActionAI((int)turnValues[i], targetTypes[i], (int)targetSequence[i], (int)usingSkills[i]);
        }
    }

    /// <summary>
    /// 리듀스 체크와 리저브 보너시 레멜 최신화 설정 체크 한번만 수행 해서 설정에 들어가야함.
    /// 마지막 몹 채크 용으로 필요함.
    /// </summary>
    /// <param name="dataId"></param>
    /// <returns></returns>
    private int GetReserveBonusLevel(int dataId)
    {
        // Shared BattleManager state remembers the last spawned id: a new id resets the bonus to 0
        // and a repeat raises it by 1, so ids A, A, A, B give 0, 1, 2, 0.
        if (Global.IsInvalidValue(dataId) ||
            Global.IsInvalidValue(BattleManager.instance.ReserveCreatureId) || BattleManager.instance.ReserveCreatureId != dataId)
        {
            BattleManager.instance.ReserveBonusLevel = 0;
            BattleManager.instance.ReserveCreatureId = dataId;
            return BattleManager.instance.ReserveBonusLevel;
        }

        BattleManager.instance.ReserveCreatureId = dataId;
        BattleManager.instance.ReserveBonusLevel += 1;
        return BattleManager.instance.ReserveBonusLevel;
    }

    private void DirectingEffectStringGUI(int stringdataid, string monstername)
    {
        // Each spawn instantiates a fresh copy of the boss directing prefab and attaches it to the
        // game GUI's popup panel; a missing name is shown as "Empty".
        WidgetGUIPrefabs widgetprefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        EffectStringBossDirectingGUI dirctingGUI = GameObject.Instantiate(widgetprefab.effectBossDirectingGUI) as EffectStringBossDirectingGUI;
        GUIManager.instance.uiGameGUI.AttachEffectStringPopoupManagerPanel(dirctingGUI.transform);
        if (string.IsNullOrEmpty(monstername))
        {
            dirctingGUI.UpdateData(stringdataid, "Empty");
        }
        else
        {
            dirctingGUI.UpdateData(stringdataid, monstername);
        }
    }

    private void SetupCameraSize(float cameraScale)
    {
        GameCamera.instance.UpdateCameraOrthoSizeScale(cameraScale);
    }

    private void OnDyingEvent(Character dyingCharacter)
    {
        // The death tile becomes the spawn tile for the next cycle, and the handler removes itself
        // so each boss reports its death once.
        dyingSpawonPoint = dyingCharacter.assets.tile;
        dyingDirection = dyingCharacter.assets.direction;
        dyingCharacter.OnDieEvent -= OnDyingEvent;
    }

    public void SetDyingPoint(Character dyingCharacter)
    {
        // A death tile that is already recorded is kept, and later calls do not replace it.
        if (dyingSpawonPoint != null)
        {
            return;
        }

        if (dyingCharacter != null)
        {
            // A tag name is needed to match against; with none, the method returns before it
            // reaches the spawnPoint fallback.
            if (string.IsNullOrEmpty(tagname))
            {
                return;
            }

            if (dyingCharacter.gametag.IsContainName(tagname))
            {
                this.dyingSpawonPoint = dyingCharacter.assets.tile;
                this.dyingDirection = dyingCharacter.assets.direction;
            }
        }

        if (this.dyingSpawonPoint == null)
        {
            // Falls back to spawnPoint only when it is null or holds no character; a null
            // spawnPoint leaves the death tile null, so IsCompletable completes without spawning.
            if (this.spawnPoint == null || this.spawnPoint.character == null)
            {
                this.dyingSpawonPoint = this.spawnPoint;
            }
        }
    }

    /// <summary>
    /// Unsubscribes first; a false result leaves IsGaugeDirectingComplete false, so IsCompletable
    /// keeps returning false for this cycle.
    /// </summary>
    private void OnDirectingCompleteEvent(bool IsDirectCompleted)
    {
        gaugeDirectingComponent.OnEventDirectingComplete -= OnDirectingCompleteEvent;
        IsGaugeDirectingComplete = IsDirectCompleted;
    }


    public override string SerializeAsCsv()
    {
        string resultString = ExtractionSetupDataToStr();

        // If a loaded position has not been applied yet, the pending index and count are written
        // instead of the live ones, so saving before the first update keeps them.
        if (Global.IsValidValue(this.restoreIndex)) 
        {
            this._currentIndex = this.restoreIndex;
        }

        resultString += GameEventParser.StrdataSpliter(this.currentIndex.ToString());

        int restSpawnCount = -1;
        if (Global.IsValidValue(this.restoreIndex))
        {
            restSpawnCount = this.restoreSpawnCount;
        }
        else if (this.currentIndex < spawnRaidData.Count && Global.IsValidValue(this.currentIndex))
        {
            restSpawnCount = spawnRaidData[this.currentIndex].spawanCount;
        }
        resultString += GameEventParser.StrdataSpliter(restSpawnCount.ToString());

        return resultString;
    }

    public override int DeserializeAsCsv(params string[] serializedDatas)
    {
        int getSequence = SelfSetupData(serializedDatas);
        
        // Read in the order SerializeAsCsv wrote them, after the setup fields; RestoreSpawnData
        // applies them on the first update.
        this.restoreIndex = GameEventParser.GetStrTypeInt(serializedDatas, getSequence++);
        this.restoreSpawnCount = GameEventParser.GetStrTypeInt(serializedDatas, getSequence++);

        return getSequence;
    }

    public override string ExtractionSetupDataToStr()
    {
        string resultString = base.ExtractionSetupDataToStr();

        // Layout is group id, entry count, then four values per entry; SelfSetupData reads them in
        // the same order.
        resultString += GameEventParser.StrdataSpliter(this.groupId.ToString());
        resultString += GameEventParser.StrdataSpliter(this.turnValues.Length.ToString());
        for (int i = 0; i < this.turnValues.Length; i++)
        {
            resultString += GameEventParser.StrdataSpliter(this.turnValues[i].ToString());
            resultString += GameEventParser.StrdataSpliter(((byte)this.targetTypes[i]).ToString());
            resultString += GameEventParser.StrdataSpliter(this.targetSequence[i].ToString());
            resultString += GameEventParser.StrdataSpliter(this.usingSkills[i].ToString());
        }

        return resultString;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int getSequence = base.SelfSetupData(datas);

        this.groupId = GameEventParser.GetStrTypeInt(datas, getSequence++);
        int countRaidTable = GameEventParser.GetStrTypeInt(datas, getSequence++);
        // The arrays are reallocated to the count that was read before filling, so all four keep
        // the same length.
        CreateRaidInfo(countRaidTable);
        for (int i = 0; i < countRaidTable; i++)
        {
            this.turnValues[i] = GameEventParser.GetStrTypeByte(datas, getSequence++);
            this.targetTypes[i] = (CombatType)GameEventParser.GetStrTypeByte(datas, getSequence++);
            this.targetSequence[i] = GameEventParser.GetStrTypeByte(datas, getSequence++);
            this.usingSkills[i] = GameEventParser.GetStrTypeByte(datas, getSequence++);
        }

        return getSequence;
    }

    private void CreateRaidInfo(int length)
    {
        this.turnValues = new byte[length];
        this.targetTypes = new CombatType[length];
        this.targetSequence = new byte[length];
        this.usingSkills = new byte[length];
    }
}
