/*
 * Holds one inventory creature together with spawn and selection flags for a creature selection
 * list.
 */
using UnityEngine;

public class CreatureSelectSpawnItem
{
	public InventoryCreatureData invendata {get; private set;}
	
	public bool IsSpawn;
	public bool IsSelected;
	
	public CreatureSelectSpawnItem()
	{
	}
	
	public CreatureSelectSpawnItem( InventoryCreatureData data )
	{
		invendata = data;
	}
}
