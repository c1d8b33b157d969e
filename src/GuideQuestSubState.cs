/// <summary>
/// Where a guide sub quest stands; the number is the quest_state the server keeps and is sent.
/// </summary>
public enum GuideQuestSubState
{
	PROGRESS,
	CLEAR_AND_NEED_REWARD,
	REWARD_COMPLETE,
}
