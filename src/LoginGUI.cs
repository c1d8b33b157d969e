/*
 * A login window that fills its captions from the string table on Start and wires its three
 * buttons only while it is enabled. Create-account closes the title and login windows and plays
 * the first intro movie. The login button sends whatever the ID label shows to NetworkManager.
 * Guest login sets guest mode, writes the device's unique identifier into the ID label, sends that
 * as the login ID and closes only the title window.
 */
using UnityEngine;

/// 로그인 UI 클래스.
public class LoginGUI : WindowGUI {
		
	/// UILabel 객체 프로퍼티.
	public UILabel uiID {
		// Read-only access to the serialized ID label; both login handlers send its text as the
		// account ID.
		get { return _uiID; }
	}

	/// UILabel 객체. 계정 아이디를 보여주는 레이블.
	[SerializeField]
	private UILabel _uiID;
	[SerializeField]
	private UIInput IDInput;
	[SerializeField]
	private UILabel uiIDTitle;
	[SerializeField]
	private UIButton uiIDCreateButton;
	[SerializeField]
	private UIButton uiLoginButton;
	[SerializeField]
	private UIButton uiGuestLoginButton;
	[SerializeField]
	private GameObject uiLoginPopup;
	[SerializeField]
	private UILabel uiPopupTitle;

	/// 초기화.
	protected override void Awake() {
		// OnIDInput() 함수 호출이 발생하도록 연결.
		EventDelegate e = new EventDelegate();
		e.target = this;
		e.methodName = "OnIDInput";
		// NGUI resolves this delegate by method name through reflection, so renaming OnIDInput
		// without updating the string silently drops the hookup.
		EventDelegate.Add(IDInput.onChange, e);
	}

	/// 시작.
	protected override void Start() {
		uiIDTitle.text = StringTableManager.GetString(UIText.LoginID);
		uiIDCreateButton.titleText = StringTableManager.GetString(UIText.LoginCreateAccount);
		uiGuestLoginButton.titleText = StringTableManager.GetString(UIText.LoginGuest);
		uiLoginButton.titleText = StringTableManager.GetString(UIText.LoginButtonTitle);
		uiPopupTitle.text = StringTableManager.GetString(UIText.LoginPoupTitle);
		// The captions are assigned before the base Start runs.
		base.Start();
	}
	
	/// 활성화.
	protected override void OnEnable() {
		// Handlers are added on every enable and removed in OnDisable, so repeated enable/disable
		// cycles keep exactly one subscription per button.
		UIEventListener.Get(uiIDCreateButton.gameObject).onClick += OnIDCreateButtonPressed;
		UIEventListener.Get(uiLoginButton.gameObject).onClick += OnLoginButtonPressed;
		UIEventListener.Get(uiGuestLoginButton.gameObject).onClick += OnGuestLoginButtonPressed;
	}
	
	/// 비활성화.
	protected override void OnDisable() {
		// The null checks cover teardown, when Unity may already have destroyed the referenced
		// buttons before OnDisable runs.
		if (uiIDCreateButton != null)
			UIEventListener.Get(uiIDCreateButton.gameObject).onClick -= OnIDCreateButtonPressed;
		if (uiLoginButton != null) {
			UIEventListener.Get(uiLoginButton.gameObject).onClick -= OnLoginButtonPressed;
		}
		if (uiGuestLoginButton != null) {
			UIEventListener.Get(uiGuestLoginButton.gameObject).onClick -= OnGuestLoginButtonPressed;
		}
	}

	/// ID 입력 시작 및 완료 이벤트 핸들러.
	void OnIDInput() {
		if(0 != uiID.text.CompareTo(IDInput.value)) {
			AlarmManager.instance.AlarmClientMessage(ClientMessage.OnlyAlphaNumeric);
		}
	}
	
	/// ID 생성 버튼 이벤트 핸들러.
	private void OnIDCreateButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.CloseWindow(WindowType.Title);
		GUIManager.instance.CloseWindow(WindowType.Login);

		GUIMovieManager.Play(MovieType.IntroFirstPhase);
	}
	
	/// 로그인 버튼 이벤트 핸들러.
	private void OnLoginButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The ID comes from the label, not from IDInput, and the third argument is always empty
		// here.
		NetworkManager.instance.SendLogin("device_id", uiID.text, string.Empty);
	}

	/// 게스트 로그인 버튼 이벤트 핸들러.
	private void OnGuestLoginButtonPressed(GameObject go) {
		// Sound.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Guest로 로그인.
		GameConfig.instance.isGuestMode = true;

		// Name.
		_uiID.text = SystemInfo.deviceUniqueIdentifier;
		// The label is written just above, so uiID reads back the device identifier for this
		// request.
		NetworkManager.instance.SendLogin("device_id", uiID.text, string.Empty);

		// UI.
		GUIManager.instance.CloseWindow(WindowType.Title);
	}
}
