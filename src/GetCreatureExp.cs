/// <summary>
/// A creature's current experience and level, together with an ErrorCodes result.
/// </summary>
public class GetCreatureExp
{
	public long crs_idx;
	public int now_exp;
	public int now_level;
	public ErrorCodes ERROR;
}
