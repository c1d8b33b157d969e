/// <summary>
/// How many unread mails of one kind wait in the mail box, as the mail info reply counts them.
/// </summary>
public class MailCount
{
	public MailKind m_kind;
	public int mail_count;
}
