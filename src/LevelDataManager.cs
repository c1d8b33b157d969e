/*
 * Converts accumulated experience into levels using six level tables, one per rebirth count,
 * scaled by a growth-type factor. LevelData is a plain copy of one row's level, its per-level
 * requirement and its cumulative total. LevelTableManager's static methods pick the table from
 * rebirthCount, where 0 to 5 map to LevelTable1 through LevelTable6, and multiply by
 * GrowthTypeFactor. They then either scan the rows for the first cumulative total the experience
 * fits under, or read a row directly, treating row index level - 1 as that level.
 * GetPredictionLevel and GetLevelAfterRebirth build on GetMaxExpAtLevel and GetLevelData to
 * forecast the level after an experience gain.
 */
using UnityEngine;

/// <summary>
/// Each table-row constructor copies level, need and total unscaled. Given null, all three fields
/// stay at zero.
/// </summary>
public class LevelData
{
    public int level;
    public int needEXP;
    public int totalEXP;

    public LevelData()
    {

    }

    public LevelData(LevelTable1 data)
    {
        if (data == null)
            return;

        level = data.level;
        needEXP = data.needExp;
        totalEXP = data.totalExp;
    }

    public LevelData(LevelTable2 data)
    {
        if (data == null)
            return;

        level = data.level;
        needEXP = data.needExp;
        totalEXP = data.totalExp;
    }

    public LevelData(LevelTable3 data)
    {
        if (data == null)
            return;

        level = data.level;
        needEXP = data.needExp;
        totalEXP = data.totalExp;
    }

    public LevelData(LevelTable4 data)
    {
        if (data == null)
            return;

        level = data.level;
        needEXP = data.needExp;
        totalEXP = data.totalExp;
    }

    public LevelData(LevelTable5 data)
    {
        if (data == null)
            return;

        level = data.level;
        needEXP = data.needExp;
        totalEXP = data.totalExp;
    }

    public LevelData(LevelTable6 data)
    {
        if (data == null)
            return;

        level = data.level;
        needEXP = data.needExp;
        totalEXP = data.totalExp;
    }
}

public class LevelTableManager
{
    private LevelTableManager()
    {
    }

    /// <summary>
    /// Indexed by the index EnumFunctions gives for a GrowthType, so that index must be 0, 1 or 2.
    /// The literals are float values widened to double, so 1.2f is stored as 1.2000000476837158
    /// rather than exactly 1.2.
    /// </summary>
    public static readonly double[] GrowthTypeFactor = { 1.2f, 1.0f, 0.8f };

    /// <summary>
    /// Scans the rebirth's table in stored order and returns the first row whose scaled cumulative
    /// total is at least curEXP, with need and total scaled and truncated to int. Example: with
    /// factor 0.8 and rows totalling 100 and 250, curEXP 80 picks the first row and curEXP 81 picks
    /// the second. Returns null for rebirthCount outside 0 to 5, or when curEXP exceeds every row.
    /// </summary>
    public static LevelData GetLevelData(int rebirthCount, int curEXP, GrowthType growthType)
    {
        int index = EnumFunctions.instance.GetIndex(growthType);
        switch (rebirthCount)
        {
            case 0:
                foreach (LevelTable1 it in LevelTable1Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                    {
                        return new LevelData() { level = it.level, needEXP = (int)(it.needExp * GrowthTypeFactor[index]), totalEXP = (int)(it.totalExp * GrowthTypeFactor[index]) };
                    }
                }
                break;

            case 1:
                foreach (LevelTable2 it in LevelTable2Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                    {
                        return new LevelData() { level = it.level, needEXP = (int)(it.needExp * GrowthTypeFactor[index]), totalEXP = (int)(it.totalExp * GrowthTypeFactor[index]) };
                    }
                }
                break;

            case 2:
                foreach (LevelTable3 it in LevelTable3Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                    {
                        return new LevelData() { level = it.level, needEXP = (int)(it.needExp * GrowthTypeFactor[index]), totalEXP = (int)(it.totalExp * GrowthTypeFactor[index]) };
                    }
                }
                break;

            case 3:
                foreach (LevelTable4 it in LevelTable4Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                    {
                        return new LevelData() { level = it.level, needEXP = (int)(it.needExp * GrowthTypeFactor[index]), totalEXP = (int)(it.totalExp * GrowthTypeFactor[index]) };
                    }
                }
                break;

            case 4:
                foreach (LevelTable5 it in LevelTable5Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                    {
                        return new LevelData() { level = it.level, needEXP = (int)(it.needExp * GrowthTypeFactor[index]), totalEXP = (int)(it.totalExp * GrowthTypeFactor[index]) };
                    }
                }
                break;

            case 5:
                foreach (LevelTable6 it in LevelTable6Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                    {
                        return new LevelData() { level = it.level, needEXP = (int)(it.needExp * GrowthTypeFactor[index]), totalEXP = (int)(it.totalExp * GrowthTypeFactor[index]) };
                    }
                }
                break;

            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// Reads row level - 2, which is the row before the given level's row; level 5, for example,
    /// reads row 3. It returns that row's scaled cumulative total. The result is 0 for level 1 or
    /// below, for a level past the table, and for rebirthCount outside 0 to 5.
    /// </summary>
    public static int GetBeforeLevelEXP(int rebirthCount, int level, GrowthType growthType)
    {
        int index = EnumFunctions.instance.GetIndex(growthType);
        int totalExp = 0;
        switch (rebirthCount)
        {
            case 0:
                LevelTable1 levelTable1 = LevelTable1Manager.GetDataAtIndex(level - 2 );
                if (levelTable1 != null)
                    totalExp = (int)(levelTable1.totalExp * GrowthTypeFactor[index]);
                break;
            case 1:
                LevelTable2 levelTable2 = LevelTable2Manager.GetDataAtIndex(level - 2 );
                if (levelTable2 != null)
                    totalExp = (int)(levelTable2.totalExp * GrowthTypeFactor[index]);
                break;
            case 2:
                LevelTable3 levelTable3 = LevelTable3Manager.GetDataAtIndex(level - 2 );
                if (levelTable3 != null)
                    totalExp = (int)(levelTable3.totalExp * GrowthTypeFactor[index]);
                break;
            case 3:
                LevelTable4 levelTable4 = LevelTable4Manager.GetDataAtIndex(level - 2 );
                if (levelTable4 != null && levelTable4 != null)
                    totalExp = (int)(levelTable4.totalExp * GrowthTypeFactor[index]);
                break;
            case 4:
                LevelTable5 levelTable5 = LevelTable5Manager.GetDataAtIndex(level - 2 );
                if (levelTable5 != null)
                    totalExp = (int)(levelTable5.totalExp * GrowthTypeFactor[index]);
                break;
            case 5:
                LevelTable6 levelTable6 = LevelTable6Manager.GetDataAtIndex(level - 2 );
                if (levelTable6 != null)
                    totalExp = (int)(levelTable6.totalExp * GrowthTypeFactor[index]);
                break;
            default:
                break;
        }
        return totalExp;
    }

    /// <summary>
    /// Works in integers: the factor is multiplied by 10 and truncated to 12, 10 or 8. Each row
    /// value is multiplied by that number and divided by 10. Example: needExp 105 gives 126 at
    /// factor 12 and 84 at factor 8.
    /// </summary>
    public static int GetMaxExpAtLevel(int rebirthCount, int level, GrowthType growthType, out int needExp)
    {
        int maxGrowthTypeFactor = 10;
        int growthTypeFactor = (int)(GrowthTypeFactor[EnumFunctions.instance.GetIndex(growthType)] * maxGrowthTypeFactor);

        int totalExp = 0;

        LevelData data = null;
        switch (rebirthCount)
        {
            case 0:
                LevelTable1 levelTable1 = LevelTable1Manager.GetDataAtIndex(level - 1);
                if (levelTable1 != null)
                    data = new LevelData(levelTable1);
                break;

            case 1:
                LevelTable2 levelTable2 = LevelTable2Manager.GetDataAtIndex(level - 1);
                if (levelTable2 != null)
                    data = new LevelData(levelTable2);
                break;

            case 2:
                LevelTable3 levelTable3 = LevelTable3Manager.GetDataAtIndex(level - 1);
                if (levelTable3 != null)
                    data = new LevelData(levelTable3);
                break;

            case 3:
                LevelTable4 levelTable4 = LevelTable4Manager.GetDataAtIndex(level - 1);
                if (levelTable4 != null)
                    data = new LevelData(levelTable4);
                break;

            case 4:
                LevelTable5 levelTable5 = LevelTable5Manager.GetDataAtIndex(level - 1);
                if (levelTable5 != null)
                    data = new LevelData(levelTable5);
                break;

            case 5:
                LevelTable6 levelTable6 = LevelTable6Manager.GetDataAtIndex(level - 1);
                if (levelTable6 != null)
                    data = new LevelData(levelTable6);
                break;
        }

        // Both outputs are 0 when the rebirth count or level has no row.
        if (data == null)
        {
            needExp = 0;
            return 0;
        }

        // 必要経験値は全部修正する.
        if (data.needEXP == 0) 
        {
            needExp = 0;
        }
        else
        {
            // The product is computed as an int, so row values above int.MaxValue / 12 overflow
            // before the division.
            needExp = (int)(data.needEXP * growthTypeFactor / maxGrowthTypeFactor);
        }

        if (data.totalEXP == 0) { totalExp = 0; }
        else { totalExp = (int)(data.totalEXP * growthTypeFactor / maxGrowthTypeFactor); }

        return totalExp;
    }

    /// <summary>
    /// Walks levels upward from 1, comparing exp plus getExp with each level's scaled cumulative
    /// total, and stops at the first level whose total is still above that amount. Example: with
    /// totals 100, 250 and 450 and a combined exp of 300, the walk passes levels 1 and 2 and stops
    /// at 3. The loop runs at most the rebirth's max level times, and the result is capped at that
    /// max.
    /// </summary>
    public static int GetPredictionLevel(InventoryCreatureData invenCreatureData, int getExp)
    {
        int curTotalExp = invenCreatureData.exp + getExp;

        byte curLevel = 1;

        int totalLevelCount = GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount, invenCreatureData);
        for (int i = 0; i < totalLevelCount; i++)
        {
            int needExp = 0;
            int totalExp = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, curLevel, invenCreatureData.growthType, out needExp);

            // 유효하지 않으면 전 레벨.
            if (Global.IsInvalidValue(totalExp) == true)
            {
                curLevel--;
                break;
            }

            if (curTotalExp < totalExp)
                break;

            curLevel++;
        }

        return Mathf.Min(curLevel, GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount, invenCreatureData));
    }

    public static LevelData GetLevelAfterRebirth(InventoryCreatureData inventoryCreatureData, int getExp, out int afterEXP)
    {
        // 환생 후 레벨까지 올렸을 때의 유효값이 있으면, 바로 다음 환생의 레벨을 리턴 합니다.
        int curLevel = GameRule.GetMaxLevelAsRebirth(inventoryCreatureData.rebirthCount, inventoryCreatureData);

        int needExp = 0;
        // This is the cumulative total at the rebirth's max level. Only experience beyond it
        // carries into the next rebirth.
        int totalExp = GetMaxExpAtLevel(inventoryCreatureData.rebirthCount, curLevel, inventoryCreatureData.growthType, out needExp);
        afterEXP = 0;
        // When the experience is not enough to pass the max level, the method returns null with
        // afterEXP left at 0.
        if (totalExp > inventoryCreatureData.exp + getExp)
            return null;

        // Example: a cap total of 1000, current exp of 900 and getExp of 250 give afterEXP 150,
        // which is looked up in the rebirthCount + 1 table. From rebirth 5 that lookup returns
        // null.
        afterEXP = inventoryCreatureData.exp + getExp - totalExp;

        return GetLevelData(inventoryCreatureData.rebirthCount + 1, afterEXP, inventoryCreatureData.growthType);
    }

    /// <summary>
    /// Runs the same scan as GetLevelData but returns only the level. When curEXP exceeds every
    /// row, or rebirthCount is outside 0 to 5, it falls back to GameRule's max level for the
    /// rebirth, called with null creature data.
    /// </summary>
    public static int GetExpectedLevel(int rebirthCount, int curEXP, GrowthType growthType)
    {
        int index = EnumFunctions.instance.GetIndex(growthType);
        switch (rebirthCount)
        {
            case 0:
                foreach (LevelTable1 it in LevelTable1Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return it.level;
                }
                break;

            case 1:
                foreach (LevelTable2 it in LevelTable2Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return it.level;
                }
                break;

            case 2:
                foreach (LevelTable3 it in LevelTable3Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return it.level;
                }
                break;

            case 3:
                foreach (LevelTable4 it in LevelTable4Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return it.level;
                }
                break;

            case 4:
                foreach (LevelTable5 it in LevelTable5Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return it.level;
                }
                break;

            case 5:
                foreach (LevelTable6 it in LevelTable6Manager.instance.data)
                {
                    if (it.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return it.level;
                }
                break;
        }

        return GameRule.GetMaxLevelAsRebirth(rebirthCount, null);
    }

    /// <summary>
    /// Reads the last row of the rebirth's table, so the table must not be empty. totalEXP is that
    /// row's cumulative total minus its own requirement, scaled; for example, total 5000, need 800
    /// and factor 1.0 give 4200. Returns -1 with totalEXP 0 for rebirthCount outside 0 to 5.
    /// </summary>
    public static int GetMaxLevel(int rebirthCount, GrowthType growthType, out int totalEXP)
    {
        int index = EnumFunctions.instance.GetIndex(growthType);
        switch (rebirthCount)
        {
            case 0:
                {
                    int length = LevelTable1Manager.instance.data.Length;
                    LevelTable1 maxLevel = LevelTable1Manager.instance.data[length - 1];
                    totalEXP = (int)((maxLevel.totalExp - maxLevel.needExp) * GrowthTypeFactor[index]);
                    return maxLevel.level;
                }
            case 1:
                {
                    int length = LevelTable2Manager.instance.data.Length;
                    LevelTable2 maxLevel = LevelTable2Manager.instance.data[length - 1];
                    totalEXP = (int)((maxLevel.totalExp - maxLevel.needExp) * GrowthTypeFactor[index]);
                    return maxLevel.level;
                }
            case 2:
                {
                    int length = LevelTable3Manager.instance.data.Length;
                    LevelTable3 maxLevel = LevelTable3Manager.instance.data[length - 1];
                    totalEXP = (int)((maxLevel.totalExp - maxLevel.needExp) * GrowthTypeFactor[index]);
                    return maxLevel.level;
                }
            case 3:
                {
                    int length = LevelTable4Manager.instance.data.Length;
                    LevelTable4 maxLevel = LevelTable4Manager.instance.data[length - 1];
                    totalEXP = (int)((maxLevel.totalExp - maxLevel.needExp) * GrowthTypeFactor[index]);
                    return maxLevel.level;
                }
            case 4:
                {
                    int length = LevelTable5Manager.instance.data.Length;
                    LevelTable5 maxLevel = LevelTable5Manager.instance.data[length - 1];
                    totalEXP = (int)((maxLevel.totalExp - maxLevel.needExp) * GrowthTypeFactor[index]);
                    return maxLevel.level;
                }
            case 5:
                {
                    int length = LevelTable6Manager.instance.data.Length;
                    LevelTable6 maxLevel = LevelTable6Manager.instance.data[length - 1];
                    totalEXP = (int)((maxLevel.totalExp - maxLevel.needExp) * GrowthTypeFactor[index]);
                    return maxLevel.level;
                }
            default:
                totalEXP = 0;
                return -1;
        }
    }
}
