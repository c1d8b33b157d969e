public class DimensionStageInfo
{
}
