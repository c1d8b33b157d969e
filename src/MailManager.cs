using System.Collections.Generic;

/// <summary>
/// Holds the player's mail boxes, one per kind of mail, and which kind the mail window opens
/// on next.
/// </summary>
public class MailManager
{
	private static readonly MailManager _instance = new MailManager();
	public static MailManager instance
	{
		get { return _instance; }
	}

	private readonly Dictionary<MailKind, MailBox> _mailBoxes = new Dictionary<MailKind, MailBox>();

	private readonly Dictionary<MailKind, int> _mailCounts = new Dictionary<MailKind, int>();

	/// <summary>The kind of mail the mail window shows when it opens.</summary>
	public MailKind reserveOpenMailKind = MailKind.Mail;

	private MailManager()
	{
	}

	/// <summary>The box of the kind now reserved, made empty on first use.</summary>
	public MailBox GetCurrentMailBox()
	{
		return GetMailBox(reserveOpenMailKind);
	}

	/// <summary>The box of this kind, made empty on first use.</summary>
	public MailBox GetMailBox(MailKind mailKind)
	{
		MailBox mailBox;
		if (!_mailBoxes.TryGetValue(mailKind, out mailBox))
		{
			mailBox = new MailBox();
			_mailBoxes.Add(mailKind, mailBox);
		}
		return mailBox;
	}

	/// <summary>
	/// Takes the server's count of waiting mails per kind (kinds not listed have none); the mails
	/// that ran out of time are already gone from those counts.
	/// </summary>
	public void UpdateMailCount(List<MailCount> mailCounts, int expireCount)
	{
		_mailCounts.Clear();
		if (mailCounts != null)
		{
			foreach (MailCount mailCount in mailCounts)
			{
				_mailCounts[mailCount.m_kind] = mailCount.mail_count;
			}
		}
	}

	/// <summary>Drops the lord's mails and their counts (at logout).</summary>
	public void Clear()
	{
		_mailBoxes.Clear();
		_mailCounts.Clear();
	}

	/// <summary>Whether any kind of mail has one waiting.</summary>
	public bool HasNewMail()
	{
		foreach (int count in _mailCounts.Values)
		{
			if (count > 0)
			{
				return true;
			}
		}
		return false;
	}
}
