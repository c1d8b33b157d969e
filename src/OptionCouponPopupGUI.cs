using UnityEngine;

/// <summary>
/// The gift-code popup of the options: the typed code is sent as a coupon; its goods come by mail,
/// as the answer's handler tells the player.
/// </summary>
public class OptionCouponPopupGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiDescLabel;
	[SerializeField]
	private UIInput uiCodeInput;
	[SerializeField]
	private GameObject uiOkButton;
	[SerializeField]
	private GameObject uiCancelButton;

	protected override void Awake()
	{
		uiTitleLabel.text = StringTableManager.GetString(UIText.CouponTitle);
		uiDescLabel.text = StringTableManager.GetString(UIText.CouponDesc);
		UIEventListener.Get(uiOkButton).onClick += OnOkButton;
		UIEventListener.Get(uiCancelButton).onClick += OnCancelButton;
	}

	public override bool OpenWindow()
	{
		uiCodeInput.value = string.Empty;
		return base.OpenWindow();
	}

	private void OnOkButton(GameObject go)
	{
		string code = uiCodeInput.value.Trim();
		if (string.IsNullOrEmpty(code))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendUseCoupon(CouponType.Common_Coupon, code);
		CloseWindow();
	}

	private void OnCancelButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
