using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The mailbox of the kind MailManager reserved (set before the window opens): on open its count
/// and list are asked, page by page (MailBox.RequestList); each mail is a row that claims it when tapped, and read all claims
/// the whole box. The rows follow the mailbox on each mail event.
/// </summary>
public class MailGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiCloseButton;
	[SerializeField]
	private UIButton uiReadAllButton;
	[SerializeField]
	private GameObject uiMailListRoot;
	[SerializeField]
	private UILabel uiMailItem;		// the row copied for each mail: sender and reward

	private readonly Dictionary<GameObject, long> mailRows = new Dictionary<GameObject, long>();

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
		MailManager.instance.GetCurrentMailBox().RequestList(MailManager.instance.reserveOpenMailKind);
		UpdateMailList();
		NetworkManager.instance.SendGetMailInfo();
		return true;
	}

	private void OnMailEvent(MailEventType eventType, long param)
	{
		if (eventType == MailEventType.UpdateMailList && (MailKind)param != MailManager.instance.reserveOpenMailKind)
			return;
		UpdateMailList();
		if (eventType == MailEventType.UpdateMailList)
			MailManager.instance.GetCurrentMailBox().RequestNextPage(MailManager.instance.reserveOpenMailKind);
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
