using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The mailbox of the kind MailManager reserved (set before the window opens): on open its count
/// and list are asked, a page of MailListCount at a time, each full page followed by the page of
/// mails older than its oldest; each mail is a row that claims it when tapped, and read all claims
/// the whole box. The rows follow the mailbox on each mail event.
/// </summary>
public class MailGUI : WindowGUI
{
	private const int MailListCount = 20;

	[SerializeField]
	private UIButton uiCloseButton;
	[SerializeField]
	private UIButton uiReadAllButton;
	[SerializeField]
	private GameObject uiMailListRoot;
	[SerializeField]
	private UILabel uiMailItem;		// the row copied for each mail: sender and reward

	private readonly Dictionary<GameObject, long> mailRows = new Dictionary<GameObject, long>();

	/// <summary>
	/// The mail the last page asked was older than (0: the newest page).
	/// </summary>
	private long pageMailID;

	protected override void Awake()
	{
		uiMailItem.gameObject.SetActive(false);
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
		UIEventListener.Get(uiReadAllButton.gameObject).onClick += OnReadAllButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnMailEvent += OnMailEvent;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnMailEvent -= OnMailEvent;
	}

	public override bool OpenWindow()
	{
		if (!base.OpenWindow())
			return false;
		// Each opening lists the server's mails anew, from the newest page on.
		MailManager.instance.GetCurrentMailBox().mailContainer.Clear();
		UpdateMailList();
		NetworkManager.instance.SendGetMailInfo();
		pageMailID = 0;
		NetworkManager.instance.SendGetMailList(MailManager.instance.reserveOpenMailKind, pageMailID, MailListCount);
		return true;
	}

	private void OnMailEvent(MailEventType eventType, long param)
	{
		if (eventType == MailEventType.UpdateMailList && (MailKind)param != MailManager.instance.reserveOpenMailKind)
			return;
		UpdateMailList();
		if (eventType == MailEventType.UpdateMailList)
			RequestNextPage();
	}

	/// <summary>
	/// Once the box holds a full page older than the last page asked, the mails older than that
	/// page's oldest are asked.
	/// </summary>
	private void RequestNextPage()
	{
		List<MailInfo> page = MailManager.instance.GetCurrentMailBox().mailContainer.FindAll(mail => pageMailID == 0 || mail.mailID < pageMailID);
		if (page.Count < MailListCount)
			return;
		pageMailID = page.Min(mail => mail.mailID);
		NetworkManager.instance.SendGetMailList(MailManager.instance.reserveOpenMailKind, pageMailID, MailListCount);
	}

	private void UpdateMailList()
	{
		foreach (GameObject row in mailRows.Keys)
			Destroy(row);
		mailRows.Clear();

		foreach (MailInfo mail in MailManager.instance.GetCurrentMailBox().mailContainer)
		{
			GameObject row = NGUITools.AddChild(uiMailListRoot, uiMailItem.gameObject);
			row.SetActive(true);
			row.GetComponent<UILabel>().text = string.Format("{0} {1}", mail.senderName, mail[0]);
			UIEventListener.Get(row).onClick += OnMailRow;
			mailRows.Add(row, mail.mailID);
		}
		uiReadAllButton.gameObject.SetActive(mailRows.Count > 0);
	}

	private void OnMailRow(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendReadMail(mailRows[go]);
	}

	private void OnReadAllButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendReadMailAll(new List<long>(mailRows.Values));
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
