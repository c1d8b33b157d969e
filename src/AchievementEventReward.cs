/// <summary>
/// The player's reward in an attendance mission event. rewardChoice is the choice as the server
/// keeps it (the reward table id's hex digits read as decimal, -1 before a choice); rewardId is
/// that reward's table id (-1 before a choice).
/// </summary>
public class AchievementEventReward
{
	public int eventId { get; private set; }
	public int rewardChoice { get; private set; }
	public int rewardId { get; private set; }
	public bool isFinalRewarded { get; private set; }

	public AchievementEventReward(AchievementEventRewardInfo info)
	{
		eventId = info.event_id;
		isFinalRewarded = info.is_final_reward;
		rewardChoice = info.reward_choice;
		rewardId = Global.IsValidValue(rewardChoice) ? DataFunc.ConverHexToDec(rewardChoice) : -1;
	}
}
