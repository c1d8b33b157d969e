/// <summary>
/// Holds a single ticket id string as a public field.
/// </summary>
public class TicketGachaInfo
{
	public string ticket_id;
}
