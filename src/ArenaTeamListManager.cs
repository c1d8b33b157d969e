/*
 * Holds the arena team list, whose rows each pair two creatures under a hero list ID, and answers
 * questions about the current week's pairs. Each static helper first asks ArenaScheduleManager for
 * the hero list of ArcadeDungeonManager's current week, then walks only the rows carrying that ID,
 * in order. GameRule.IsSameCreature decides whether a row slot matches a creature, and
 * InventoryCreatureManager decides whether the player holds one. The table is a Unity
 * ScriptableObject loaded from an asset bundle on first access, with the same GetData and JSON
 * cache helpers as the other table managers.
 */
using UnityEngine;

using CsvHelper;
using CsvHelper.Configuration;

public class ArenaTeamListManager : ScriptableObject
{
	private static ArenaTeamListManager _instance;

	[SerializeField] private ArenaTeamList[] _data = new ArenaTeamList[0];

	// --------------------------------------------------------------------------
	// 유틸리티 함수
	// --------------------------------------------------------------------------
    public static int GetCurrentWeekCount()
    {
        // Counts the rows in the current week's hero list; e.g. rows tagged 3, 3 and 5, with the
        // week mapped to 3, give 2. A week missing from the schedule maps to hero list 0.
        int count = 0;
        int heroNo = ArenaScheduleManager.instance.GetCurrentHeroList(ArcadeDungeonManager.instance.CurrentWeek);
        for(int i = 0; i < instance.data.Length; ++i)
        {
            if (instance.data[i].heroListId != heroNo)
                continue;
            ++count;
        }
        return count;
    }

    public static int GetCurrentWeekDataofIndex(int index , int Target = 0)
    {
        // index counts only filtered rows, so index 1 means the second row of the current hero
        // list, not data[1].
        int count = 0;
        int heroNo = ArenaScheduleManager.instance.GetCurrentHeroList(ArcadeDungeonManager.instance.CurrentWeek);

        for(int i = 0; i < instance.data.Length; ++i)
        {
            if (instance.data[i].heroListId != heroNo)
                continue;

            // The counter advances only past rows that passed the filter, which keeps index
            // aligned with GetCurrentWeekCount: valid indexes run from 0 to count − 1.
            if(count == index)
            {
                // Target 0 returns creature01; any other value returns creature02.
                if (Target == 0)
                    return instance.data[i].creature01;
                else
                    return instance.data[i].creature02;
            }

            ++count;
        }
        // Reached for a negative index, or for one at or beyond the filtered count.
        return -1;
    }

    /// <summary>
    /// Returns the partner of OrgID from the first filtered row holding it in either slot, or -1
    /// when no row of the current list holds it.
    /// </summary>
    public static int GetPair(int OrgID)
    {
        int heroNo = ArenaScheduleManager.instance.GetCurrentHeroList(ArcadeDungeonManager.instance.CurrentWeek);

        for (int i = 0; i < instance.data.Length; ++i)
        {
            if (instance.data[i].heroListId != heroNo)
                continue;

            // creature01 is tested first, so a row holding OrgID in both slots returns creature02.
            if (GameRule.IsSameCreature(instance.data[i].creature01, OrgID))
                return instance.data[i].creature02;
            else if (GameRule.IsSameCreature(instance.data[i].creature02, OrgID))
                return instance.data[i].creature01;
        }

        return -1;
    }

    public static bool HavePair(int OrgID)
    {
        // The pair ID is -1 when OrgID has no partner, and that value still goes to the inventory
        // lookup.
        int CreatureID = GetPair(OrgID);
        return (InventoryCreatureManager.instance.GetItemAsSameCreature(CreatureID) != null);
    }

    public static bool IsCompletePair(int CreatureID)
    {
        // True only when the player holds both the creature and its partner from the current list.
        int PairCreatureID = GetPair(CreatureID);
        return ((InventoryCreatureManager.instance.GetItemAsSameCreature(PairCreatureID) != null) 
            && (InventoryCreatureManager.instance.GetItemAsSameCreature(CreatureID) != null));
    }

    /// <summary>
    /// Like the methods above, this filters rows by the hero list the schedule maps the current
    /// week to.
    /// </summary>
    public static bool IsFirstMember(int CreatureID)
    {
        int heroNo = ArenaScheduleManager.instance.GetCurrentHeroList(ArcadeDungeonManager.instance.CurrentWeek);
        for (int i = 0; i < instance.data.Length; ++i)
        {
            if (instance.data[i].heroListId != heroNo)
                continue;

            // The first filtered row containing the creature decides: true when it sits in
            // creature01, false when it sits in creature02.
            if (GameRule.IsSameCreature(instance.data[i].creature01, CreatureID))
                return true;
            if (GameRule.IsSameCreature(instance.data[i].creature02, CreatureID))
                return false;
        }
        // Also false when no filtered row contains the creature, so false alone doesn't show it is
        // a second member.
        return false; 
    }

    /// <summary>
    /// Decides which pair member counts as primary from ownership: creature01 when owned;
    /// creature02 only when creature01 is not owned and creature02 is. Like IsFirstMember, rows are
    /// filtered by the hero list the schedule maps the current week to.
    /// </summary>
    public static bool isPrimaryCreature(int CreatureID)
    {
        // Looked up once before the loop and reused for every row.
        InventoryCreatureData hasCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(CreatureID);
        int heroNo = ArenaScheduleManager.instance.GetCurrentHeroList(ArcadeDungeonManager.instance.CurrentWeek);

        for (int i = 0; i < instance.data.Length; ++i)
        {
            if (instance.data[i].heroListId != heroNo)
                continue;

            // A creature01 match that the player doesn't own doesn't return, so the scan moves on
            // to later rows.
            if (GameRule.IsSameCreature(instance.data[i].creature01, CreatureID) && hasCreatureData != null)
                return true;
            else if (GameRule.IsSameCreature(instance.data[i].creature02, CreatureID))
            {
                // The partner in creature01 is owned, so it takes priority and this creature is
                // not primary.
                if (InventoryCreatureManager.instance.GetItemAsSameCreature(instance.data[i].creature01) != null)
                    return false;
                else if (hasCreatureData != null)
                    return true;
            }
        }
        // Reached when no row settled the question, including a creature02 match where neither
        // creature is owned.
        return false;
    }

	// --------------------------------------------------------------------------
	// 프로퍼티 함수
	// --------------------------------------------------------------------------
    public ArenaTeamList[] data
	{
		get { return _data; }
	}

    public static ArenaTeamListManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    /// <summary>
    /// Loads once from a fixed asset name; a failed load is retried on the next access.
    /// </summary>
    private static ArenaTeamListManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "arenateamlist_cn");
            _instance = ResourceManager.LoadResourceFromAssetBundle<ArenaTeamListManager>(assetBundleName, "arenateamlist_cn");
        }
        return _instance;
    }

	// --------------------------------------------------------------------------
	// 데이터 함수
	// --------------------------------------------------------------------------
	public static ArenaTeamList GetData(int id)
	{
		// Several rows share a heroListId, and this returns only the first of them, or null.
		foreach(ArenaTeamList data in instance.data)
		{
			if(data.heroListId == id)
				return data;
		}
		return null;
	}
	public static ArenaTeamList GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	// 데이타 값으로 운영 데이터 검색하기
	// fieldNo는 ArenaTeamList에 정의된 인덱스임
	public static ArenaTeamList GetDataWithValue(int fieldNo, object value)
	{
		// Compares string forms of the field picked by fieldNo, an index defined by ArenaTeamList.
		foreach(ArenaTeamList data in instance.data)
		{
			object vf = data.GetValueAtIndex(fieldNo);
			if(vf.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	// 데이타 값으로 운영 데이터 인덱스 검색하기
	// fieldNo는 ArenaTeamList에 정의된 인덱스임
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ArenaTeamList[] ms = instance.data;
		for(int i = 0; i < ms.Length; ++i)
		{
			// Null rows are skipped; the result is an array position, or -1.
			if(ms[i] == null)
				continue;
			object vf = ms[i].GetValueAtIndex(fieldNo);
			if(vf.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	// --------------------------------------------------------------------------
	// 캐쉬 처리
	// --------------------------------------------------------------------------
	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);

		string key = GetCacheFileName();
		ES2.Save(json, key);
	}

	public void LoadDataCache()
	{
		string key = GetCacheFileName();
		// With no saved copy, the asset's rows stay in place.
		if(ES2.Exists(key) == false)
			return;

		string json = ES2.Load<string>(key);
		_data = UtilFunc.JsonDeserialize<ArenaTeamList[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	private string GetCacheFileName()
	{
        // Fixed key used by all three cache methods.
        return string.Format("ArenaTeamList_CN");
	}
}
