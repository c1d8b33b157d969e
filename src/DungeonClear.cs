/// <summary>
/// Holds one dungeon's clear record, built from one of three server info types, each of which keys
/// it by the dungeon id converted from its code string. The ClearStageInfo form carries a score and
/// grade. The InfinityClear form zeroes both. The DailyCountInfo form carries period, clear and
/// recharge counts. Static dungeon data is looked up on first use.
/// </summary>
public class DungeonClear
{
    private int _dungeonID;
    private LimitCountPeriodType _limitCountPeriod;
    private DungeonData _dungeonData;
    
    public int dungeonScore;
    public int scoreGrade = 4;
    private int _clearCount;
    private int _rechargeClearCount;

    private DungeonClear()
    {
    }

    public DungeonClear(ClearStageInfo info)
    {
        _dungeonID = DataFunc.ConvertHexU32(info.dg_code);
        UpdateDungeonClear(info);
    }

    public DungeonClear(InfinityClear info)
    {
        _dungeonID = DataFunc.ConvertHexU32(info.dg_code);
        UpdateDungeonClear(info);
    }

    public DungeonClear(DailyCountInfo dailyCountInfo)
    {
        _dungeonID = DataFunc.ConvertHexU32(dailyCountInfo.daily_code);
        UpdateDungeonClear(dailyCountInfo);
    }

    public int dungeonID
    {
        get { return _dungeonID; }
    }

    public LimitCountPeriodType limitCountPeriod
    {
        get { return _limitCountPeriod; }
    }

    public DungeonData dungeonData
    {
        get
        {
            // Loaded lazily and kept, so later reads skip DungeonDataManager.GetData.
            if (_dungeonData == null)
            {
                _dungeonData = DungeonDataManager.GetData(_dungeonID);
            }
            return _dungeonData;
        }
    }

    public int clearCount
    {
        get { return _clearCount; }
        set { _clearCount = value; }
    }

    public int maxClearCount
    {
        get { return dungeonData.joinLimit; }
    }

    public int rechargeClearCount
    {
        get { return _rechargeClearCount; }
        set { _rechargeClearCount = value; }
    }

    public void UpdateDungeonClear(ClearStageInfo info)
    {
        dungeonScore = info.score;

        scoreGrade = info.score_type;
    }

    public void UpdateDungeonClear(InfinityClear info)
    {
        // Infinity clears carry no score, so both values are zeroed;
        // DungeonInfinityManager.AddDungeonClear then sets the grade to 1.
        dungeonScore = 0;
        scoreGrade = 0;
    }

    public void UpdateDungeonClear(DailyCountInfo regionClearInfo)
    {
        _limitCountPeriod = regionClearInfo.limit_type;
        clearCount = regionClearInfo.daily_count;
        rechargeClearCount = regionClearInfo.buy_count;
    }

    public bool IsLimitedClearCountDungeon()
    {
        // The dungeon counts as limited only when its joinLimit passes Global.IsValidValue;
        // maxClearCount reads the same field.
        return Global.IsValidValue(dungeonData.joinLimit);
    }
}
