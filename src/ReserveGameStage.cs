/*
 * Keeps a process-wide list of prefabs from the previous dungeon and the id of that dungeon.
 * IsPreDungeonCompare tells whether that list can be reused for a dungeon id, and
 * PreserveInstnceCreateAfterDestory instantiates and destroys the prefabs one per call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReserveGameStage
{
	// singleton
	private static readonly ReserveGameStage _instance = new ReserveGameStage();

	public static ReserveGameStage instance
	{
		get { return _instance; }
	}

    List<GameObject> _reserveGosList = new List<GameObject>();		// 파괴된 던전의 예열 오브젝트 목록
    int _despawncount = 0;
    /// <summary>
    /// Set by SetCurrentDungeonInfo; -1 until then.
    /// </summary>
    int _preDungeonId = -1;

	public int despawncount			{	get { return _despawncount;         }}
	public List<GameObject> reserveGosList	{	get { return _reserveGosList;	}}

	// logic method
	public bool IsPreDungeonCompare(int dungeonId, int regionId)
	{
		if (reserveGosList == null) {
			return false;
		}
        if (reserveGosList.Count <= 0)
        {
            return false;
        }
		// These two region ids never reuse the list, whatever the dungeon id.
		if (regionId == 2304 || regionId == 1280)
		{
			return false;
		}
        if (_preDungeonId == dungeonId && reserveGosList.Count > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Records the dungeon and empties the list, so a later IsPreDungeonCompare for any dungeon id
    /// returns false until entries are added again.
    /// </summary>
    public void SetCurrentDungeonInfo(int dungeonId)
    {
        _preDungeonId = dungeonId;
        reserveGosList.Clear();
    }

    /// <summary>
    /// Handles one entry per call and returns true while entries remain: with three entries, calls
    /// return true, true, true, then false.
    /// </summary>
    public bool PreserveInstnceCreateAfterDestory()
    {
        // Resetting here lets the next full pass start again from the first entry.
        if (_despawncount >= reserveGosList.Count)
        {
            _despawncount = 0;
            return false;
        }

        GameObject prefab = reserveGosList[_despawncount++];
        // Null entries still advance the counter.
        if (prefab != null)
        {
            GameObject instnace = Object.Instantiate(prefab) as GameObject;
            instnace.transform.localScale = Vector3.one;
            Object.DestroyImmediate(instnace);
	    }

        return true;
    }
}
