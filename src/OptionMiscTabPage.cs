/*
 * Drives the miscellaneous options tab: account linking, language and server popups, logout,
 * account withdrawal, customer support, coupons, credits and a voice pack download. Awake
 * localizes labels, caches the voice row, subscribes click handlers and reads the voice patch
 * state; OnEnable then decides on each showing which controls are visible or enabled from guest
 * mode and the network channel ID. Several handlers check their button's On/Off state first and
 * only play a cancel sound when it is off. Logout and withdrawal go through message boxes whose
 * result callbacks perform the action.
 */
using System;
using System.Text;
using UnityEngine;

public class OptionMiscTabPage : OptionSubTabPage 
{
	// 계정링크버튼
	[SerializeField]
	private SpriteOnOff uiAccountLink;
	
	// 언어설정버튼
	[SerializeField]
	private SpriteOnOff uiLanguageButton;
	// 해당 버튼 선택시 LanguagePopup 
	[SerializeField]
	private OptionLanguagePopupGUI uiLanguagePopup;
	
	// 서버설정버튼
	[SerializeField]
	private SpriteOnOff uiServerButton;
	// 해당 버튼 선택시 ServerPopup 
	[SerializeField]
	private OptionServerPopupGUI uiServerPopup;
	// 로그아웃버튼
	[SerializeField]
	private SpriteOnOff uiLogoutButton;

	// 탈퇴버튼
	[SerializeField]
	private SpriteOnOff uiDropoutButton;

	// 고객센터버튼
	[SerializeField]
	private SpriteOnOff uiNoticeButton;

	// 回復消費節約버튼
	[SerializeField]
	private UIButton uiRestorationConsume;

	// 時間ゾーン
	[SerializeField]
	private UIButton uiTimeZoneButton;

	// 쿠폰입력버튼
	[SerializeField]
	private UIButton uiCouponButton;
	
	// 만든사람버튼
	[SerializeField]
	private UIButton uiMakePeopleButton;
	
	// GameVersion텍스트
	[SerializeField]
	private	UILabel	uiGameVersion;

	// UIText.OptionAccountAlertDesc
	[SerializeField]
	private UILabel uiAccountAlertDesc;
	
	// UIText.OptionAccountCertification
	[SerializeField]
	private UILabel uiAccountLinkTitle;
	
	// UIText.OptionLanguage
	[SerializeField]
	private UILabel uiLanguageTitle;
	
	// UIText.OptionServer
	[SerializeField]
	private UILabel uiServerTitle;
	
	// UIText.HeroVoiceJapanese
	[SerializeField]
	private UILabel uiVoiceLanguage;
	[SerializeField]
	private GameObject uiVoice;
	
	//. Voice 다운로드 상태 버튼
	[SerializeField]
	private SpriteOnOff uiVoiceLanguageDownloadState;

	//. Voice 다운로드 버튼
	[SerializeField]
	private UIButton uiVoiceLanguageDownloadButton;

	// Google Play 연동 버튼
	[SerializeField]
	private SpriteOnOff uiGooglePlayButton;

	/// <summary>
	/// Identifies this page to the option tab system as the Misc tab.
	/// </summary>
	public	override	OptionTabPageType	tabPageType				{ get { return OptionTabPageType.Misc; } }

	/// <summary>
	/// Holds the spawned credits object; while it is non-null OnMakePeopleButtonPressed returns at
	/// once, so only one credits sequence is created at a time.
	/// </summary>
	private GameObject endingCredit = null;
	/// <summary>
	/// Voice row found by hierarchy path in Awake; OnEnable hides it on each showing.
	/// </summary>
	private	GameObject	voiceObj;

	protected	override	void	Awake()
	{
		LocalizeDisplayText ();

		// Starts the notice button On; OnEnable may later turn it Off for guests or hide it
		// depending on the channel.
		uiNoticeButton.state = ButtonState.On;

		// Transform.Find returns null if the path is renamed, so reading gameObject would then
		// throw in Awake.
		voiceObj = transform.Find("1 Group/Voice 1").gameObject;

		UIEventListener.Get (uiAccountLink.gameObject).onClick += OnAccountLinkPreesed;
		UIEventListener.Get (uiLanguageButton.gameObject).onClick += OnLangueButtonPressed;
		UIEventListener.Get (uiServerButton.gameObject).onClick += OnServerButtonPressed;
		UIEventListener.Get (uiLogoutButton.gameObject).onClick += OnLogoutButtonPressed;
		// The dropout button is optional in the prefab, so it is null-checked before subscribing,
		// labelling and state updates.
		if( uiDropoutButton != null )
			UIEventListener.Get (uiDropoutButton.gameObject).onClick += OnDropoutButtonPressed;
		UIEventListener.Get (uiNoticeButton.gameObject).onClick += OnNoticeButtonPressed;
		UIEventListener.Get (uiCouponButton.gameObject).onClick += OnCouponButtonPressed;
		UIEventListener.Get (uiMakePeopleButton.gameObject).onClick += OnMakePeopleButtonPressed;
		UIEventListener.Get (uiGooglePlayButton.gameObject).onClick += OnGooglePlayButtonPressed;

		uiGooglePlayButton.SetOnLabel (StringTableManager.GetString (UIText.GoogleConnected));
		uiGooglePlayButton.SetOffLabel (StringTableManager.GetString (UIText.GoogleDisConnected));

		// Coupon row is enabled here; EnableCouponMenu can switch both the row and the button off
		// later.
		uiCouponButton.transform.parent.gameObject.SetActive (true);
		uiVoice.gameObject.SetActive (true);

		// The time zone button is hidden and gets no click handler in Awake.
		if (uiTimeZoneButton != null) {
			uiTimeZoneButton.gameObject.SetActive (false);
				
		}

		if( uiVoiceLanguageDownloadButton != null )
			UIEventListener.Get (uiVoiceLanguageDownloadButton.gameObject).onClick += OnVoiceLanguageDownloadButtonPressed;

		// Reads the voice patch state once at creation; it is read again only after a voice patch
		// completes.
		UpdateUI ();
	}

	protected	override	void	OnEnable()
	{
		// Guests get an On link button, so OnAccountLinkPreesed starts account binding only in
		// guest mode.
		uiAccountLink.state = GameConfig.instance.isGuestMode ? ButtonState.On : ButtonState.Off;

		// The voice row and the language and server buttons with their titles are hidden each time
		// the tab shows.
		voiceObj.SetActive (false);
		uiLanguageButton.gameObject.SetActive (false);
		uiLanguageTitle.gameObject.SetActive (false);
		uiServerButton.gameObject.SetActive (false);
		uiServerTitle.gameObject.SetActive (false);

		// Only these four channel IDs keep the customer center button, and there it is On only for
		// non-guest accounts; any other channel hides it, and nothing here shows it again.
		if (NetworkManager.TSI_CHANNEL_ID == "5" || NetworkManager.TSI_CHANNEL_ID == "12" || NetworkManager.TSI_CHANNEL_ID == "131" || NetworkManager.TSI_CHANNEL_ID == "174") 
		{
			uiNoticeButton.state = (GameConfig.instance.isGuestMode) ? ButtonState.Off : ButtonState.On;
		}
		else
		{
			uiNoticeButton.gameObject.SetActive(false);
		}

		uiLogoutButton.state =  ButtonState.On;
		// Mirrors the notice rule: a guest account gets an Off withdrawal button.
		if( uiDropoutButton != null )
			uiDropoutButton.state = GameConfig.instance.isGuestMode ? ButtonState.Off : ButtonState.On;
	}

	protected	override	void	OnDisable()
	{
	
	}

	protected	override	void	OnDestroy()
	{
		// Each unsubscribe is guarded because serialized references may already be destroyed when
		// the page is torn down.
		if(uiAccountLink != null)
			UIEventListener.Get (uiAccountLink.gameObject).onClick -= OnAccountLinkPreesed;

		if(uiLanguageButton != null)
			UIEventListener.Get (uiLanguageButton.gameObject).onClick -= OnLangueButtonPressed;

		if(uiServerButton != null)
			UIEventListener.Get (uiServerButton.gameObject).onClick -= OnServerButtonPressed;

		if(uiLogoutButton != null)
			UIEventListener.Get (uiLogoutButton.gameObject).onClick -= OnLogoutButtonPressed;

		if(uiDropoutButton != null)
			UIEventListener.Get (uiDropoutButton.gameObject).onClick -= OnDropoutButtonPressed;

		if(uiNoticeButton != null)
			UIEventListener.Get (uiNoticeButton.gameObject).onClick -= OnNoticeButtonPressed;

		if(uiRestorationConsume != null)
			UIEventListener.Get (uiRestorationConsume.gameObject).onClick -= OnClickRestarationConsume;

		if(uiTimeZoneButton != null)
			UIEventListener.Get (uiTimeZoneButton.gameObject).onClick -= OnClickTimeZone;

		if(uiCouponButton != null)
			UIEventListener.Get (uiCouponButton.gameObject).onClick -= OnCouponButtonPressed;
		
		if(uiMakePeopleButton != null)
			UIEventListener.Get (uiMakePeopleButton.gameObject).onClick -= OnMakePeopleButtonPressed;

		if(uiGooglePlayButton != null)
			UIEventListener.Get (uiGooglePlayButton.gameObject).onClick -= OnGooglePlayButtonPressed;

		if(uiVoiceLanguageDownloadButton != null )
			UIEventListener.Get (uiVoiceLanguageDownloadButton.gameObject).onClick -= OnVoiceLanguageDownloadButtonPressed;
	}

	/// <summary>
	/// Fills the static labels from the string table; it is called only from Awake, so these labels
	/// do not follow a language change made while the page exists.
	/// </summary>
	void LocalizeDisplayText()
	{
		uiAccountLink.SetOnLabel( StringTableManager.GetString(UIText.OptionAccountLinkTitle) );
		uiAccountLink.SetOffLabel( StringTableManager.GetString(UIText.OptionAccountLinkCompleteTitle) );

		// UIText.OptionLogoutTitle
		uiLogoutButton.SetLabel( StringTableManager.GetString(UIText.OptionLogoutTitle) );

		// UIText.OptionGameDrop
		if( uiDropoutButton != null )
			uiDropoutButton.SetLabel( StringTableManager.GetString(UIText.OptionGameDrop) );

		// UIText.OptionCustomerCenter
		uiNoticeButton.SetLabel( StringTableManager.GetString(UIText.OptionCustomerCenter) );

		// UIText.CouponTitle
		uiCouponButton.titleText = StringTableManager.GetString(UIText.CouponTitle);
		
		// UIText.OptionGameDeveloper
		uiMakePeopleButton.titleText = StringTableManager.GetString( UIText.OptionGameDeveloper );

		// UIText.OptionGameVersionTitle
		uiGameVersion.text = string.Format( StringTableManager.GetString(UIText.OptionGameVersionTitle), GameDefs.GameVersion );

		// UIText.OptionAccountAlertDesc
		uiAccountAlertDesc.text = StringTableManager.GetString( UIText.OptionAccountAlertDesc );
		
		// UIText.OptionAccountCertification
		uiAccountLinkTitle.text = StringTableManager.GetString( UIText.OptionAccountCertification );
		
		// UIText.OptionLanguage
		uiLanguageTitle.text = StringTableManager.GetString( UIText.OptionLanguage );
		
		// UIText.OptionServer
		uiServerTitle.text = StringTableManager.GetString( UIText.OptionServer );
		
		// UIText.HeroVoiceJapanese
		uiVoiceLanguage.text = StringTableManager.GetString( UIText.HeroVoiceJapanese );

		// UIText.HeroVoiceDownload
		uiVoiceLanguageDownloadState.SetOnLabel(StringTableManager.GetString(UIText.HeroVoiceDownload));
		// UIText.HeroVoiceNotAvailableLanguage
		uiVoiceLanguageDownloadState.SetOffLabel(StringTableManager.GetString(UIText.HeroVoiceNotAvailableLanguage));
	}

	/// <summary>
	/// Refreshes voice manager data, then maps the Chinese voice patch size to the state button:
	/// positive means a download is pending and shows its size, zero means up to date, negative
	/// means the language is not available. Example: a size of 35 sets the button On and appends
	/// "MB" to the formatted additional-download text.
	/// </summary>
	void UpdateUI()
	{
		VoiceLanguageManager.instance.RefreshData();
		
		// download state
		if( uiVoiceLanguageDownloadState != null )
		{
			int patchSize = VoiceLanguageManager.instance.GetPatchSize( VoiceLanguageType.Chinese_CN);
			if( patchSize > 0 )
			{
				uiVoiceLanguageDownloadState.state = ButtonState.On;

				// 추가용량 xxMB
				uiVoiceLanguageDownloadState.SetOnLabel(string.Format(StringTableManager.GetString(UIText.HeroVoiceAdditionalDownload), patchSize) + "MB");
			}
			else if( patchSize == 0)
			{
				uiVoiceLanguageDownloadState.state = ButtonState.Off;
				// UIText.HeroVoiceLastestVersion
				uiVoiceLanguageDownloadState.SetOffLabel(StringTableManager.GetString(UIText.HeroVoiceLastestVersion));
			}
			else
			{
				uiVoiceLanguageDownloadState.state = ButtonState.Off;
				// UIText.HeroVoiceNotAvailableLanguage
				uiVoiceLanguageDownloadState.SetOffLabel(StringTableManager.GetString(UIText.HeroVoiceNotAvailableLanguage));
			}
		}
		
		// Passes the current type back with isToggleOn true unless it is None; either way the
		// stored type ends up unchanged.
		SelectVoiceLanguage (VoiceLanguageManager.currentVoiceLanguageType, (VoiceLanguageManager.currentVoiceLanguageType != VoiceLanguageType.None));
	}

	/// <summary>
	/// Asks the GUI system to create the patch window, then fetches it; only if it exists and the
	/// voice type maps to a game language does it set that language, subscribe OnCompleteVoicePatch
	/// and open it, otherwise nothing opens.
	/// </summary>
	void DownloadVoiceLanguage (VoiceLanguageType languageType)
	{
		// binary 다운로드 팝업
		EventGenerator.instance.UpdateGUI (GUIEventType.Create, WindowType.VoicePatchGUI);

		VoicePatchGUI uiWindow = GUIManager.instance.GetWindow (WindowType.VoicePatchGUI) as VoicePatchGUI;
		if (uiWindow != null) 
		{
			VALRITOLanguage valritoLan = VoiceLanguageManager.GetVALRITOLanguageFromVoiceLanguageType (languageType);
			if( valritoLan != VALRITOLanguage.None )
			{
				uiWindow.voicePatchLanguage = valritoLan;
				// Removed again in OnCompleteVoicePatch once the patch finishes.
				uiWindow.OnCompletePatchEvent += OnCompleteVoicePatch;
				uiWindow.OpenWindow ();
			}
		}
	}

	/// <summary>
	/// Unsubscribes from the patch window before refreshing, then rereads the patch size so the
	/// state button reflects the new download.
	/// </summary>
	void OnCompleteVoicePatch()
	{
		VoicePatchGUI uiWindow = GUIManager.instance.GetWindow (WindowType.VoicePatchGUI) as VoicePatchGUI;
		if (uiWindow != null) 
		{
			uiWindow.OnCompletePatchEvent -= OnCompleteVoicePatch;
		}

		UpdateUI ();
	}

	/// <summary>
	/// Stores the type only when isToggleOn is true; a false toggle leaves the current voice type
	/// as it was.
	/// </summary>
	void SelectVoiceLanguage (VoiceLanguageType languageType, bool isToggleOn)
	{
		if( isToggleOn == true)
		{
			VoiceLanguageManager.currentVoiceLanguageType = languageType;
		}
	}

	#region	:::  event functions ..

	/// <summary>
	/// Hides the connection button; nothing in this page shows it again.
	/// </summary>
	public	void	UpdateConnected()
	{
		uiGooglePlayButton.gameObject.SetActive (false);
	}

	// 쿠폰 입력 버튼 활성/비활성.
	public	void	EnableCouponMenu( bool isEnable )
	{
		// 쿠폰 입력 버튼 활성.
		uiCouponButton.transform.parent.gameObject.SetActive( isEnable );
		// Both the row and the button are toggled, since Awake only activated the parent row.
		uiCouponButton.gameObject.SetActive( isEnable );
	}

	void OnAccountLinkPreesed(GameObject go)
	{
		// Off means OnEnable saw a non-guest account, so the press only plays the cancel sound.
		if( uiAccountLink.state != ButtonState.On )
		{
			SoundManager.PlayTouchSound (UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound (UITouchSoundType.ButtonOK);

		// :: 계정 연동
		NetworkManager.instance.TSILoginBindingUser();
	}

	void OnLangueButtonPressed(GameObject go)
	{
		// 언어핵 이슈로 버튼을 둔감화 시킴
		if( uiLanguageButton.state != ButtonState.On )
		{
			SoundManager.PlayTouchSound (UITouchSoundType.ButtonCancel);
			return;
		}
		
		SoundManager.PlayTouchSound (UITouchSoundType.Popup);

		// The popup reads the configured language each time it is enabled, so it opens on the
		// current setting.
		uiLanguagePopup.OpenWindow ();
	}

	void OnServerButtonPressed(GameObject go)
	{
		// 언어핵 이슈로 버튼을 둔감화 시킴
		if( uiServerButton.state != ButtonState.On )
		{
			SoundManager.PlayTouchSound (UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound (UITouchSoundType.Popup);

		uiServerPopup.logoutType = LogOutType.ChangeServerNode;
		// The logout type is set before OpenWindow so the popup has it from the moment it opens.
		uiServerPopup.OpenWindow ();
	}

	void OnLogoutButtonPressed(GameObject go)
	{
		if( uiLogoutButton.state == ButtonState.Off )
		{
			SoundManager.PlayTouchSound (UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound (UITouchSoundType.ButtonCancel);

		ShowLogOutMessageBox();
	}

	// 로그아웃 메시지 출력
	void ShowLogOutMessageBox()
	{
		// The OK/CANCEL box calls ConfirmLogout with whichever button was chosen.
		MessageBoxData addMinusLifeMaxAccept = new MessageBoxData();
		addMinusLifeMaxAccept.messageText			= StringTableManager.GetString(ClientMessage.ConfirmLogout);
		addMinusLifeMaxAccept.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		addMinusLifeMaxAccept.OnResultHandler += ConfirmLogout;
		MessageBoxManager.instance.RequestOpen(ref addMinusLifeMaxAccept);
	}	
	
	void ConfirmLogout(MessageBoxResult result)
	{
		if( result.resultType != MessageBoxResultType.OK)
			return;
		
		// Closes this page before GameApp logs out with the user-logout reason.
		CloseWindow ();
		GameApp.instance.LogOut(LogOutType.UserLogOut);
	}


	// 탈퇴버튼
	void OnDropoutButtonPressed(GameObject go)
	{
		if( uiDropoutButton.state == ButtonState.Off )
		{
			SoundManager.PlayTouchSound (UITouchSoundType.ButtonCancel);
			return;
		}

		// Withdrawal takes two boxes: this one explains and asks OK/CANCEL, then
		// OnMessageBoxResultWithdraw opens an input box whose text
		// OnMessageBoxResultSuccessWithdraw checks.
		MessageBoxData msgDate1 = new MessageBoxData();
		msgDate1.titleMessage = StringTableManager.GetString( UIText.WithdrawConfirm );
		msgDate1.messageText = StringTableManager.GetString(UIText.WithdrawExplain );
		msgDate1.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		msgDate1.OnResultHandler += OnMessageBoxResultWithdraw;
		MessageBoxManager.instance.RequestOpen(ref msgDate1);
	}
	void OnMessageBoxResultWithdraw(MessageBoxResult result)
	{
		if(result.resultType != MessageBoxResultType.OK)
			return;

		MessageBoxData msgDate1 = new MessageBoxData();
		msgDate1.titleMessage = StringTableManager.GetString( UIText.WithdrawConfirm );
		msgDate1.messageText = StringTableManager.GetString(UIText.WithdrawMakeSure );
		// The input box returns the typed text in result.message for the next step.
		msgDate1.messageBoxButtonType = MessageBoxShowType.INPUT_CANCEL;
		msgDate1.OnResultHandler += OnMessageBoxResultSuccessWithdraw;
		MessageBoxManager.instance.RequestOpen(ref msgDate1);
	}
	void OnMessageBoxResultSuccessWithdraw(MessageBoxResult result)
	{
		if(result.resultType != MessageBoxResultType.OK)
			return;

		// 확인 단어 확인 로직
		if(result.message.CompareTo(StringTableManager.GetString(UIText.WithdrawCheckWord)) != 0) // 한글; char 차이가나서 그럼;
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.WithdrawWrongInputConfirmText));
			return;
		}

		// :: 로비를 닫고 타이틀로 돌아가도록 통신을 시작한다
		GUIManager.instance.CloseWindow(WindowType.Option);
		NetworkManager.instance.SendUnregister();
	}

	void OnNoticeButtonPressed(GameObject go)
	{
		// Off for guests on the listed channels, so guests only hear the cancel sound.
		if( uiNoticeButton.state != ButtonState.On )
		{
			SoundManager.PlayTouchSound (UITouchSoundType.ButtonCancel);
			return;
		}
		
		SoundManager.PlayTouchSound (UITouchSoundType.ButtonOK);
		
		// 고객센터 채팅창 팝업
		NetworkManager.instance.TakeUserFeedback();
	}

	void OnClickRestarationConsume(GameObject go)
	{
	}

	void OnClickTimeZone(GameObject go)
	{
	}

	void OnCouponButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound (UITouchSoundType.Popup);
		
		// 쿠폰 입력 팝업
		EventGenerator.instance.UpdateGUI (GUIEventType.Create, WindowType.CouponGUI);

		OptionCouponPopupGUI optionCouponPopupGUI = GUIManager.instance.GetWindow<OptionCouponPopupGUI>( WindowType.CouponGUI );
		if( optionCouponPopupGUI != null )
			optionCouponPopupGUI.OpenWindow();
	}

	void OnMakePeopleButtonPressed(GameObject go)
	{
		// Ignores presses while a credits object is still alive.
		if( endingCredit != null )
			return;
		
		SoundManager.PlayTouchSound (UITouchSoundType.ButtonOK);

		// Spawned under the GUI anchor; both the tween finishing and the skip button route to the
		// same cleanup.
		endingCredit = ResourceManager.CreateGUIPrefab( "LobbyGroup/EndingCredit", GUIManager.instance.uiAnchor.gameObject );

		// callback 삽입
		UITweener ut = endingCredit.GetComponentInChildren<UITweener>();
		// GetComponentInChildren returns null when no tweener exists, so the prefab must contain
		// one or this line throws.
		ut.OnCompleteEvent += OnCompletePlayingEndingCreading;

		MovieClipSkipButton skipButton = endingCredit.GetComponent<MovieClipSkipButton>();
		if( skipButton != null )
			skipButton.OnSkipButtonPressedEvent += OnCompletePlayingEndingCreading;
		
		endingCredit.SetActive(true);
	}

	void OnGooglePlayButtonPressed(GameObject go)
	{
	}

	void OnCompletePlayingEndingCreading()
	{
		// Destroys the credits object when either the tween completes or skip is pressed.
		UtilFunc.Destroy (endingCredit);
	}

	void OnVoiceLanguageDownloadButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );

		// 목소리 다운로드
		if( uiVoiceLanguageDownloadButton.gameObject == go )
			DownloadVoiceLanguage(VoiceLanguageType.Chinese_CN);
	}
	#endregion
}
