/// <summary>
/// Reward, the only member, is 0 and so is also the default value.
/// </summary>
public enum OnlineRewardEvent
{
	Reward = 0
}
