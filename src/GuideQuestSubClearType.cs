/// <summary>
/// Guide quest conditions whose clearing shows the sub clear window.
/// </summary>
public enum GuideQuestSubClearType
{
	ChangePotential,
	CheckSkillLevel,
	CheckTheStory,
	JoinGuild,
	LordMasteryUpgrade,
	OwnCharacter,
	PVPWin,
	SkillLevelup,
}
