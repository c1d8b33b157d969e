/// <summary>
/// Plain data pairing a creature index with its maximum level.
/// </summary>
public class CreatrureLevelMaxInfo
{
	public long crs_idx;
	public int level_max;
}
