/*
 * Runs the title screen. On enable it builds the data tables, clears the first-time title flag,
 * starts the title music after a short delay and hooks the login button and the tag sprite. It
 * also shows at most one pending anti-addiction or guest-login notice, then resets that error.
 * Pressing login asks NetworkManager to log in. OpenWaitGoLobby and ReopenWindow swap between the
 * login button and the waiting panel.
 */
using System.Collections;
using UnityEngine;

public class TitleGUI_CN : WindowGUI
{
    [SerializeField]
    private UIButton uiLoginButton;
    [SerializeField]
    private GameObject uiWaitGoLobby;
    [SerializeField]
    private UILabel uiWaitGoLobbyLabel;
    [SerializeField]
    private UILabel uiGameVersion;
    [SerializeField]
    private UISprite uiElectroniceTag;

    protected override void Start()
    {
        uiLoginButton.titleText = StringTableManager.GetString(UIText.TitleTouchScreen);
        // Fills the waiting label with its localized text up front, so it is ready before
        // OpenWaitGoLobby shows the panel.
        ChangeWaitText(0);

        if (uiGameVersion != null && uiGameVersion.gameObject != null)
        {
            uiGameVersion.gameObject.SetActive(false);
        }
    }

    protected override void OnEnable()
    {
        // The waiting panel starts hidden; only OpenWaitGoLobby shows it.
        uiWaitGoLobby.SetActive(false);

        GameApp.instance.CreateDataTable();
        GameConfig.instance.isShowTitleAtFirstTime = false;

        StartCoroutine(PlayBGM());

        uiLoginButton.gameObject.SetActive(true);
        // OnDisable removes these handlers, so each enable leaves exactly one handler on each
        // object.
        UIEventListener.Get(uiLoginButton.gameObject).onClick += OnGUILoginButtonPressed;
        UIEventListener.Get(uiElectroniceTag.gameObject).onClick += OnGUIETButtonPressed;
        // Only the three listed codes open a box, and only one box opens. Any other non-success
        // code opens nothing but is still cleared below.
        if (GameConfig.instance.AddictionNoticeError != ErrorCodes.SUCCESS)
        {
            switch (GameConfig.instance.AddictionNoticeError)
            {
                case ErrorCodes.ERROR_ANTI_ADDICTION_LOGIN_TIME_OUT:
                    {
                        MessageBoxData messageBoxData = new MessageBoxData();
                        messageBoxData.messageText = StringTableManager.GetString(UIText.AntiAddictionTimeOutForceLogout);
                        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;

                        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
                    }
                    break;
                case ErrorCodes.ERROR_ANTI_ADDICITON_ERROR_TIME_LOGIN:
                    {
                        MessageBoxData messageBoxData = new MessageBoxData();
                        messageBoxData.messageText = StringTableManager.GetString(UIText.AntiAddictionErrorTimeLogin);
                        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;

                        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
                    }
                    break;
                case ErrorCodes.ERROR_GUEST_LOGIN_TIME_OUT:
                    {
                        MessageBoxData messageBoxData = new MessageBoxData();
                        messageBoxData.messageText = StringTableManager.GetString(UIText.GuestAccountBindNotice);
                        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
                        // Only the guest case attaches a result handler.
                        messageBoxData.OnResultHandler += OnMessageBoxTsiBingAccount;

                        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
                    }
                    break;
            }
            // Cleared after handling so the same notice does not reappear on the next enable.
            GameConfig.instance.AddictionNoticeError = ErrorCodes.SUCCESS;
        }
    }
    void OnMessageBoxTsiBingAccount(MessageBoxResult result)
    {
        // Ignores the result type, so both OK and cancel start account binding.
        NetworkManager.instance.TSILoginBindingUser();
    }

    protected override void OnDisable()
    {
        UIEventListener.Get(uiLoginButton.gameObject).onClick -= OnGUILoginButtonPressed;
        UIEventListener.Get(uiElectroniceTag.gameObject).onClick -= OnGUIETButtonPressed;
    }


    /// <summary>
    /// Yields seven frames before starting the title background music.
    /// </summary>
    IEnumerator PlayBGM()
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        SoundManager.PlayBGM(SoundSceneType.Title,null);
    }

    /// <summary>
    /// Undoes OpenWaitGoLobby: hides the waiting panel, shows the login button again and restarts
    /// the delayed music.
    /// </summary>
    public void ReopenWindow()
    {
        StartCoroutine(PlayBGM());

        uiWaitGoLobby.SetActive(false);
        uiLoginButton.gameObject.SetActive(true);
    }

    public void ChangeWaitText(int current)
    {
        uiWaitGoLobbyLabel.text = 
            string.Format(StringTableManager.GetString(UIText.TitleWaitGoLobby));
    }

    private void OnGUILoginButtonPressed( GameObject go )
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		NetworkManager.instance.TSILogin();
    }

   public void OnGUIETButtonPressed(GameObject go)
    {
        // url 是一个必须的参数
        // 网文游戏备案系统域名外网生产地址http://sq.ccm.gov.cn:80/ccnt/sczr/gameNetTag
          string url = "http://sq.ccm.gov.cn:80/ccnt/sczr/service/business/emark/gameNetTag/"
            + "YOUR_ET_APP_KEY";
        // Opens the tag's web page in the system browser when the tag sprite is clicked.
        Application.OpenURL(url);
    }

    public void OpenWaitGoLobby()
    {  
		// Closes the Login window first, then replaces the login button with the waiting panel.
		GUIManager.instance.CloseWindow(WindowType.Login);
        uiWaitGoLobby.SetActive(true);
        uiLoginButton.gameObject.SetActive(false);
    }
}
