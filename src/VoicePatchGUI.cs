using System.Collections;
using System;
using UnityEngine;

public class VoicePatchGUI : WindowGUI
{
    public delegate void OnCompletePatchHandler();

    public event OnCompletePatchHandler OnCompletePatchEvent;

    private const float PatchTimeLimit = 30f;
    private const float PatchTimeLimitMax = 120f;
    [SerializeField]
    private GameObject parentObject;
    [SerializeField]
    private UISlider _uiPatchProgressCurrent;
    [SerializeField]
    private UISlider _uiPatchProgressWhole;
    [SerializeField]
    private UILabel _uiPatchMessage;

    [SerializeField]
    private UILabel _uiVoicePatchTitle;

    private NPatch.LauncherHandler patchHandler = new VoicePatchHanlder();
    private PatchMode mode;
    private float lastPatchTime;
    private bool isShowedPatchRetryMessageBox = false;
    private bool isShowedInternetConnectionMessageBox = false;

    private delegate void ResultOfInternetConnectionDelegate(bool connected);

    private bool isCheckingInternetConnection = false;
    private bool isConnectedInternet = false;
    private bool isUsePrepareProgressBar = false;
    private bool isProgress30Percent = false;
    private bool isProgress70Percent = false;
    private float preparingPatchPercentage = -1f;
    private float currentPatchTimeLimit = PatchTimeLimit;

    public enum PatchMode
    {
        None,
        QueryInternetConnection,
        Prepare,
        Start,
        Download,
        Install,
        Finish,
    };

    /// <summary>
    /// 进度条
    /// </summary>
    private UISlider uiPatchProgressCurrent { get { return _uiPatchProgressCurrent; } }
    private UISlider uiPatchProgressWhole { get { return _uiPatchProgressWhole; } }
    /// <summary>
    /// 补丁信息
    /// </summary>
    private UILabel uiPatchMessage { get { return _uiPatchMessage; } }

    private UILabel uiVoicePatchTitle { get { return _uiVoicePatchTitle; } }

    protected override void Start()
    {
        uiPatchMessage.text = string.Empty;
        uiVoicePatchTitle.text = StringTableManager.GetString(UIText.HeroVoicePatchTitle);
        currentPatchTimeLimit = PatchTimeLimit;

        base.Start();
    }

    public static bool IsUserInLobby()
    {
        if (TitleSceneManager.instance == null)
        {
            return true;
        }

        return false;
    }

    public void SetPatchProgressPercentage(float current, float whole)
    {
        // 更新滚动条
        uiPatchProgressCurrent.value = current;
        uiPatchProgressWhole.value = whole;

        int hus = (int)(whole * 100f);

        lastPatchTime = 0f;
    }

    private VALRITOLanguage _voicePatchLanguage = VALRITOLanguage.None;
    public VALRITOLanguage voicePatchLanguage
    {
        get
        {
            if (_voicePatchLanguage == VALRITOLanguage.None)
                return VALRITOLanguage.Chinese_CN;
#if NPATCH_IGNORE_LANGUAGE
			return VALRITOLanguage.Chinese_CN;
#endif

            if (_voicePatchLanguage == VALRITOLanguage.None)
                return GameConfig.instance.language;

            return _voicePatchLanguage;
        }
        set
        {
            _voicePatchLanguage = value;
        }
    }

    public void SetPatchMode(PatchMode patchMode)
    {
        mode = patchMode;


        long totalPercentage = 0;
        
        VoicePatchHanlder voicePatchHanlder = patchHandler as VoicePatchHanlder;
        if (voicePatchHanlder != null)
            totalPercentage = voicePatchHanlder.totalProcessPercentage;

        if (mode == PatchMode.None)
        {
            uiPatchMessage.text = StringTableDefineManager.GetString(ClientMessageDefine.PrepareToPatch);
            uiPatchProgressWhole.gameObject.SetActive(false);
            uiPatchProgressCurrent.gameObject.SetActive(false);
        }
        else if (mode == PatchMode.Download)
        {
            uiPatchMessage.text = string.Format("{0}({1}%)", StringTableDefineManager.GetString(ClientMessageDefine.PatchingResources),
                (int)totalPercentage);
            uiPatchProgressWhole.gameObject.SetActive(true);
            uiPatchProgressCurrent.gameObject.SetActive(true);
        }
        else if (mode == PatchMode.Install)
        {
            uiPatchMessage.text = string.Format("{0}({1}%)", StringTableDefineManager.GetString(ClientMessageDefine.PatchProgress),
                (int)totalPercentage);
        }
        else if (mode == PatchMode.Finish)
        {
            if (totalPercentage != 0)
                uiPatchMessage.text = string.Format("{0}({1}%)", StringTableDefineManager.GetString(ClientMessageDefine.PatchProgress),
                    (int)100);
            SetPatchProgressPercentage(1f, 1f);
        }
        else
        {
            uiPatchMessage.text = StringTableDefineManager.GetString(ClientMessageDefine.PrepareToPatch);
        }

        lastPatchTime = 0;
    }

    protected override void Awake()
    {
        ReadyPatch();
    }

    protected override void OnEnable()
    {
        SetPatchProgressPercentage(0f, 0f);
        StartCoroutine(UpdatePreparingPatchBar());
        lastPatchTime = -1f;
    }

    protected override void OnDisable()
    {
        if (uiPatchProgressWhole != null)
            uiPatchProgressWhole.gameObject.SetActive(false);
    }

    protected override void OnDestroy()
    {
    }

    protected override void Update()
    {
        if (mode == PatchMode.None)
        {
            mode = PatchMode.QueryInternetConnection;
            InitConnection();
        }
        else if (mode == PatchMode.QueryInternetConnection)
        {
            if (PreparePatch() == true)
            {
                mode = PatchMode.Prepare;
            }
            mode = PatchMode.Prepare;
        }
        else if (mode == PatchMode.Prepare)
        {
            StartPatch();
        }

        if (patchHandler != null)
        {
            VoicePatchHanlder handler = patchHandler as VoicePatchHanlder;
            if (handler != null && handler.IsShowMessageBoxForConnection() == true)
            {
                lastPatchTime = 0f;
                return;
            }
        }

        if (Global.IsValidValue(lastPatchTime) == true && mode != PatchMode.Finish)
        {
            lastPatchTime += Time.deltaTime;

            if (lastPatchTime >= currentPatchTimeLimit)
            {
                if (isShowedPatchRetryMessageBox == false)
                {
                    currentPatchTimeLimit = Mathf.Min(currentPatchTimeLimit * 2f, PatchTimeLimitMax);
                    Debug.Log("currentPatchTimeLimit = " + currentPatchTimeLimit);
                }

                ShowPatchRetryMessageBox(NPatch.ERRORLEVEL.NET_CONNECTIONTIMEOUT, OnPatchRetryMessageBox);
            }
        }
    }

    IEnumerator UpdatePreparingPatchBar()
    {
        string mesasge = StringTableDefineManager.GetString(ClientMessageDefine.PrepareToPatch);
        float accumSecs = 0;
        int accumCount = 0;
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(256);
        while (mode != PatchMode.Download && mode != PatchMode.Install)
        {
            stringBuilder.Remove(0, stringBuilder.Length);
            stringBuilder.Append(mesasge);

            for( int i = 0; i < 3; i++ )
            {
                if (i < accumCount)
                {
                    stringBuilder.Append(".");
                }
                else
                {
                    stringBuilder.Append("[1e1e17].");
                }
            }
            accumSecs += Time.deltaTime;
            if (accumSecs > 0.5f)
            {
                accumSecs = 0f;
                if (++accumCount > 3)
                {
                    accumCount = 0;
                }
            }
            uiPatchMessage.text = stringBuilder.ToString();
            yield return null;
        }
    }

    void CheckInternetConnection()
    {
        bool isNetworkConnected = NPatch.HWChecker.Instance.IsConnectedInternet;
    }

    void OnReceivedInternetConnectionEvent(bool connected)
    {
        isConnectedInternet = connected;
    }

    void InitConnection()
    {
        isCheckingInternetConnection = false;
        isConnectedInternet = false;
        isShowedInternetConnectionMessageBox = false;
        isShowedPatchRetryMessageBox = false;
        StartCheckInternetConnection(OnReceivedInternetConnectionEvent);
    }

    void StartCheckInternetConnection(ResultOfInternetConnectionDelegate handler)
    {
        isCheckingInternetConnection = true;
        
        {
#if UNITY_ANDROID && !UNITY_EDITOR
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.garnorex.wknationshitrequiem.SplashDemoActivity");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("pingCheck");
            }
            catch (Exception)
            {
            }
#endif
        }
    }

    bool PreparePatch()
    {
        if (isCheckingInternetConnection == true || isShowedInternetConnectionMessageBox == true)
            return false;

        if (isConnectedInternet == false)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableDefineManager.GetString(ClientMessageDefine.InternetIsNotConnected), OnInternetConnectionMessageBox, false);
            isShowedInternetConnectionMessageBox = true;
            return false;
        }

        return true;
    }

    void OnInternetConnectionMessageBox(MessageBoxResult result)
    {
        SetPatchMode(PatchMode.None);
        isShowedInternetConnectionMessageBox = false;
    }

    public void ReadyPatch()
    {
        SetPatchMode(PatchMode.None);
    }

    public void StartPatch()
    {
        string tagPaatchCanceled = Global.tagVoicePatchCanceled;
        var isCanceled = ES2.Exists(tagPaatchCanceled) ? ES2.Load<bool>(tagPaatchCanceled) : false;

        if (IsUserInLobby() == false && isCanceled == true)
        {
            EndPatch(true, false);
            return;
        }

        SetPatchMode(PatchMode.Start);

        // 通过补丁的形式覆盖替换已经解压以及被热更新下载的任何资源
        string pathResources = Global.defaultDataPath + "/VoiceResources/";
#if FORCE_RELEASE_SETTINGS
#if UNITY_EDITOR_WIN || UNITY_EDITOR_OSX
		string platformDir = "android";
#elif !NGUI_REMOVE_PLATFORM_CHECK
        string platformDir = "windows";
#endif
#else
#if UNITY_ANDROID && !UNITY_EDITOR
        string platformDir = "android";
#elif UNITY_IPHONE && !UNITY_EDITOR
        string platformDir = "ios";
#elif !NGUI_REMOVE_PLATFORM_CHECK
        string platformDir = "windows";
#endif
#endif
        string urlResources = string.Empty;
        urlResources = string.Format("{0}/voice/{1}/{2}", NetworkDefine.urlPatchServer, platformDir, GameDefs.VoiceVersion);

        bool isLooped = false;
#if UNITY_EDITOR_WIN
        isLooped = true;
#endif
        if (isLooped
            || NPatch.Util.IsVaildURL(urlResources + "/pack/info/final.version.txt") == false)
        {
            EndPatch(true, false);

            if (IsUserInLobby() == true)
            {
                MessageBoxData messageBoxData = new MessageBoxData();
                messageBoxData.SetMessageBoxData(StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_INPUTERROR)
                    , null, MessageBoxShowType.OK);

                MessageBoxManager.instance.RequestOpen(ref messageBoxData);
            }
            return;
        }

        NPatchLauncherBehaviour.PatchStart(pathResources, urlResources, patchHandler);
    }

    public void EndPatch(bool isCanceled, bool hasLastestVersion)
    {
        SetPatchMode(PatchMode.Finish);

		if (isCanceled == false && hasLastestVersion == false)
		{
			VoiceLanguageManager.currentVoiceLanguageType = VoiceLanguageManager.GetVoiceLanguageTypeFromVALRITOLanguage(voicePatchLanguage);
		}

        if (OnCompletePatchEvent != null)
        {
            OnCompletePatchEvent();
        }

        CloseWindow();

        if ( IsUserInLobby() == true)
        {
            EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.VoicePatchGUI);

            if (isCanceled == false)
            {
                if (hasLastestVersion == true)
                {
                    MessageBoxData messageBoxData = new MessageBoxData();
                    messageBoxData.SetMessageBoxData(StringTableManager.GetString(UIText.HeroVoiceLastestVersion)
                        , null, MessageBoxShowType.OK);

                    MessageBoxManager.instance.RequestOpen(ref messageBoxData);
                }
                else
                {
                    MessageBoxData messageBoxData = new MessageBoxData();
                    messageBoxData.SetMessageBoxData(StringTableManager.GetString(UIText.HeroVoiceDownloadCompleted)
                        , null, MessageBoxShowType.OK);

                    MessageBoxManager.instance.RequestOpen(ref messageBoxData);
                }
            }
        }
		GameStatistics.instance.SendFunnel("05_DownLoad2_Complete");
    }

    public void ShowPatchRetryMessageBox(NPatch.ERRORLEVEL errorLevel, MessageBoxData.DelegateResultHanlder handler = null)
    {
        if (isShowedPatchRetryMessageBox == true)
        {
            return;
        }

		string clientMessage = string.Empty;
		switch(errorLevel)
		{
		case NPatch.ERRORLEVEL.INPUT_ERROR:
			clientMessage = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_INPUTERROR);
			break;
		case NPatch.ERRORLEVEL.SERVER_ERROR:
		case NPatch.ERRORLEVEL.INFOFILE_ERROR:
		case NPatch.ERRORLEVEL.TOTALSIZE_ERROR:
		case NPatch.ERRORLEVEL.DEFECTSIZE_ERROR:
			clientMessage = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_LOADSYSTEMINFO);
			break;
		
		case NPatch.ERRORLEVEL.NET_VERIFYFAIL:
		case NPatch.ERRORLEVEL.NET_CONNECTFAIL:
		case NPatch.ERRORLEVEL.NET_INITFAIL:
		case NPatch.ERRORLEVEL.NET_CONNECTTIMEOUT:
		case NPatch.ERRORLEVEL.NET_CONNECTIONTIMEOUT:
		case NPatch.ERRORLEVEL.NET_SOCKETERROR:
		case NPatch.ERRORLEVEL.LOCAL_SAVEERROR:
			clientMessage = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_NEEDRETRY);
			break;
		case NPatch.ERRORLEVEL.LOCAL_PACKCHECKFAIL:
		case NPatch.ERRORLEVEL.VERSION_ERROR:
		case NPatch.ERRORLEVEL.ALREADYUPDATED:
		case NPatch.ERRORLEVEL.LOCAL_ERROR:
		case NPatch.ERRORLEVEL.LOCAL_READLINEERROR:
			clientMessage = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_NEEDRETRYAFTERREMOVE);
			break;
		}

		if (clientMessage != null && errorLevel != NPatch.ERRORLEVEL.NONE)
			clientMessage = string.Format("{0} ({1})", clientMessage, (int)errorLevel);

		AlarmManager.instance.AlarmClientMessage(clientMessage, handler, false);

        isShowedPatchRetryMessageBox = true;
        lastPatchTime = -1f;
    }

    void OnPatchRetryMessageBox(MessageBoxResult result)
    {
        SetPatchMode(PatchMode.None);
        isShowedPatchRetryMessageBox = false;
    }

    public void OpenVoicePatchWindow()
    {
        parentObject.SetActive(true);
    }

    public void CloseVoicePatchWindow()
    {
        parentObject.SetActive(false);
    }

    public void ResetPatchTime()
    {
        lastPatchTime = 0;
    }
}

internal class VoicePatchHanlder : NPatch.LauncherHandler
{
    private enum WIfiConnectionConfirmMode
    {
        None = 0,
        ConnectedToWifi,
        ShowMessageBoxForConnection,
        ConnectedToMobile,
    }

    private WIfiConnectionConfirmMode wIfiConnectionConfirmMode;
    private bool storageCheckConfirmMode = false;
    private bool isShowQueryMessageBox;
    private bool isShowProgressWindow;
    private bool isAcceptedDownload = false;
    private bool isCanceledDownload = false;

    public NPatch.ERRORLEVEL errorLevel;
    public long totalProcessPercentage;
    public long taskProcessPercentage;
    public NPatch.Status status;
    public string totalStatus = string.Empty;
    public string errorString = string.Empty;

    private bool hasLatestVersion = true;

    public bool IsShowMessageBoxForConnection()
    {
        if (wIfiConnectionConfirmMode == WIfiConnectionConfirmMode.ShowMessageBoxForConnection)
        {
            return true;
        }

        return false;
    }

    private void OnConfirmVoiceDownload(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.Cancel)
        {
            isCanceledDownload = true;
            isShowQueryMessageBox = false;
            ES2.Save(true, Global.tagVoicePatchCanceled);
        }
        else
        {

            if (GameApp.instance == null || GameApp.instance.gameSceneType ==  GameSceneType.TITLE)
            {
                GameStatistics.instance.SendFunnel("04_DownLoad2_Start");
            }

            isAcceptedDownload = true;
            isShowQueryMessageBox = false;
            ES2.Save(false, Global.tagVoicePatchCanceled);
        }
    }

    private VoicePatchGUI GetVoicePatchGUI()
    {
        if (TitleSceneManager.instance != null)
        {
            return TitleSceneManager.instance.uiVoicePatchGUI;
        }

        if (GUIManager.instance != null)
        {
            VoicePatchGUI gui = GUIManager.instance.GetWindow(WindowType.VoicePatchGUI) as VoicePatchGUI;
            if (gui != null)
            {
                return gui;
            }
        }

        return null;
    }

    public override NPatch.Launcher.Task.TaskResult OnCheckStart()
    {
        hasLatestVersion = false;
        VoicePatchGUI patchGUI = GetVoicePatchGUI();
        {
            if (patchGUI != null)
            {
                patchGUI.ResetPatchTime();
            }
        }

        if (isShowQueryMessageBox == false && isAcceptedDownload == false && isCanceledDownload == false)
        {
            MessageBoxData mbData = new MessageBoxData();

            string message = string.Empty;
            int downloadMB_CN = VoiceLanguageManager.instance.GetPatchSize(VoiceLanguageType.Chinese_CN);
            message = string.Format(StringTableManager.GetString(UIText.HeroVoiceAskDownloadInTitle), downloadMB_CN);
            


            mbData.SetMessageBoxData(message, OnConfirmVoiceDownload, MessageBoxShowType.OK_CANCEL);
            mbData.allowBackgroundTouch = false;
            MessageBoxManager.instance.RequestOpen(ref mbData);

            isShowQueryMessageBox = true;
            return NPatch.Launcher.Task.TaskResult.PENDING;
        }
        else
            if (isAcceptedDownload == false && isCanceledDownload == false)
            {
                return NPatch.Launcher.Task.TaskResult.PENDING;
            }
            else
            {
                if (isCanceledDownload == true)
                {
                    return NPatch.Launcher.Task.TaskResult.CANCELED;
                }

                if (isAcceptedDownload == true && isShowProgressWindow == false)
                {
                    if (patchGUI != null)
                    {
                        patchGUI.OpenVoicePatchWindow();
                        isShowProgressWindow = true;
                    }
                    else
                    {
                        isCanceledDownload = true;
                        return NPatch.Launcher.Task.TaskResult.CANCELED;
                    }
                }
            }

        return NPatch.Launcher.Task.TaskResult.OK;
    }

    void OnWifiConnectionMessageBox(MessageBoxResult result)
    {
        wIfiConnectionConfirmMode = WIfiConnectionConfirmMode.ConnectedToMobile;
    }

    void OnStorageCheckMessageBox(MessageBoxResult result)
    {
        storageCheckConfirmMode = false;
    }

    public override void OnProcessAtMainThread(NPatch.Status patchStatus)
    {
        status = patchStatus;
        totalStatus = status.totalStatus;
        if (status.totalSize != 0 && status.taskSize != 0)
        {
            totalProcessPercentage = (status.totalProcessedSize * 100) / status.totalSize;
            taskProcessPercentage = (status.taskProcessedSize * 100) / status.taskSize;

            VoicePatchGUI patchGUI = GetVoicePatchGUI();
            if (patchGUI == null)
            {
                return;
            }

            patchGUI.SetPatchProgressPercentage(taskProcessPercentage * 0.01f, totalProcessPercentage * 0.01f);
        }
    }

    public override void OnStartDownloadPack(string fileName, int order)
    {
        VoicePatchGUI patchGUI = GetVoicePatchGUI();
        if (patchGUI == null)
        {
            return;
        }

        patchGUI.SetPatchMode(VoicePatchGUI.PatchMode.Download);
    }

    public override void OnStartInstallPack(string fileName, int order)
    {
        VoicePatchGUI patchGUI = GetVoicePatchGUI();
        if (patchGUI == null)
        {
            return;
        }

        patchGUI.SetPatchMode(VoicePatchGUI.PatchMode.Install);
    }

    bool DeleteDirectory(string path, int retry)
    {
        while (retry > 0)
        {
            try
            {
                System.IO.Directory.Delete(path,  true);
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                return true;
            }
            catch (System.IO.IOException)
            {
                retry--;
                continue;
            }
            return true;
        }
        return false;
    }

    void RestartPatch()
    {
        VoicePatchGUI patchGUI = GetVoicePatchGUI();
        if (patchGUI == null)
        {
            return;
        }

        patchGUI.ReadyPatch();
    }

    public void OnAcceptRetryPatchAfterRemove(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.OK)
        {
            VoicePatchGUI patchGUI = GetVoicePatchGUI();
            if (patchGUI == null)
            {
                return;
            }

            string pathResources = Global.defaultDataPath + "/VoiceResources/";
            DeleteDirectory(pathResources, 5);

            RestartPatch();
        }
    }

    public void OnAcceptRetryPatch(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.OK)
        {
            RestartPatch();
        }
    }

    public override void OnFinish(NPatch.ERRORLEVEL patchErrorLevel, string patchErrorString)
    {
        errorLevel = patchErrorLevel;
        errorString = patchErrorString;
        if (errorLevel != NPatch.ERRORLEVEL.NONE)
        {
            MessageBoxData.DelegateResultHanlder handler = null;
            if (errorLevel == NPatch.ERRORLEVEL.LOCAL_PACKCHECKFAIL
                || errorLevel == NPatch.ERRORLEVEL.VERSION_ERROR
                || errorLevel == NPatch.ERRORLEVEL.LOCAL_ERROR
                || errorLevel == NPatch.ERRORLEVEL.LOCAL_READLINEERROR)
            {
                handler = OnAcceptRetryPatchAfterRemove;
            }
            else if (errorLevel == NPatch.ERRORLEVEL.NET_VERIFYFAIL 
                || errorLevel == NPatch.ERRORLEVEL.NET_CONNECTFAIL 
                || errorLevel == NPatch.ERRORLEVEL.NET_INITFAIL 
                || errorLevel == NPatch.ERRORLEVEL.NET_CONNECTTIMEOUT 
                || errorLevel == NPatch.ERRORLEVEL.NET_CONNECTIONTIMEOUT 
                || errorLevel == NPatch.ERRORLEVEL.NET_SOCKETERROR
                || errorLevel == NPatch.ERRORLEVEL.LOCAL_SAVEERROR)
            {
                handler = OnAcceptRetryPatch;
            }
            else if (errorLevel == NPatch.ERRORLEVEL.ALREADYUPDATED)
            {
                try
                {
                    int localversion = (int)NPatchLauncherBehaviour.Instance.LanucherCore.LocalResourceVersion;
                    int versionfile = (int)NPatchLauncherBehaviour.Instance.LanucherCore.ResourceFinalVersion;
                    int diff = localversion - versionfile;
                    if (diff == 1)
                    {
                        VoicePatchGUI patchGUI = GetVoicePatchGUI();
                        if (patchGUI == null)
                        {
                            return;
                        }

                        patchGUI.EndPatch(false, true);
                        return;
                    }
                    else
                    {
                        handler = OnAcceptRetryPatchAfterRemove;
                    }
                }
                catch (Exception)
                {
                    handler = OnAcceptRetryPatchAfterRemove;
                }
                
            }

            {
                VoicePatchGUI patchGUI = GetVoicePatchGUI();
                if (patchGUI == null)
                {
                    return;
                }

                patchGUI.ShowPatchRetryMessageBox(patchErrorLevel, handler);
            }
        }
        else
        {
            VoicePatchGUI patchGUI = GetVoicePatchGUI();
            if (patchGUI == null)
            {
                return;
            }
            patchGUI.EndPatch(isCanceledDownload, hasLatestVersion);
        }
    }
}
