public class DimensionBreakInfo
{
}
