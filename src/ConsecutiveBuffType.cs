/// <summary>
/// Consecutive buff kinds start at 1, so Reset is 2.
/// </summary>
public enum ConsecutiveBuffType
{
    DimensionBreakConsecutiveClear = 1,
    DimensionBreakConsecutiveReset
}
