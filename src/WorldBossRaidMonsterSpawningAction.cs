/*
 * Spawns a world-boss raid monster whose data ID is chosen by the raid's current boss index from a
 * configured list. The spawn is tagged with world-boss AI data, can be told to head for objects
 * tagged "crystal", and can lock the spawned character's rotation. Setup data is written to and
 * read from the event string format in the same order. PreserveLoadingData reports the same ID
 * without spawning.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WorldBossRaidMonsterSpawningAction : SpawningAction
{
	[SerializeField]
	protected List<int> _dataIDs = new List<int>();
	protected List<string> _labelTextList = new List<string>();
	
	protected List<int> dataIDs{get{return _dataIDs;} set{_dataIDs = value;}}
	
	[SerializeField]
	private bool _IsAttackCrystal = false;
	public bool IsAttackCrystal{get{return _IsAttackCrystal;} set{_IsAttackCrystal = value;}}
	
	[SerializeField]
	private bool _IsNotChangeDirection = false;
	public bool IsNotChangeDirection{get{return _IsNotChangeDirection;} set{_IsNotChangeDirection = value;}}
	
	protected List<string> labelTextList{get{return _labelTextList;} set{_labelTextList = value;}}
	
	protected override void DoSpawn (GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		// An empty ID list means nothing is spawned at all.
		if( dataIDs.Count == 0 )
			return;
		
		int currentBossIndex = WorldBossRaidManager.instance.worldBossRaidInfo.bossIndex;
		
		// An out-of-range boss index falls back to the first entry: with IDs [101, 102], index 1
		// gives 102 and index 3 gives 101.
		if( currentBossIndex >= dataIDs.Count )
			dataId = dataIDs[0];
		else 
			dataId	= dataIDs[currentBossIndex];
		
		// A fresh container is built on each spawn so settings from an earlier spawn do not carry
		// over.
		_specialSpawnData = new SpawnContainerAdditionalData(SpawnType.WorldBossRaidType);
		_specialSpawnData.aIStateDataType = new AIStateTypeData();
		
		if( IsAttackCrystal )
			_specialSpawnData.aIStateDataType.moveToTargetTag = "crystal";
		
		base.DoSpawn(areaStartPoint, areaEndPoint);
		// Rotation is locked after the base spawn, since the spawned character only exists then.
		if( IsNotChangeDirection && spawnCharcter != null )
			spawnCharcter.assets.diableRoatate	= true;
	}
	
	public override string ExtractionSetupDataToStr ()
	{
		string	result	= base.ExtractionSetupDataToStr();
		
		result	+= GameEventParser.StrdataSpliter( dataIDs.Count.ToString() );
		
		for( int i = 0; i < dataIDs.Count; i++)
			result	+= GameEventParser.StrdataSpliter( dataIDs[i].ToString() );
		
		// The two flags come after the ID list, so the base fields, count, IDs, crystal flag, and
		// direction flag must be read in this same order.
		result += GameEventParser.StrdataSpliter( IsAttackCrystal.ToString() );
		result += GameEventParser.StrdataSpliter( IsNotChangeDirection.ToString() );
		
		return result;
	}
	
	public override int SelfSetupData (params string[] datas)
	{
		int indexOfstring = base.SelfSetupData(datas);
		
		int	totalDataSize	= GameEventParser.GetStrTypeInt( datas, indexOfstring++ );
		
		dataIDs.Clear();
		
		for( int i = 0; i < totalDataSize; i++)
			dataIDs.Add( GameEventParser.GetStrTypeInt( datas, indexOfstring++ ) );
		
		// A missing or unreadable flag defaults to false.
		IsAttackCrystal	= GameEventParser.GetStrTypeBool( datas, indexOfstring++, false );
		IsNotChangeDirection	= GameEventParser.GetStrTypeBool( datas, indexOfstring++, false );
		
		return indexOfstring;
	}
	
	/// <summary>
	/// Uses the same boss-index selection as DoSpawn, so a caller can learn which ID will be
	/// spawned beforehand; returns -1 when the list is empty.
	/// </summary>
	public int PreserveLoadingData()
	{
		if( dataIDs.Count == 0 )
			return -1;
		
		int retDataID = -1;	
		
		int currentBossIndex = WorldBossRaidManager.instance.worldBossRaidInfo.bossIndex;
		
		if( currentBossIndex >= dataIDs.Count )
			retDataID = dataIDs[0];
		else 
			retDataID	= dataIDs[currentBossIndex];
		
		return retDataID;
	}
}
