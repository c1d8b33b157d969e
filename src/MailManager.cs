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

	/// <summary>The kind of mail the mail window shows when it opens.</summary>
	public MailKind reserveOpenMailKind = MailKind.Mail;

	private MailManager()
	{
	}

	/// <summary>The box of the kind now reserved, made empty on first use.</summary>
	public MailBox GetCurrentMailBox()
	{
		MailBox mailBox;
		if (!_mailBoxes.TryGetValue(reserveOpenMailKind, out mailBox))
		{
			mailBox = new MailBox();
			_mailBoxes.Add(reserveOpenMailKind, mailBox);
		}
		return mailBox;
	}
}
