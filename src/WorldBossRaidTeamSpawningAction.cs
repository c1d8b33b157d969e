/*
 * Spawns a member of the player's world-boss raid team onto a tile picked from a configured map
 * area. It also completes once its delay has elapsed. The spawned creature is looked up from the
 * raid team's member slot for the current player sequence and then from the inventory. The spawn
 * is given a unique object name, and the camera optionally moves to it. The configured sequence is
 * written to and read back from the event string format after the base fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossRaidTeamSpawningAction : SpawningAction
{
	[SerializeField]
	protected int		 _spawinsequence;
	
	public InventoryCreatureData	spawnCharacterItem;
	
	public int spawinsequence{get{return _spawinsequence;} set{_spawinsequence = value;}}

	public override void Start ()
	{
		base.Start ();
		// Set after base.Start so the object type is Player whatever the base assigns.
		_objectType = StageObjectType.Player;
	}
	
	protected override void UpdateAction ()
	{
		currentAccumTime	+= Time.deltaTime;
	}
	
	/// <summary>
	/// Completion depends only on the delay; UpdateAction keeps adding frame time until this holds.
	/// </summary>
	protected override bool IsCompletable ()
	{
		return currentAccumTime >= delay;
	}
	
	protected override void DoSpawn (GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		if( areaStartPoint == null || areaEndPoint == null )
			return;
		
		actualSpawnPoint = null;
		
		// A single-tile area uses that tile directly, with no spawnability check.
		if( areaStartPoint == areaEndPoint )
 			actualSpawnPoint = GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];
		else
		{
			// The area is scanned on the start tile's layer only, with bounds normalized, so
			// corners can be given in any order. For example, start (z 2, x 5) and end (z 0, x 3)
			// checks z 0 to 2 and x 3 to 5, which is nine tiles.
			int yIndexOfPoint		= areaStartPoint.indexY;
			int minZIndexOfPoint	= Mathf.Min( areaStartPoint.indexZ, areaEndPoint.indexZ );
			int maxZIndexOfPoint	= Mathf.Max( areaStartPoint.indexZ, areaEndPoint.indexZ );
			int minXIndexOfPoint	= Mathf.Min( areaStartPoint.indexX, areaEndPoint.indexX );
			int maxXIndexOfPoint	= Mathf.Max( areaStartPoint.indexX, areaEndPoint.indexX );
			
			List<GameMapTile> enalbeSpawnPoints = new List<GameMapTile>();
			
			for( int i = minZIndexOfPoint; i <= maxZIndexOfPoint; i++ )
			{
				for( int j = minXIndexOfPoint; j <= maxXIndexOfPoint; j++ )
				{
					if( GameStage.currentMap[yIndexOfPoint, i, j].IsEnableToSpawn() )
						enalbeSpawnPoints.Add( GameStage.currentMap[yIndexOfPoint, i, j] );
				}
			}
			
			if( enalbeSpawnPoints.Count > 0 )
			{
				int randomEnablePointRange	= Random.Range( 0, enalbeSpawnPoints.Count );
				actualSpawnPoint			= enalbeSpawnPoints[randomEnablePointRange];
			}
		}
		
		// No usable tile found means no spawn.
		if( actualSpawnPoint == null )
			return;
		
		// An occupied tile aborts the spawn and shows a HUD message.
		if( actualSpawnPoint.HasCharacterIgnoreItem )
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD("There was one there.");
			return;
		}
				
		// A direction value of 8 is handled as a request for a random direction.
		DirectionType	spawnDirection	= (DirectionType)( direction == 8 ? Random.Range(0, 7) : direction);
		
		// The tag falls back to the configured sequence, which is read before the sequence is
		// replaced by the stage's playerSequence below.
		if( tagname == string.Empty )
			tagname	= spawinsequence.ToString();

		if( GameStage.instance != null )
			spawinsequence	= GameStage.instance.playerSequence;
		
		
		// When EditorSpawn handles the spawn itself, the team lookup below is skipped.
		if( EditorSpawn( spawnDirection ,spawinsequence ))
			return;
		
		InventoryCreatureData	spawnCharacter		= null;
		long 					spawnCharacterIndex	= -1;
		
		spawnCharacterIndex	= WorldBossRaidManager.instance.myTeam.GetMember( WorldBossRaidManager.instance.myTeam.playedTeamIndex, spawinsequence );
		
		// An invalid member index or a missing inventory item leaves the slot unspawned.
		if( Global.IsInvalidValue( spawnCharacterIndex ) )
			return;
		
		spawnCharacter	= InventoryCreatureManager.instance.GetItem( spawnCharacterIndex );
		
		if( spawnCharacter == null )
			return;	
		
		Character postProcessIntruded;
		CreatureOption	creatureOption	= CreatureOptionManager.instance.GetCreatureOption( spawnCharacter.dataId );		
		postProcessIntruded	= GameStage.instance.SpawnObject( _objectType , spawnCharacter.dataId, actualSpawnPoint, spawnDirection, spawnScale, tagname, true, specialSpawnData, spawnCharacter,false, creatureOption.isShowSoulGear ,true);
	
		if ( postProcessIntruded != null && postProcessIntruded.gameObject != null )
		{
			string chrTag = postProcessIntruded.gameObject.name;	
			if ( !string.IsNullOrEmpty( chrTag ) )
			{
				// Appending the stage's running counter and incrementing it gives each spawned
				// member a distinct GameObject name.
				postProcessIntruded.gameObject.name = chrTag + GameStage.instance.membernameindex.ToString();
				GameStage.instance.membernameindex++;					
			}
		}
		
		if( spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject )
			GameCamera.MoveTo( actualSpawnPoint );
			
		else if( spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && cameraPosition )
			GameCamera.MoveTo( cameraPosition );
	}
	
	public override string ExtractionSetupDataToStr ()
	{
		string	result	= base.ExtractionSetupDataToStr();
		
		// Appends the sequence after the base fields; SelfSetupData reads it back at the same
		// position.
		result	+= GameEventParser.StrdataSpliter( spawinsequence.ToString() );		
		
		return result;
	}
	
	public override int SelfSetupData (params string[] datas)
	{
		
		int indexOfstring = base.SelfSetupData(datas);

		spawinsequence			= GameEventParser.GetStrTypeInt( datas, indexOfstring++ );
		
		return 0;
	}
}
