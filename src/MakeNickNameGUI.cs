/// \file MakeNickNameGUI.cs
/// 닉네임 생성 UI 클래스 정의.
///
/// \ingroup UI
using UnityEngine;
//----------------------------------------------------------------

/// 닉네임 생성 UI 클래스.
public class MakeNicknameGUI : WindowGUI {
	/// <summary>
	/// The nickname text field is the input below; the create and link buttons send this label's
	/// text instead.
	/// </summary>
	[SerializeField]
	UILabel _uiNicknameLabel;
	[SerializeField]
	UIInput _uiNicknameInput;
	[SerializeField]
	UIButton _uiCreateNicknameButton;
	[SerializeField]
	UIButton cancelButton;
	[SerializeField]
	UILabel uiWhatLordName;
	[SerializeField]
	UIButton clearNickNameButton;
	[SerializeField]
	UIButton shuffleNickNameButton;
	/// <summary>
	/// Shown and wired only when NetworkManager.premiumAccount is true at enable time; otherwise it
	/// is hidden and has no click handler.
	/// </summary>
	[SerializeField]
	UIButton bangdingButton;

	UILabel uiNicknameLabel {
		get { return _uiNicknameLabel; }
	}

	UIInput uiNicknameInput {
		get { return _uiNicknameInput; }
	}

	UIButton uiCreateNicknameButton {
		get { return _uiCreateNicknameButton; }
	}

	/// 초기화.
	protected override void Awake() {
		// OnInputNickname() 함수 호출이 발생하도록 연결.
		EventDelegate e = new EventDelegate();
		e.target = this;
		e.methodName = "OnInputNickname";
		// NGUI resolves the target method by name, so the string must match OnInputNickname
		// exactly.
		EventDelegate.Add(uiNicknameInput.onChange, e);
		
		// Captions are set here because Start is overridden with an empty body, so nothing set up
		// in Start would run.
		_uiCreateNicknameButton.titleText = StringTableManager.GetString(UIText.OK);
		cancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
		uiWhatLordName.text = StringTableManager.GetString(UIText.MakeNickNameLord);

		// The input's own limit and the trim in OnInputNickname use the same value, 12.
		_uiNicknameInput.characterLimit = 12;
	}
	
	/// 활성화.
	protected override void OnEnable() {
		UIEventListener.Get(uiCreateNicknameButton.gameObject).onClick += OnCreateNicknameButtonPressed;
		UIEventListener.Get(cancelButton.gameObject).onClick += OnClickCancel;
		UIEventListener.Get(clearNickNameButton.gameObject).onClick += OnClickClearNickNameButton;
		UIEventListener.Get(shuffleNickNameButton.gameObject).onClick += OnClickShuffleNickNameButton;
		// One flag decides both whether the button is visible and whether its handler is attached.
		if(NetworkManager.premiumAccount) {
			bangdingButton.gameObject.SetActive(true);
			UIEventListener.Get(bangdingButton.gameObject).onClick += OnBangdingButtonPressed;
		} else {
			bangdingButton.gameObject.SetActive(false);
		}
	}
	
	/// 비활성화.
	protected override void OnDisable() {
		if (uiCreateNicknameButton != null)
			UIEventListener.Get(uiCreateNicknameButton.gameObject).onClick -= OnCreateNicknameButtonPressed;
		if (cancelButton != null)
			UIEventListener.Get(cancelButton.gameObject).onClick -= OnClickCancel;
		if(clearNickNameButton != null) {
			UIEventListener.Get(clearNickNameButton.gameObject).onClick -= OnClickClearNickNameButton;
		}
		if(shuffleNickNameButton != null) {
			UIEventListener.Get(shuffleNickNameButton.gameObject).onClick -= OnClickShuffleNickNameButton;
		}
		// Removal follows the same premium check as OnEnable.
		if(NetworkManager.premiumAccount) {
			if (bangdingButton != null)
				UIEventListener.Get(bangdingButton.gameObject).onClick -= OnBangdingButtonPressed;
		}
	}

	/// <summary>
	/// These empty overrides do not call base, so WindowGUI's Start and OnDestroy never run for
	/// this window.
	/// </summary>
	protected override void Start() {
	}

	protected override void OnDestroy() {
	}

	/// 닉네임 입력 핸들러.
	void OnInputNickname() {
		// Example: a 14-character value is cut to its first 12 characters by Remove(12). The limit
		// is then inserted into the localized message, and the alarm is shown.
		if(uiNicknameInput.value.Length > 12) {
			uiNicknameInput.value = uiNicknameInput.value.Remove(12);

			string message = string.Format(StringTableManager.GetString(ClientMessage.MaxNickNameLength), 12);
			AlarmManager.instance.AlarmClientMessage(message);
		}
	}

	/// 닉네임 생성 버튼 핸들러.
	void OnCreateNicknameButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The label text is passed with true; the server-side handling is inside NetworkManager.
		NetworkManager.instance.OnCreateNicknameGUI(uiNicknameLabel.text, true);
	}

	void OnBangdingButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		string userName = uiNicknameLabel.text;
		// A name that fails GameRule's check stops here without any request being sent.
		if(false == GameRule.instance.VerifyNickName(userName)) {
			return;
		}
		// The request carries the name together with NetworkManager's current siteID.
		NetworkManager.instance.SendBangding(userName, NetworkManager.instance.siteID);
	}

	/// 취소 핸들러.
	void OnClickCancel(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		// Pending intro movies are cleared before this window closes and the title window is
		// reopened.
		GUIMovieManager.instance.Clear();

		GUIManager.instance.CloseWindow(WindowType.MakeNickname);

		TitleGUI_CN tit = GUIManager.instance.GetWindow<TitleGUI_CN>(WindowType.Title);
		// The title window is fetched as TitleGUI_CN so that ReopenWindow can be called on it.
		tit.ReopenWindow();
	}

	void OnClickClearNickNameButton(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		// Clearing the value is a programmatic change to the input.
		uiNicknameInput.value = string.Empty;
	}

	void OnClickShuffleNickNameButton(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Replaces the whole input with a name from NickNameManager.
		uiNicknameInput.value = NickNameManager.instance.GetRandomNickName();
	}
}
