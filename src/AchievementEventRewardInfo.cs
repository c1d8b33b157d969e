/// <summary>
/// The player's reward state in an attendance mission event: the chosen reward (-1 before a
/// choice) and whether the final reward was taken.
/// </summary>
public class AchievementEventRewardInfo
{
	public int event_id;
	public int reward_choice;
	public bool is_final_reward;
}
