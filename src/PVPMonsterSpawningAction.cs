/*
 * Spawns one creature of the opposing PVP team as a stage object when this event action runs.
 * DoSpawn picks a spawn tile from the rectangle between two tiles on the start tile's floor and
 * settles a facing. It then reads the opponent's current sequence from GameStage and fetches that
 * team member from PVPManager. Finally it asks GameStage to spawn the creature and may move the
 * camera. The sequence number is also written to the event setup string after the base class's
 * fields and read back from it.
 */
using UnityEngine;
using System.Collections.Generic;


public class PVPMonsterSpawningAction : SpawningAction 
{
    public int spawinsequence
    {
        get { return _spawinsequence; }
        set { _spawinsequence = value; }
    }

    [SerializeField]
    protected int _spawinsequence = 0;
    public InventoryCreatureData spawnCharacterItem;
    
    public override void Start()
    {
        base.Start();
        // Set after base.Start, so this type is the one SpawnObject later receives.
        _objectType = StageObjectType.PVPMonster;
    }

    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable()
    {
        // The action counts as done once the time accumulated in UpdateAction reaches delay.
        return currentAccumTime >= delay;
    }

    protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
    {
        if (areaStartPoint == null || areaEndPoint == null)
            return;

        actualSpawnPoint = null;
        // A single-tile area uses the map tile at that tile's own indices, without checking
        // IsEnableToSpawn.
        if (areaStartPoint == areaEndPoint)
            actualSpawnPoint = GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];
        else
        {
            // Only the start tile's Y layer is searched. Min and Max let the corners come in any
            // order: corners at (z=5, x=2) and (z=3, x=4) scan z 3..5 and x 2..4, which is nine
            // tiles.
            int y = areaStartPoint.indexY;
            int zMin = Mathf.Min(areaStartPoint.indexZ, areaEndPoint.indexZ);
            int zMax = Mathf.Max(areaStartPoint.indexZ, areaEndPoint.indexZ);
            int xMin = Mathf.Min(areaStartPoint.indexX, areaEndPoint.indexX);
            int xMax = Mathf.Max(areaStartPoint.indexX, areaEndPoint.indexX);

            List<GameMapTile> tileList = new List<GameMapTile>();
            for (int z = zMin; z <= zMax; ++z)
            {
                for (int x = xMin; x <= xMax; ++x)
                {
                    if (GameStage.currentMap[y, z, x].IsEnableToSpawn())
                        tileList.Add(GameStage.currentMap[y, z, x]);
                }
            }

            if (tileList.Count > 0)
            {
                // Unity's int Random.Range excludes the upper bound, so rand is always a valid
                // index from 0 to Count-1.
                int rand = Random.Range(0, tileList.Count);
                actualSpawnPoint = tileList[rand];
            }
        }

        // Reached when no tile in the area allows spawning, and then nothing is spawned.
        if (actualSpawnPoint == null)
            return;

        // A stored direction of None means a random facing drawn from the DirectionType range
        // starting at Northeast. Any other value is used as given.
        DirectionType spawnDirection = (direction == (int)DirectionType.None) ? (DirectionType)Random.Range((int)DirectionType.Northeast, (int)DirectionType.Northwest) : (DirectionType)direction;
        if(tagname == string.Empty)
            tagname = _spawinsequence.ToString();


        // When a stage exists, its opponent sequence replaces the serialized or parsed value and
        // selects which opponent team member spawns.
        if(GameStage.instance != null)
            _spawinsequence = GameStage.instance.opponentSequence;
       

        // When EditorSpawn reports that it handled the spawn, the PVP team lookup is skipped.
        if (EditorSpawn(spawnDirection, _spawinsequence))
            return;

        InventoryCreatureData creatureData = PVPManager.instance.oppPVPTeam.GetCreatureDataAt(_spawinsequence);

        if (creatureData == null)
            return;

        // Opponent creatures get all three soul gear flags set to true, while the player team
        // reads these flags from its creature options.
        bool[] isShowSoulGear = new bool[3] { true, true, true};

        GameStage.instance.SpawnObject(_objectType, creatureData.dataId, actualSpawnPoint, spawnDirection, spawnScale, tagname, true, specialSpawnData, creatureData, false,isShowSoulGear,true);

        if (spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
            GameCamera.MoveTo(actualSpawnPoint, 0f, 0f, false);
        else if (spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && cameraPosition)
            GameCamera.MoveTo(cameraPosition, 0f, 0f, false);
    }

    public override string ExtractionSetupDataToStr()
    {
        string totalStrData = base.ExtractionSetupDataToStr();
        // Appended after the base fields, and SelfSetupData reads it back at the index the base
        // returns.
        totalStrData += GameEventParser.StrdataSpliter(_spawinsequence.ToString());

        return totalStrData;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int index = base.SelfSetupData(datas);
        _spawinsequence = GameEventParser.GetStrTypeInt(datas, index++);
        return 0;
    }
}
