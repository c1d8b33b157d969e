/// <summary>
/// The event a DataEventHandlerFunction receives; nothing in the game raises one or reads a member
/// of it.
/// </summary>
public class CEvent
{
}
