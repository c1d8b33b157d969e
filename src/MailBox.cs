using System.Collections.Generic;

/// <summary>
/// The mails of one kind that the client has fetched, newest pages appended as they arrive.
/// </summary>
public class MailBox
{
	private readonly List<MailInfo> _mailContainer = new List<MailInfo>();
	public List<MailInfo> mailContainer
	{
		get { return _mailContainer; }
	}

	/// <summary>Adds a fetched mail; one already held under the same id is replaced.</summary>
	public void AddMail(MailInfo mailInfo)
	{
		RemoveMail(mailInfo.mailID);
		_mailContainer.Add(mailInfo);
	}

	/// <summary>The mail of this id, or null when it is not in the box.</summary>
	public MailInfo GetMail(long mailID)
	{
		return _mailContainer.Find(mail => mail.mailID == mailID);
	}

	public void RemoveMail(long mailID)
	{
		_mailContainer.RemoveAll(mail => mail.mailID == mailID);
	}
}
