/// <summary>
/// Kinds of arena rewards.
/// </summary>
public enum ArenaRewardType
{
	AttackTeamGachaReward,
	GameplayReward,
	QuestReward,
}
