/// <summary>
/// Plain data that holds only a res_type value.
/// </summary>
public class FirstRewardSimple
{
	public int res_type;
}
