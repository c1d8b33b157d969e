/// <summary>
/// Plain data holder pairing an is_reward flag with an integer time value.
/// </summary>
public class OnlineRewardInfo
{
	public bool is_reward;
	public int time;
}
