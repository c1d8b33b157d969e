/*
 * Respawns a world-boss raid monster at the tile where a recorded character died, after a delay,
 * and holds completion until a gauge directing sequence finishes. SetDyingPoint stores the
 * position, facing, rotation lock, and a ResurrectionRaidData snapshot. UpdateAction counts the
 * delay, and IsCompletable spawns once when the delay ends and starts a CreatureGaugeDirecting
 * object. The action completes when that object reports back. DoComplete resets everything and
 * clears the member end-turn wait.
 */
using UnityEngine;

public class ResurrectionRaidData
{
	public int					monsterId;
	public float				spawnscale;
	public string				tagname;
	public SpawnContainerAdditionalData		specialSpawnData;
	
	public ResurrectionRaidData()
	{
		
	}
	
	/// <summary>
	/// Copies the identifying spawn values so the monster can be recreated after the original
	/// character is gone.
	/// </summary>
	public ResurrectionRaidData( Character chr )
	{
		monsterId	= chr.data.id;
		spawnscale	= chr.spawningScale;
		tagname		= chr.gametag.tagName;
		specialSpawnData	= chr.specialspawn; 
	}
}

public class WorldBossRaidResurrectionAction : EventAction
{
	private ResurrectionRaidData			resurrectionData;
	
	private GameMapTile					_dyingSpawonPoint;
	
	private DirectionType 	_dytingDirection;
		
	private	bool						diableRoatate = false;
	
	bool						IsTimeComplete = false;
	bool						IsDoSpawnComplete = false;
	bool						IsGaugeDirectingComplete = false;
	
	private	CreatureGaugeDirecting		gaugeDirectingComponent;
	
	private	Character					spawnCharacter;
	
	private GameMapTile dyingSpawonPoint{get{return _dyingSpawonPoint;} set{_dyingSpawonPoint = value;}}
	private DirectionType dyingDirection{get{return _dytingDirection;} set{_dytingDirection = value;}}
	
	
	public WorldBossRaidResurrectionAction ()
		:base()
	{
		_dyingSpawonPoint	= null;
		_dytingDirection	= DirectionType.Back;
	}
	
	public override void Start ()
	{
		base.Start ();	
	}
	
	/// <summary>
	/// Time accumulates only until the delay is reached; after that the flag stays set until
	/// DoComplete resets it.
	/// </summary>
	protected override void UpdateAction ()
	{
		if( !IsTimeComplete )
		{
			currentAccumTime	+= Time.deltaTime;
			
			if( currentAccumTime >= delay )
				IsTimeComplete = true;
		}
	}
	
	protected override bool IsCompletable ()
	{
		// With no recorded dying point there is nothing to resurrect, so the action completes
		// immediately.
		if( dyingSpawonPoint == null )
			return true;

		if( IsGaugeDirectingComplete)
			return true;

		if( !IsTimeComplete )
			return false;

		// IsDoSpawnComplete is set before spawning so later polls do not spawn again while the
		// directing runs.
		if( IsTimeComplete && !IsDoSpawnComplete)
		{				
			IsDoSpawnComplete = true;
			
			DowSpawn(dyingSpawonPoint, dyingDirection);
			
			var directingObj					= new GameObject("Directing Gague");
			gaugeDirectingComponent				= directingObj.AddComponent<CreatureGaugeDirecting>();
			// Completion now waits on this callback, which sets IsGaugeDirectingComplete.
			gaugeDirectingComponent.OnEventDirectingComplete	+= OnDirectingCompleteEvent;
			gaugeDirectingComponent.PlayDirectingGaugeEvent( spawnCharacter );
		}
		
		return false;
	}
	
	private bool DowSpawn( GameMapTile spawnPoint, DirectionType spawnDirection )
	{
		spawnCharacter = null;
		
		if( resurrectionData == null)
			return false;
		
		spawnCharacter	= GameStage.instance.SpawnObject( StageObjectType.Monster, resurrectionData.monsterId, spawnPoint, spawnDirection, resurrectionData.spawnscale, resurrectionData.tagname, true, resurrectionData.specialSpawnData );
		
		// Restores the rotation lock recorded from the dying character.
		spawnCharacter.assets.diableRoatate	= diableRoatate;
		
		GameCamera.MoveTo( spawnPoint );
		
		// Spawns that happen once the game has started go through the stage's intruded-object
		// post-processing.
		if( GameStage.instance.isStartGame )
		{
			Character postProcCharacter = (Character)spawnCharacter;
			if( postProcCharacter != null )
				GameStage.instance.PostProcessIntrudedSpawnObject(postProcCharacter); 
		}
		
		int	directingStringid	= 151940;
		DirectingEffectStringGUI(directingStringid, spawnCharacter.creatureName);	
		
		return true;
	}
	
	/// <summary>
	/// Clears all per-run state so the action can be reused. Destroying the directing object also
	/// stops its coroutine, and undoing UndoMemberEndTurnForEvent releases that member-turn wait in
	/// TurnController.
	/// </summary>
	protected override void DoComplete ()
	{
		IsTimeComplete = false;
		IsDoSpawnComplete = false;
		IsGaugeDirectingComplete = false;
		
		spawnCharacter = null;
		
		currentAccumTime = 0;
		
		if( gaugeDirectingComponent != null )
		{
			UtilFunc.Destroy(gaugeDirectingComponent.gameObject);
		}
		
		resurrectionData	= null;
		dyingSpawonPoint	= null;
		
		GameStage.instance.turnController.SetTurnControl( TurnControlState.UndoMemberEndTurnForEvent );
	}
	
	void DirectingEffectStringGUI(int stringdataid, string monstername)
	{
		WidgetGUIPrefabs widgetprefabs = GUIManager.instance.GetWindow ( WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		
		EffectStringBossDirectingGUI effectStringGUI = Object.Instantiate( widgetprefabs.effectBossDirectingGUI) as EffectStringBossDirectingGUI;
		
		GUIManager.instance.uiGameGUI.AttachEffectStringPopoupManagerPanel( effectStringGUI.transform );		
		
		// A null or empty name is shown as the literal text "Empty".
		if(  string.IsNullOrEmpty( monstername ) )	
			effectStringGUI.UpdateData( stringdataid, "Empty");
		else
			effectStringGUI.UpdateData( stringdataid, monstername );		
	}
	
	void SetupCameraSize(float cameraScale)
	{
		GameCamera.instance.UpdateCameraOrthoSizeScale( cameraScale );
	}
	
	public void SetDyingPoint( Character dyingCharacter )
	{
		// Null, dropped-out, or destroyed characters are ignored and the earlier recorded state is
		// kept.
		if( dyingCharacter != null && !dyingCharacter.DropOut && !dyingCharacter.IsDestroyed() )
		{
			dyingSpawonPoint	= dyingCharacter.assets.tile;
			dyingDirection		= dyingCharacter.assets.direction;
			diableRoatate		= dyingCharacter.assets.diableRoatate;
			
			resurrectionData	= new ResurrectionRaidData( dyingCharacter );
			
			resurrectionData.monsterId	= dyingCharacter.data.id;
			resurrectionData.spawnscale	= dyingCharacter.spawningScale;
		}
	}
	
	private void OnDirectingCompleteEvent( bool IsDirectCompleted )
	{
		// Unsubscribes first so the directing object holds no reference back to this action.
		gaugeDirectingComponent.OnEventDirectingComplete -= OnDirectingCompleteEvent;
		
		IsGaugeDirectingComplete = IsDirectCompleted;
	}
	
	public override string ExtractionSetupDataToStr ()
	{
		string	result	= base.ExtractionSetupDataToStr();
		
		return result;
	}
	
	public override int SelfSetupData (params string[] datas)
	{
		int indexOfstring = base.SelfSetupData(datas);
		
		return indexOfstring;
	}
	
	public override void OnSkipEventScript ()
	{
		// DoComplete runs only if the action has not already completed and no end-game event is
		// active; the component is marked complete and destroyed either way.
		if( excutionMode != EventAction.ExcutionMode.Completion && !GameStage.instance.isEndGameEventActive )
			DoComplete();

		excutionMode = EventAction.ExcutionMode.Completion;	
		
		UtilFunc.Destroy( this );
	}
}
