/*
 * Spawns one member of the dimension team onto a tile, either the single start tile or a random
 * spawnable tile inside a rectangle, then moves the camera as configured. The member is picked by
 * sequence number, taken from GameStage's playerSequence when a stage exists. Nothing spawns when
 * that member is missing or has no dimension HP left. Completion only waits for the base delay.
 */
using UnityEngine;

public class DimensionTeamSpawningAction : SpawningAction
{
	[SerializeField]
	protected int _spawinsequence;



	public InventoryCreatureData spawnCharacterItem;

	public int spawinsequence
	{
		get {return _spawinsequence;}
		set
		{
			_spawinsequence = value;
		}
	}

	public override void Start()
	{
		base.Start();
		_objectType = StageObjectType.Player;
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
		if (areaStartPoint == null || areaEndPoint == null) return;

		actualSpawnPoint = null;
		// 크기 1x1(같은 타일)
		if (areaStartPoint == areaEndPoint)
		{
			actualSpawnPoint = GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];
		}
		// 만약 범위로 잡았다면
		else
		{
			// The rectangle lies on the start tile's height level, and its corners may be given in
			// any order. Example: start (z 3, x 5) and end (z 1, x 4) scan z 1 to 3 and x 4 to 5.
			int yIndex = areaStartPoint.indexY;
			int minZIndex = Mathf.Min(areaStartPoint.indexZ, areaEndPoint.indexZ);
			int maxZIndex = Mathf.Max(areaStartPoint.indexZ, areaEndPoint.indexZ);
			int minXIndex = Mathf.Min(areaStartPoint.indexX, areaEndPoint.indexX);
			int maxXIndex = Mathf.Max(areaStartPoint.indexX, areaEndPoint.indexX);
			
			System.Collections.Generic.List<GameMapTile> enableSpawnTiles = new System.Collections.Generic.List<GameMapTile>();
			for ( int zIndex = minZIndex ; zIndex <= maxZIndex ; ++zIndex )
			{	
				for ( int xIndex = minXIndex ; xIndex <= maxXIndex ; ++xIndex )
				{
					if (GameStage.currentMap[yIndex, zIndex, xIndex].IsEnableToSpawn()) enableSpawnTiles.Add(GameStage.currentMap[yIndex, zIndex, xIndex]);
				}
			}

			// If no tile in the rectangle can spawn, actualSpawnPoint stays null and nothing
			// spawns.
			if (enableSpawnTiles.Count > 0)
			{
				int selectedIndex = UnityEngine.Random.Range(0, enableSpawnTiles.Count);
				actualSpawnPoint = enableSpawnTiles[selectedIndex];
			}
		}
		if (actualSpawnPoint == null) return;
		// Random.Range with ints excludes its upper bound, so a random facing runs from North up
		// to but not including Northwest.
		DirectionType directionTo = (DirectionType)(direction == (byte)DirectionType.Random ? UnityEngine.Random.Range((int)DirectionType.North, (int)DirectionType.Northwest) : direction);

		// An empty tag becomes the sequence number as loaded, before it is replaced from
		// playerSequence below; a null tag is left as it is.
		if(tagname == string.Empty)
			tagname = _spawinsequence.ToString();
				
		if(GameStage.instance != null)
			_spawinsequence = GameStage.instance.playerSequence;
		// When EditorSpawn handles the spawn it returns true, and the team data is not used.
		if(EditorSpawn(directionTo, _spawinsequence)) 
			return;	

		InventoryCreatureData spawnCreatureData = DimensionBreakManager.instance.myDimensionTeam.GetCreatureDataAt(_spawinsequence);
		if(spawnCreatureData == null)
		{
			return;
		}

		if(spawnCreatureData.dimensionHp == 0)
		{
			//해당 차원 캐릭터 스폰 불가
			return;
		}

		CreatureOption creatureOption = CreatureOptionManager.instance.GetCreatureOption(spawnCreatureData.dataId);
		GameStage.instance.SpawnObject(_objectType, spawnCreatureData.dataId, actualSpawnPoint, directionTo, spawnScale, tagname, true, specialSpawnData, spawnCreatureData,false,creatureOption.isShowSoulGear, true);
		
		if (spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
		{
			GameCamera.MoveTo(actualSpawnPoint);
			return;
		}

		if (spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile)
		{
			if (cameraPosition)
				GameCamera.MoveTo(cameraPosition);
		}
	}



	public override string ExtractionSetupDataToStr()
	{
		string setupData = base.ExtractionSetupDataToStr();
		
		setupData += GameEventParser.StrdataSpliter(_spawinsequence.ToString()); 
		return setupData;
	}	

	public override int SelfSetupData(params string[] datas)
	{
		int dataCountCheck = base.SelfSetupData(datas);
		_spawinsequence = GameEventParser.GetStrTypeInt(datas, dataCountCheck++);
	
		
		return 0;

	}



}
