public class SoulGearInfo
{
	public long sg_idx;
	public string sg_code;
	public long crs_idx;
	public int enchant_cnt;

	/// <summary>
	/// A field-by-field copy, so a change to the copy leaves this one as it was.
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
}
