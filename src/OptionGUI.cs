using UnityEngine;

/// <summary>
/// The option window: its tab pages, one shown at a time by the tab button of the same index (the
/// first on open). Showing the misc page asks the server whether the coupon menu is open; the
/// answer shows or hides the page's coupon row.
/// </summary>
public class OptionGUI : WindowGUI
{
	[SerializeField]
	private OptionSubTabPage[] uiTabPages;
	[SerializeField]
	private UIButton[] uiTabButtons;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override WindowType windowType
	{
		get { return WindowType.Option; }
	}

	protected override void Awake()
	{
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			UIEventListener.Get(uiTabButtons[i].gameObject).onClick += OnTabButtonPressed;
		}
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	public override bool OpenWindow()
	{
		bool opened = base.OpenWindow();
		if (opened)
		{
			ShowTabPage(uiTabPages[0].tabPageType);
		}
		return opened;
	}

	private void ShowTabPage(OptionTabPageType tabPageType)
	{
		foreach (OptionSubTabPage page in uiTabPages)
		{
			if (page.tabPageType == tabPageType)
			{
				page.OpenWindow();
			}
			else
			{
				page.CloseWindow();
			}
		}

		if (tabPageType == OptionTabPageType.Misc)
		{
			NetworkManager.instance.SendCheckCouponMenu();
		}
	}

	private void OnTabButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i].gameObject == go)
			{
				ShowTabPage(uiTabPages[i].tabPageType);
			}
		}
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
