/*
 * Keeps infinity dungeon rankings for three level types, each a list of rank entries. Each entry
 * is built from a server rank record. It copies the user's name, level and rank, and when a hired
 * soldier is present it builds a display creature with its costume and soul gears. The manager
 * caps each list at 200 entries, finds entries by user id or index, and sorts a list by ascending
 * rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class DungeonInfinityRankInfo : GameUserInfo
{
    private int _rank;
    private DateTime _regTime;

    public DungeonInfinityRankInfo(InfinityRankInfo rawRankInfo)
    {
        _userId = rawRankInfo.friend_idx;
        Update(rawRankInfo);
    }

    public int rank
    {
        get { return _rank; }
    }

    public DateTime regTime
    {
        get { return _regTime; }
    }

    public void Update(InfinityRankInfo rawRankInfo)
    {
        _nickName = rawRankInfo.friend_nick;
        _lordLevel = rawRankInfo.lord_level;
        _userId = rawRankInfo.friend_idx;
        // Reset first so a record without a hired soldier leaves no creature from an earlier
        // update.
        _firstCreatureData = null;

        //GuildId만 지정하지 않는다

        bool wellFormedInfinityDungeon = (rawRankInfo.hired_soldier != null && string.IsNullOrEmpty(rawRankInfo.hired_soldier.crs_code) == false);
        if (wellFormedInfinityDungeon == true)
        {
            CreatureInfo creatureInfo = new CreatureInfo();
            // Each built creature gets a new instance id, zero experience, passive level 1 and
            // mastery 1.0.
            creatureInfo.crs_idx = GameRule.instance.GenerateInstanceID();
            creatureInfo.crs_code = rawRankInfo.hired_soldier.crs_code;
            creatureInfo.crs_level = rawRankInfo.hired_soldier.crs_level;
            creatureInfo.experience = 0;
            creatureInfo.grade = rawRankInfo.hired_soldier.grade;
            creatureInfo.passive_level = (byte)1;
            creatureInfo.mastery = 1.0f;
            _firstCreatureData = new InventoryCreatureData(creatureInfo, LordType.User);

            if (Global.IsValidValue(rawRankInfo.hired_soldier.costume_code) == true)
            {
                // This writes the new instance id back into the incoming record, so the caller's
                // data changes too.
                rawRankInfo.hired_soldier.crs_idx = creatureInfo.crs_idx;

                CostumeInfo costumeInfo = new CostumeInfo();
                costumeInfo.costume_code = rawRankInfo.hired_soldier.costume_code;
                costumeInfo.crs_idx = rawRankInfo.friend_idx;
                costumeInfo.costume_idx = -1;
                _firstCreatureData.SetCostome(new InventoryCostumeData(costumeInfo), true);
            }

            if (rawRankInfo.hired_soldier.soulgear_codes != null)
            {
                for (int i = 0; i < rawRankInfo.hired_soldier.soulgear_codes.Count; i++)
                {
                    SoulGearInfo soulGearInfo = new SoulGearInfo();
                    soulGearInfo.sg_idx = GameRule.instance.GenerateInstanceID();
                    soulGearInfo.crs_idx = rawRankInfo.friend_idx;
                    soulGearInfo.sg_code = rawRankInfo.hired_soldier.soulgear_codes[i];
                    // Each soul gear code gets its own generated instance id.
                    _firstCreatureData.SetSoulGear(new InventorySoulGearData(soulGearInfo, false), false);
                }
            }
        }

        _rank = rawRankInfo.rank;
        _regTime = rawRankInfo.reg_date;
    }

    public void UpdateRankOnly(int rank)
    {
        _rank = rank;
    }
}

public class DungeonInfinityRankingManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the level type cast to int; three slots exist.
    /// </summary>
    private System.Collections.Generic.List<DungeonInfinityRankInfo>[] _userRanks = new List<DungeonInfinityRankInfo>[3];

    public long currentVisitLordID = -1;
    public int currentRegionID = -1;

    private DungeonInfinityRankingManager()
    {
        for (int i = 0; i < _userRanks.Length; i++)
        {
            _userRanks[i] = new List<DungeonInfinityRankInfo>();
        }
    }

    private static readonly DungeonInfinityRankingManager _instance = new DungeonInfinityRankingManager();

    public static DungeonInfinityRankingManager instance
    {
        get { return _instance; }
    }

    public void Clear()
    {
        foreach (var curRankList in _userRanks)
        {
            curRankList.Clear();
        }
    }

    public void Clear(DungeonInfinityLevelType levelType)
    {
        // Levels outside the three slots are ignored.
        if (_userRanks.Length <= (int)levelType)
            return;

        _userRanks[(int)levelType].Clear();
    }


    public void AddUserRankInfo(DungeonInfinityLevelType levelType, DungeonInfinityRankInfo userRankInfo)
    {
        if (userRankInfo == null)
            return;

        // Entries past 200 per level are dropped silently.
        if (_userRanks[(int)levelType].Count >= 200)
            return;

        _userRanks[(int)levelType].Add(userRankInfo);
    }

    public DungeonInfinityRankInfo GetUserRankInfo(DungeonInfinityLevelType levelType, long userId)
    {
        if (Global.IsInvalidValue(userId))
            return null;

        DungeonInfinityRankInfo userRankInfo = _userRanks[(int)levelType].Find(delegate (DungeonInfinityRankInfo e)
        {
            // Returns the first entry with this user id, or null.
            return e.userId == userId;
        });

        return userRankInfo;
    }

    // 0base index
    public DungeonInfinityRankInfo GetUserRankInfoAt(DungeonInfinityLevelType levelType, int index)
    {
        if (index < 0 || index >= _userRanks[(int)levelType].Count)
            return null;

        return _userRanks[(int)levelType][index];
    }

    public int GetCount(DungeonInfinityLevelType levelType)
    {
        int intLevelType = (int)levelType;
        if (intLevelType < 0 || _userRanks.Length <= intLevelType)
            return 0;

        return _userRanks[intLevelType].Count;
    }

    public void SortAndSCR(DungeonInfinityLevelType rankType)
    {
        List<DungeonInfinityRankInfo> curRankList = _userRanks[(int)rankType];

        curRankList.Sort(delegate (DungeonInfinityRankInfo e1, DungeonInfinityRankInfo e2)
        {
            // Ascending rank puts rank 1 first; ties compare as 0 and may come out in either
            // order.
            int comparisonResult = e1.rank == e2.rank ? 0 : e1.rank > e2.rank ? 1 : -1;

            return comparisonResult;
        });
    }
}
