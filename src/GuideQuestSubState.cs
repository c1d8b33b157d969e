public enum GuideQuestSubState
{
	CLEAR_AND_NEED_REWARD
}
