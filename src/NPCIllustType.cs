/// <summary>
/// Default is 0, the value of an unset field, and Event is 1.
/// </summary>
public enum NPCIllustType
{
	Default = 0,
	Event
}
