using UnityEngine;

/// <summary>
/// One row of a UIScrollView2: the object made from the list's prefab and the data index it shows.
/// </summary>
public class UIListItem
{
	public GameObject Target;
	public int Index;
}
