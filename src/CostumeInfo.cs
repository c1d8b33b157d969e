/// <summary>
/// Plain data linking a costume index and code to a creature index.
/// </summary>
public class CostumeInfo
{
	public long costume_idx;
	public long crs_idx;
	public string costume_code;
}
