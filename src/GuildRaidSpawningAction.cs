/*
 * Spawns raid monsters for one stage of a guild raid, timed by a plain delay and gated by the boss
 * spawning action on the same GameObject. A spawn happens only while the boss action's current row
 * index equals this action's group index. The tile comes from a rectangle of tiles that allow
 * spawning, from a single given tile, or from a random empty tile near the spawn point. The
 * spawned creature gets AI entries built from four parallel arrays, and those arrays are
 * serialized together with the group index.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildRaidSpawningAction : SpawningAction {

    #region Member Variables:

    /// <summary>
    /// Compared with the boss action's currentIndex, so this action spawns only while that boss row
    /// is current.
    /// </summary>
    [UnityEngine.SerializeField]
    private int currentGroupIndex = 0;

    [UnityEngine.SerializeField]
    private byte[] turnValues = new byte[0];

    [UnityEngine.SerializeField]
    private CombatType[] targetTypes = new CombatType[0];

    [UnityEngine.SerializeField]
    private byte[] targetSequence = new byte[0];

    [UnityEngine.SerializeField]
    private byte[] usingSkills = new byte[0];

    /// <summary>
    /// Looked up on the first DoSpawn; if the GameObject has no boss action, the gate is skipped
    /// and every call may spawn.
    /// </summary>
    private GuildRaidBossSpawningAction bossSpaawninAction = null;

    #endregion;

    #region MonoBehaviour Methods:

    public override void Start() {
        base.Start();
    }

    #endregion;

    #region Is Method Declarations:

    protected override void UpdateAction() {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable() {
        // Completes as soon as the accumulated time reaches delay, with no other condition.
        return currentAccumTime >= delay;
    }

    protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint) {

        if (bossSpaawninAction == null)
        {
            bossSpaawninAction = this.gameObject.GetComponent<GuildRaidBossSpawningAction>();
        }

        // 보스가 죽었는간?
        if (bossSpaawninAction != null && bossSpaawninAction.currentIndex != this.currentGroupIndex)
        {
            return;
        }
        // 몹을 스폰 시키는곳
        Character spawnCharacter = null;

        // 스폰 할 수 있는 자리를 지정하지 않았을 경우는 맵에서 스폰 할수 있는
        // 주인공 타일에서 반경 범위 안의 타일 하나를 골라서 스폰함
        if (areaStartPoint == null || areaEndPoint == null) {
            if (spawnPoint != null) {
                // Overwrites spawnPoint with a random empty tile within 3 of it; DoComplete looks the
                // named point up again before each spawn, so spawns don't drift from it.
                spawnPoint = AIManager.instance.GetRandomEmptyMapTile(3, FindShapeType.Square, spawnPoint);
            }
            // If no spawn point is available at this point, nothing spawns on this call.
            if (spawnPoint == null){
                return;
            }
        }

        // Default tile; the area cases below may replace it.
        actualSpawnPoint = spawnPoint;

        // 스폰 위치.
        if (areaStartPoint == areaEndPoint && areaStartPoint != null){
            actualSpawnPoint = areaStartPoint;
        }
        else if (areaStartPoint != null && areaEndPoint != null)
        {
            // Only the start tile's Y layer is scanned: corners (z 2, x 5) and (z 4, x 3) cover z
            // 2 to 4 and x 3 to 5, which is nine tiles, and one tile that allows spawning is
            // picked at random. If none allows it, the default tile stays.
            int defaultIndexY = areaStartPoint.indexY;
            int _minIndexZ = Mathf.Min(areaStartPoint.indexZ, areaEndPoint.indexZ);
            int _maxIndexZ = Mathf.Max(areaStartPoint.indexZ, areaEndPoint.indexZ);
            int _minIndexX = Mathf.Min(areaStartPoint.indexX, areaEndPoint.indexX);
            int _maxIndexX = Mathf.Max(areaStartPoint.indexX, areaEndPoint.indexX);

            List<GameMapTile> tilesToSpawn = new List<GameMapTile>();
            for (int z = _minIndexZ; z <= _maxIndexZ; z++){
                for (int x = _minIndexX; x <= _maxIndexX; x++){
                    if (GameStage.currentMap[defaultIndexY, z, x].IsEnableToSpawn()){
                        tilesToSpawn.Add(GameStage.currentMap[defaultIndexY, z, x]);
                    }
                }
            }
            if (tilesToSpawn.Count > 0) {
                int indexOfTileToSpawn = UnityEngine.Random.Range(0, tilesToSpawn.Count);
                actualSpawnPoint = tilesToSpawn[indexOfTileToSpawn];
            }
        }

        if (actualSpawnPoint == null){
            return;
        }

        // An occupied tile, not counting items, cancels this spawn instead of leading to a search
        // for another tile.
        if (actualSpawnPoint.HasCharacterIgnoreItem){
            return;
        }

        // For a random direction, Random.Range(0, 7) returns 0 to 6, because its int upper bound
        // is exclusive.
        DirectionType spawnedCharacterDir = (DirectionType)(direction == (int)DirectionType.Rand ? UnityEngine.Random.Range(0, 7) : direction);
        
        InventoryCreatureData itemCreatureData = null;
        
        this.dataId = this.GetDtatId(this.dataId);

        // Unlike the boss action, no bonus level is set here; only the AI entries are attached.
        _specialSpawnData = new SpawnContainerAdditionalData(SpawnType.GuildRaidtype);
        CopySpecialSpawnData(out _specialSpawnData.raidAIData);

        spawnCharacter = GameStage.instance.SpawnObject(this.objectType, this.dataId, actualSpawnPoint, spawnedCharacterDir, spawnScale, tagname, IsTurnOnVfxEffect, specialSpawnData, itemCreatureData, false, null, true);
        
        // transCharacter changes only when a creature was actually spawned.
        if( spawnCharacter != null ) transCharacter = spawnCharacter.transform;


        if (this.spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
        {
            GameCamera.MoveTo(actualSpawnPoint);
        }
        else if (this.spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && cameraPosition)
        {
            GameCamera.MoveTo(cameraPosition);
        }

        // 캐릭터 스폰 처리 플래그
        // (스테이지 시작 후 스폰되는 놈들의 후처리)
        if (GameStage.instance.isStartGame)
        {
            Character newCh = spawnCharacter;
            if (newCh != null)
                GameStage.instance.PostProcessIntrudedSpawnObject(newCh);
        }
    }

    /// <summary>
    /// Builds one AI entry per index of the four arrays; turnValues sets the count.
    /// </summary>
    private void CopySpecialSpawnData(out GuildRaidActionAI[] setRaidData) {
        setRaidData = new GuildRaidActionAI[turnValues.Length];

        for (int i = 0; i < setRaidData.Length; i++){
            setRaidData[i] = new GuildRaidActionAI((int)turnValues[i], targetTypes[i], (int)targetSequence[i], (int)usingSkills[i]);
        }
    }

    public override string ExtractionSetupDataToStr()
    {
        string resultString = base.ExtractionSetupDataToStr();

        // Layout is entry count, four values per entry, then the group index last; SelfSetupData
        // reads them in the same order.
        resultString += GameEventParser.StrdataSpliter(this.turnValues.Length.ToString());
        for (int i = 0; i < this.turnValues.Length; i++)
        {
            resultString += GameEventParser.StrdataSpliter(this.turnValues[i].ToString());
            resultString += GameEventParser.StrdataSpliter(((byte)this.targetTypes[i]).ToString());
            resultString += GameEventParser.StrdataSpliter(this.targetSequence[i].ToString());
            resultString += GameEventParser.StrdataSpliter(this.usingSkills[i].ToString());
        }

        resultString += GameEventParser.StrdataSpliter(currentGroupIndex.ToString());

        return resultString;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int getSequence = base.SelfSetupData(datas);
        
        int countRaidTable = GameEventParser.GetStrTypeInt(datas, getSequence++);
        // All four arrays are reallocated to the count that was read, so their lengths match for
        // CopySpecialSpawnData.
        CreateRaidInfo(countRaidTable);
        for (int i = 0; i < countRaidTable;i++)
        {
            this.turnValues[i] = GameEventParser.GetStrTypeByte(datas, getSequence++);
            this.targetTypes[i] = (CombatType)GameEventParser.GetStrTypeByte(datas, getSequence++);
            this.targetSequence[i] = GameEventParser.GetStrTypeByte(datas, getSequence++);
            this.usingSkills[i] = GameEventParser.GetStrTypeByte(datas, getSequence++);
        }

        currentGroupIndex = GameEventParser.GetStrTypeInt(datas, getSequence++);

        return getSequence;
    }

    private void CreateRaidInfo(int length)
    {
        this.turnValues = new byte[length];
        this.targetTypes = new CombatType[length];
        this.targetSequence = new byte[length];
        this.usingSkills = new byte[length];
    }

    #endregion;
}
