/*
 * Spawns one member of the played attack team as a Player through the base spawning action's
 * timer, DoComplete and setup string. It overrides DoSpawn so that the creature comes from
 * AttackTeamManager and the player's inventory instead of a fixed data id. The spawned GameObject
 * is renamed with an increasing stage-wide index. The sequence field is stored after the base
 * fields in the setup string.
 */
using System;
using UnityEngine;

//팀소환. Spawn과 큰 차이는 TeamMamber를 가져오는 부분.
[Serializable]
public class TeamSpawningAction : SpawningAction
{
	/// <summary>
	/// Not assigned anywhere in this class.
	/// </summary>
	public InventoryCreatureData spawnCharacterItem = null;
	
	[SerializeField] protected int _spawinsequence = 0; // 1 ~ 3 .. tutorial scene에 지정된 member 중 어떤 거를 스폰 할지.
	public int spawinsequence
	{
		get 
		{ 
			return _spawinsequence; 
		}
		set 
		{ 
			_spawinsequence = value; 
		}
	}

	// instantiate
	public override void Start()
	{
		base.Start();

		// Runs after base.Start, so the type is forced to Player regardless of what was parsed
		// into objectType.
		_objectType = StageObjectType.Player;
	}

	// 업데이트
	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}
	
	// 완료가능?
	protected override bool IsCompletable()
	{
		return currentAccumTime >= delay;
	}

	protected override void DoSpawn( GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		// Unlike the base class, there is no fallback here: a missing corner means no spawn.
		// DoComplete still passes the spawn point twice when it uses a single tile.
		if( areaStartPoint == null || areaEndPoint == null )
			return;

		actualSpawnPoint = null;

		if(areaStartPoint == areaEndPoint)
		{
			// Takes the tile from the map grid at the start corner's indices rather than using the
			// passed reference.
			actualSpawnPoint = GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];
		}
		else
		{
			int indexY = areaStartPoint.indexY;
			
			int minIndexZ = Mathf.Min(areaStartPoint.indexZ, areaEndPoint.indexZ);
			int maxIndexZ = Mathf.Max(areaStartPoint.indexZ, areaEndPoint.indexZ);
			
			int minIndexX = Mathf.Min(areaStartPoint.indexX, areaEndPoint.indexX);
			int maxIndexX = Mathf.Max(areaStartPoint.indexX, areaEndPoint.indexX);
			
			System.Collections.Generic.List<GameMapTile> enableTileList = new System.Collections.Generic.List<GameMapTile>();
			
			for( int indexZ = minIndexZ; indexZ <= maxIndexZ; ++indexZ )
			{
				for( int indexX = minIndexX; indexX <= maxIndexX; ++indexX )
				{
					if( GameStage.currentMap[indexY, indexZ, indexX].IsEnableToSpawn() )
					{
						enableTileList.Add(GameStage.currentMap[indexY, indexZ, indexX]);
					}
				}
			}
			
			// With no spawnable tile in the rectangle, actualSpawnPoint stays null and the method
			// returns.
			if( enableTileList.Count > 0 )
			{
				int randomIndex = UnityEngine.Random.Range(0, enableTileList.Count);
				actualSpawnPoint = enableTileList[randomIndex];
			}
		}

		if( actualSpawnPoint == null )
			return;

		// 캐릭터가 이미 서있는 경우는 무시한다.
		if( true == actualSpawnPoint.HasCharacterIgnoreItem )
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD( "There was one there." );
			return;
		}

		int directionMax = (int) DirectionType.Max;
		// 랜덤 돌리기
		DirectionType eType = (direction == directionMax) ?  
							(DirectionType) UnityEngine.Random.Range(0, (int)(DirectionType.Max-1) ) : (DirectionType) direction;

		//_____________Line Olympic
		if( tagname == string.Empty )
			tagname = _spawinsequence.ToString();

		// SequenceIndex가 유동적으로 바뀌기 때문에 사용.
		if( GameStage.instance != null )
			_spawinsequence = GameStage.instance.playerSequence;

		if( EditorSpawn( eType, _spawinsequence) )
			return;

		// Looks up the member id by the played team index and the current sequence; an invalid id
		// or a missing inventory item ends the spawn silently.
		long teamId = AttackTeamManager.instance.GetMember(AttackTeamManager.instance.playedTeamIndex, _spawinsequence);

		// AMF로 받아운 값이 초기화일때
		if( Global.IsInvalidValue(teamId) )
		{
			return;
		}
		
		InventoryCreatureData outValue = InventoryCreatureManager.instance.GetItem( teamId );

		if( outValue == null )
			return;

		// 소울기어 보임여부 셋팅.
		CreatureOption option = CreatureOptionManager.instance.GetCreatureOption( outValue.dataId );

		Character character = GameStage.instance.SpawnObject( 
			objectType, outValue.dataId, 
			actualSpawnPoint, eType, 
			spawnScale, tagname, 
			true, specialSpawnData, outValue, false, option.isShowSoulGear, true );

		//__________________________
		//Naming...
		//naming하는데 object가 null 아닌가?
		if(character != null && character.gameObject != null)
		{
			string name = character.gameObject.name;
			if( !(string.IsNullOrEmpty(name) ))
			{
				// Example: a GameObject named "Knight" with membernameindex 2 becomes "Knight2",
				// and the index moves to 3 for the next member.
				character.gameObject.name = name + GameStage.instance.membernameindex;
				GameStage.instance.membernameindex++;
			}
		}


		//___________________________
		// Camera setting
		if( spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject )
		{
			GameCamera.MoveTo( actualSpawnPoint, 0, 0, false );
		}
		else if( spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && (bool) cameraPosition )
		{
			GameCamera.MoveTo( cameraPosition, 0, 0, false );
		}
	}

	public override string ExtractionSetupDataToStr()
    {
		string ExtractionString = base.ExtractionSetupDataToStr();
		// Written after every base field, so it must remain the last entry.
		ExtractionString += GameEventParser.StrdataSpliter(_spawinsequence.ToString());
        return ExtractionString;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int startParseIndex = base.SelfSetupData(datas);
		// Reads the sequence from the index the base parse returned; this override then returns 0
		// instead of the next index.
		_spawinsequence = GameEventParser.GetStrTypeInt(datas, startParseIndex++);

		return 0;
	}
}
