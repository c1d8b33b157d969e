/// <summary>
/// Computes levels from experience by formula, with no table. Reaching level n costs 1000·n(n+1)/2
/// in total, so the step from level L costs L·1000. CaculateLevel starts at 1 and spends the summed
/// experience level by level, stopping at 99. For example, 2500 pays 1000 to reach level 2, cannot
/// pay the next 2000, and returns 2.
/// </summary>
public class GrowthLevelTableManager
{
    public const int MaxGrowthLevel = 99;

    public static int GetNeededExpUntilLevel(int level)
    {
        if (level <= 0)
        {
            return 0;
        }
        return GetNeededExpUntilLevel(level - 1) + level * 1000;
    }

    public static int GetNeededExpForNextLevel(int level)
    {
        return GetNeededExpUntilLevel(level) - GetNeededExpUntilLevel(level - 1);
    }

    public static int CaculateLevel(int currentExp, int gainedExp)
    {
        int calculatedLevel = 1;
        int totalExp = currentExp + gainedExp;
        while (totalExp > 0)
        {
            if (calculatedLevel >= MaxGrowthLevel)
            {
                return calculatedLevel;
            }

            totalExp -= GetNeededExpForNextLevel(calculatedLevel);
            if (totalExp >= 0)
            {
                calculatedLevel++;
            }
        }
        return calculatedLevel;
    }
}
