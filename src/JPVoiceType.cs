/// <summary>
/// The moment a voice line belongs to; its number is the voice type column of the voice table.
/// </summary>
public enum JPVoiceType
{
	Hit,
	Death,
	TurnEnd,
	Coop,
}
