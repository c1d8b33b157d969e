/*
 * Builds, from the creature data table, a singleton list of creature kinds that belong to the
 * Player group and are not hidden, one per numbering, and looks them up by numbering or list
 * position. Create appends without clearing, so Clear has to run first for a fresh build. A second
 * Create on its own adds nothing already present, because of the numbering check.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

/// <summary>
/// Pairs a numbering with the first creature data row found for it.
/// </summary>
public class CreatureKind
{
    public int      numbering;
    public CreatureData creatureData;
	public CreatureKind(int _numbering, CreatureData _creautreData)
	{
		numbering       = _numbering;
		creatureData    = _creautreData;
	}
}


public class CreatureKindManager
{
	
	CreatureKindManager()
	{

    }

	static readonly CreatureKindManager	_instance = new CreatureKindManager();
	
	public  List<CreatureKind>        playerCreatureKindContainer = new List<CreatureKind>();
	
	public  int maxCount { get { return playerCreatureKindContainer.Count; } }

	public static CreatureKindManager instance
	{
		get
		{
			return _instance;
		}
	}	

	public void  Clear()
	{
		playerCreatureKindContainer.Clear();
	}
	
	public void  Create()
	{
		for(int i = 0; i < CreatureDataManager.instance.data.Length; i++)
		{
			CreatureData _data = CreatureDataManager.instance.data[i];
			
			GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering(_data.creatureId);
			
			if(numberingInfo.CreatureGroupType != CreatureGroupType.Player)
				continue;
				
			if (GameRule.isHideCreature(_data.creatureId) == true)
				continue;
				
			// Skips a numbering that is already present, so the earliest matching data row wins.
			if(GetCreatureKind(numberingInfo.numbering) != null)
				continue;
			
			CreatureKind _kind = new CreatureKind(numberingInfo.numbering, _data);
			
			playerCreatureKindContainer.Add(_kind);
		}
	}
	
	public CreatureKind     GetCreatureKind(int numbering)
	{
		for(int i = 0; i < playerCreatureKindContainer.Count; i++)
		{
			CreatureKind _kind = playerCreatureKindContainer[i];

			if(_kind.numbering == numbering)
				return _kind;
		}
		
		return null;
	}
	
	public CreatureKind     GetCreatureKindAtIndex(int index)
	{
		// An index at or past the count returns null instead of throwing.
		if(playerCreatureKindContainer.Count <= index)
			return null;
		
		return playerCreatureKindContainer[index];
	}
}
