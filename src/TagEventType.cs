/// <summary>
/// Three mercenary tag events numbered 0 to 2 in declaration order.
/// </summary>
public enum TagEventType
{
	MercenaryCharacterTagIn,
	MercenaryCharacterTagOut,
	MercenaryCharacterEndTurn
}
