public class TileColorInfo
{
}
