/// <summary>
/// None is -1, so VIP takes 0 and is what a zeroed field holds.
/// </summary>
public enum TicketType
{
	None = -1,
	VIP,
	VVIP,
	Event
}
