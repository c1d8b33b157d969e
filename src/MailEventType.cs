/// <summary>
/// Mail events sent through EventGenerator.
/// </summary>
public enum MailEventType
{
	GetAllMail,
	GetMail,
	UpdateMailCount,
	UpdateMailList,
}
