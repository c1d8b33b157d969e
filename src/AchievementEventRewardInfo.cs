public class AchievementEventRewardInfo
{
	public int event_id;
	public int reward_choice;
}
