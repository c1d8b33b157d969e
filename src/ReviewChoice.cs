/// <summary>
/// What the user answered to the store review request (saved as its number).
/// </summary>
public enum ReviewChoice
{
	Remind,
	Decline,
	Accept,
}
