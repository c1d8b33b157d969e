/*
 * Spawns a creature whose data ID is picked at random from a configured list, and it also writes
 * that list to and reads it from the event string format after the base spawning fields.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RandomSpawningAction : SpawningAction { 

	[SerializeField]
	protected List<int> _dataIDs = new List<int>();
	protected List<string> _labelTextList = new List<string>();
	
	protected List<int> dataIDs{get{return _dataIDs;} set{_dataIDs = value;}}
	protected List<string> labelTextList{get{return _labelTextList;} set{_labelTextList = value;}}
	
	protected override void DoSpawn (GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		// With an empty list, dataId is left as it is and the base spawn uses that value.
		if( dataIDs.Count > 0 )
		{
			int	 randIndex	= UnityEngine.Random.Range(0, dataIDs.Count);
			
			dataId	= dataIDs[randIndex];
		}
		
		base.DoSpawn(areaStartPoint, areaEndPoint);
	}
	
	public override string ExtractionSetupDataToStr ()
	{
		string	result	= base.ExtractionSetupDataToStr();
		
		// The layout is the count followed by each ID; for IDs [10, 20] it appends "2", "10",
		// "20". labelTextList is not written.
		result	+= GameEventParser.StrdataSpliter( dataIDs.Count.ToString() );
		
		for( int i = 0; i < dataIDs.Count; i++)
			result	+= GameEventParser.StrdataSpliter( dataIDs[i].ToString() );
		
		return result;
	}
	
	public override int SelfSetupData (params string[] datas)
	{
		int indexOfstring = base.SelfSetupData(datas);
		
		// Reads back in the same order as ExtractionSetupDataToStr, advancing the shared index,
		// and returns the position after the last ID so a subclass can continue from it.
		int	totalDataSize	= GameEventParser.GetStrTypeInt( datas, indexOfstring++ );
		
		dataIDs.Clear();
		
		for( int i = 0; i < totalDataSize; i++)
			dataIDs.Add( GameEventParser.GetStrTypeInt( datas, indexOfstring++ ) );
		
		return indexOfstring;
	}
}
