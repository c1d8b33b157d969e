/*
 * Keeps one region's clear state: its data and total dungeon count are set at construction, and a
 * DailyCountInfo update sets the limit period, clear count and recharge count. The region's useNo
 * is both the maximum clear count and the test for whether clears are limited.
 */
using System.Collections.Generic;


public class RegionClear
{
    private int _regionID;
    private LimitCountPeriodType _limitCountPeriod;
    private RegionData _regionData;
    public List<DungeonData> dungeonList;
    private int _totalDungeonCount;
    private int _clearCount;
    private int _rechargeClearCount;
    public float progressRate;

    public RegionClear(RegionData regionData, int totalDungeonCount)
    {
        _regionID = regionData.regionId;
        _regionData = regionData;
        _totalDungeonCount = totalDungeonCount;
    }

    public int regionID
    {
        get { return _regionID; }
    }

    public LimitCountPeriodType limitCountPeriod
    {
        get { return _limitCountPeriod; }
    }

    public RegionData regionData
    {
        get { return _regionData; }
    }

    public int totalDungeonCount
    {
        get { return _totalDungeonCount; }
    }

    public int clearCount
    {
        get { return _clearCount; }
        set { _clearCount = value; }
    }

    public byte maxClearCount
    {
        get { return _regionData.useNo; }
    }

    public int rechargeClearCount
    {
        get { return _rechargeClearCount; }
        set { _rechargeClearCount = value; }
    }

    public void UpdateRegionClearCount(DailyCountInfo regionClearInfo)
    {
        // Until this runs the period and both counts keep their default values.
        _limitCountPeriod = regionClearInfo.limit_type;
        _clearCount = regionClearInfo.daily_count;
        _rechargeClearCount = regionClearInfo.buy_count;
    }

    public bool IsLimitedClearCountRegion()
    {
        // A region is limited only when useNo passes Global.IsValidValue.
        return Global.IsValidValue(_regionData.useNo);
    }
}
