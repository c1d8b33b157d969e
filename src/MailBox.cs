using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The mails of one kind that the client has fetched, newest pages appended as they arrive: a page of MailListCount
/// at a time, each full page followed by the page of mails older than its oldest.
/// </summary>
public class MailBox
{
	private const int MailListCount = 20;

	/// <summary>
	/// The mail the last page asked was older than (0: the newest page).
	/// </summary>
	private long pageMailID;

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

	/// <summary>
	/// Lists the server's mails of this box's kind anew, from the newest page on.
	/// </summary>
	public void RequestList(MailKind mailKind)
	{
		_mailContainer.Clear();
		pageMailID = 0;
		NetworkManager.instance.SendGetMailList(mailKind, pageMailID, MailListCount);
	}

	/// <summary>
	/// Once the box holds a full page older than the last page asked, the mails older than that
	/// page's oldest are asked.
	/// </summary>
	public void RequestNextPage(MailKind mailKind)
	{
		List<MailInfo> page = _mailContainer.FindAll(mail => pageMailID == 0 || mail.mailID < pageMailID);
		if (page.Count < MailListCount)
			return;
		pageMailID = page.Min(mail => mail.mailID);
		NetworkManager.instance.SendGetMailList(mailKind, pageMailID, MailListCount);
	}
}
