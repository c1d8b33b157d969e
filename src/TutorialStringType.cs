/// <summary>
/// Five tutorial string kinds numbered 0 to 4 in declaration order.
/// </summary>
public enum TutorialStringType
{
	UITutorialCompleted,
	DungeonTutorialCompleted,
	IntoDungeon,
	KeepTutorial,
	GuildContent
}
