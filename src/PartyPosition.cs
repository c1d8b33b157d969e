/// <summary>
/// Positions of a party of five; Max is their number (the members a full team needs).
/// </summary>
public enum PartyPosition
{
	Max = 5,
}
