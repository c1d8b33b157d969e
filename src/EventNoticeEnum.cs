/// <summary>
/// The event notices; NightmareSystem is the only member.
/// </summary>
public enum EventNoticeEnum
{
	NightmareSystem
}
