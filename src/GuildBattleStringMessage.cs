/// <summary>
/// Guild battle string keys for the title and the message of a spawn message box.
/// </summary>
public enum GuildBattleStringMessage
{
	SpawnMessageBoxTitle,
	SpawnMessageBoxMessage
}
