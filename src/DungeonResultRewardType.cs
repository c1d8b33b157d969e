/// <summary>
/// Reward steps numbered in order, Start 0 through AllComplete 7, None 8.
/// </summary>
public enum DungeonResultRewardType
{
	Start,
	DungeonGrade,
	DungeonReward,
	SkillOpen,
	RecruitHero,
	GetReward,
	CoocooBox,
	AllComplete,
	None
}
