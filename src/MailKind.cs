/// <summary>
/// The tabs of the mail box: mails, friendship points, event gifts and rewards.
/// </summary>
public enum MailKind
{
	Mail,
	Friendpoint,
	Event,
	Rward,
}
