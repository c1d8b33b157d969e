/// <summary>
/// The clear condition of a guide sub quest, as the clearType column of the sub quest table numbers
/// it. The first ones are the events that report to the guide quest and show the sub clear window.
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
	ClearAllSubQuest,
	ScenarioDungeon,
	CoCoDungeon,
	RebirthDungeon,
	SmeltDungeon,
	OwnCharacterInInventory,
	SetEquipment,
	ExpeditionLevel,
	GeneCulture,
}
