/*
 * Drives the title-screen patch flow as a per-frame state machine and shows its progress. Update
 * moves mode from None through QueryInternetConnection and Prepare. Once the EnablePatchGUI event
 * arrives, or a 15 s fallback applies, it calls StartPatch, which hands the download to
 * NPatchLauncherBehaviour together with a PatchHanlder. That handler receives the launcher's
 * callbacks and reaches back to this window through TitleSceneManager.instance.uiPatchGUI to
 * switch modes, move the sliders, and finally call EndPatch or show a retry box. A watchdog in
 * Update raises a retry box when nothing changes within a time limit, and dismissing a retry or
 * connection box calls SetPatchMode(None) to run the flow again.
 */
using System;
using UnityEngine;
using NPatch;
using System.Collections;
using System.Text;

public class PatchGUI : WindowGUI
{
	public delegate void OnCompletePatchHandler();
	public event OnCompletePatchHandler OnCompletePatchEvent;

	/// <summary>
	/// Update's switch acts only on None, QueryInternetConnection and Prepare. The initial
	/// WaitForServerInfo idles until ReadyPatch sets None. The later modes are set by StartPatch,
	/// the handler's callbacks and EndPatch.
	/// </summary>
	public enum PatchMode
	{
		None,
		WaitForServerInfo,
		QueryInternetConnection,
		Prepare,
		Start,
		Download,
		Install,
		Finish,
	}

	/// <summary>
	/// Starting watchdog limit in seconds. Update doubles currentPatchTimeLimit on each fresh
	/// timeout and caps it at PatchTimeLimitMax, giving 30, 60, 120, 120.
	/// </summary>
	private const float PatchTimeLimit = 30f;
	private const float PatchTimeLimitMax = 120f;

	private PatchMode mode = PatchMode.WaitForServerInfo;
	[SerializeField] private CartoonGUI uiCartoon;
	[SerializeField] private GameObject uiScene;
	[SerializeField] private UISprite uiLogo;

	[SerializeField] private UISlider _uiPatchProgressPrepare;
	[SerializeField] private UISlider _uiPatchProgressCurrent;
	[SerializeField] private UISlider _uiPatchProgressWhole;
	[SerializeField] private UILabel _uiPatchPercentWhole;
	[SerializeField] private GameObject cyletixLogo;
	[SerializeField] private UILabel _uiPatchMessage;

	/// <summary>
	/// Seconds since the last progress or mode change. OnEnable and ShowPatchRetryMessageBox write
	/// -1 to switch the watchdog off; SetPatchMode and SetPatchProgressPercentage write 0 to
	/// restart the count.
	/// </summary>
	private float lastPatchTime;
	private bool isShowedPatchRetryMessageBox;
	private bool isShowedInternetConnectionMessageBox;
	private bool isCheckingInternetConnection;
	private bool isConnectedInternet;
	/// <summary>
	/// Set by the EnablePatchGUI event or by the 15 s fallback in Update. The Prepare state calls
	/// StartPatch once this is true.
	/// </summary>
	private bool isReceivedCountryCode;
	/// <summary>
	/// Chooses between the looping prepare slider and the animated-dots message, both in
	/// UpdatePreparingPatchBar and in SetPatchMode(None).
	/// </summary>
	private bool isUsePrepareProgressBar;
	private float elapsedTimeCountryCode;
	private bool isProgress30Percent;
	private bool isProgress70Percent;

	/// <summary>
	/// The launcher reports to this handler, and the handler calls back into the window found
	/// through TitleSceneManager rather than through this field.
	/// </summary>
	private LauncherHandler patchHandler = new PatchHanlder();

	private float preparingPatchPercentage = -1.0f;
	private float currentPatchTimeLimit = 30f;

	UISlider uiPatchProgressPrepare
	{ get { return _uiPatchProgressPrepare; } }
	UISlider uiPatchProgressCurrent
	{ get { return _uiPatchProgressCurrent; } }
	UISlider uiPatchProgressWhole
	{ get { return _uiPatchProgressWhole; } }
	UILabel uiPatchPercentWhole
	{ get { return _uiPatchPercentWhole; } }
	UILabel uiPatchMessage
	{ get { return _uiPatchMessage; } }


    protected override void Start()
    {
	 
        cyletixLogo.SetActive(false);

		uiPatchMessage.text = string.Empty;

		// The watchdog starts at the base limit; only Update raises it.
		currentPatchTimeLimit = PatchTimeLimit;

        base.Start();
    }

	/// <summary>
	/// Takes fractions from 0 to 1 for the current file and for the whole patch. The label
	/// truncates the whole fraction, so 0.996 shows 99. Each call zeroes lastPatchTime, so steady
	/// progress keeps the watchdog from firing.
	/// </summary>
	public void SetPatchProgressPercentage(float current, float whole)
	{
		uiPatchProgressCurrent.value = current;
		uiPatchProgressWhole.value = whole;
		var percentage = (int)(whole * 100.0f);
		uiPatchPercentWhole.text = percentage.ToString();
		lastPatchTime = 0;
	}

	public void SetPatchMode(PatchMode patchMode)
	{
		mode = patchMode;

		// Stays 0 unless patchHandler is a PatchHanlder.
		long totalProcessPercentage = 0;
		
		var hanlder = patchHandler as PatchHanlder;
		if (hanlder != null)
		{
			totalProcessPercentage = hanlder.totalProcessPercentage;
		}
		switch(mode)
		{
		case PatchMode.None:
			{
				uiPatchMessage.text = StringTableDefineManager.GetString(ClientMessageDefine.PrepareToPatch);
				if(isUsePrepareProgressBar == true)
					uiPatchProgressPrepare.gameObject.SetActive(true);
				else
					uiPatchProgressPrepare.gameObject.SetActive(false);
				uiPatchProgressWhole.gameObject.SetActive(false);
				uiPatchProgressCurrent.gameObject.SetActive(false);
			}
			break;
		case PatchMode.WaitForServerInfo:
			// Returns before the watchdog reset at the end, so lastPatchTime keeps its value.
			return;
		case PatchMode.Download:
			{
				uiPatchMessage.text = string.Format("{0}({1}%)", StringTableDefineManager.GetString(ClientMessageDefine.PatchingResources),
														totalProcessPercentage);
				uiPatchProgressPrepare.gameObject.SetActive(false);
				uiPatchProgressWhole.gameObject.SetActive(true);
				uiPatchProgressCurrent.gameObject.SetActive(true);
			}
			break;
		case PatchMode.Install:
			{
				uiPatchMessage.text = string.Format("{0}({1}%)", StringTableDefineManager.GetString(ClientMessageDefine.PatchProgress),
				                                         totalProcessPercentage);
			}
			break;
		case PatchMode.Finish:
			{
				// Shows 100% only if the handler reported some progress; otherwise the previous
				// message stays.
				if(totalProcessPercentage != 0)
				{
					uiPatchMessage.text = string.Format("{0}({1}%)", StringTableDefineManager.GetString(ClientMessageDefine.PatchProgress),
					                                    100);
				}

				uiPatchProgressPrepare.value = 1.0f;
				SetPatchProgressPercentage(1.0f, 1.0f);
			}
			break;
		// Start, Prepare and QueryInternetConnection land here.
		default:
			uiPatchMessage.text = StringTableDefineManager.GetString(ClientMessageDefine.PrepareToPatch);
			break;
		}

		lastPatchTime = 0;
	}

    protected override void Awake()
    {
        // Unsubscribed in OnDestroy, which checks that EventGenerator.instance still exists.
        EventGenerator.instance.OnGUIEvent += OnGUIEvent;
    }

    protected override void OnEnable()
    {
        var logoName = SpriteManager.GetTitleLogoSprite();
        uiLogo.atlas = AtlasManager.GetAtlas(AtlasType.TitleLogo, logoName);
        uiLogo.spriteName = logoName;

        uiScene.SetActive(true);

		SoundManager.PlayBGM(SoundSceneType.Title);

		SetPatchProgressPercentage(0f, 0f);
		StartCoroutine(UpdatePreparingPatchBar());

		// Must come after SetPatchProgressPercentage, which zeroes lastPatchTime. Writing -1 here
		// keeps the watchdog off until the first mode change. The coroutine above ends once mode
		// reaches Download or Install.
		lastPatchTime = -1f;
    }

    protected override void OnDisable()
    {
		if(uiPatchProgressWhole != null)
			uiPatchProgressWhole.gameObject.SetActive(false);
    }

    protected override void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnGUIEvent -= OnGUIEvent;
        }
    }

    protected override void Update()
    {
		switch(mode)
		{
		case PatchMode.None:
			{
				// Mode advances before InitConnection, so the reset runs only once per restart.
				mode = PatchMode.QueryInternetConnection;
				InitConnection();
			}
			break;
		case PatchMode.QueryInternetConnection:
			{
				// PreparePatch may open the no-connection box; the mode advances to Prepare in
				// either case.
				if(PreparePatch() == true)
				{
					mode = PatchMode.Prepare;
				}
				mode = PatchMode.Prepare;
				break;
			}
		case PatchMode.Prepare:
			{
				if(isReceivedCountryCode == true)
				{
					// StartPatch sets mode to Start, so this branch runs only once.
					StartPatch();
				}
				else
				{
					elapsedTimeCountryCode += Time.deltaTime;
					// After 15 s without the event, default server nodes are applied, but only
					// when NetworkDefine.IsNeedPatchServerNodeAddresses() is true. Otherwise it
					// keeps waiting and logs every frame.
					if(elapsedTimeCountryCode > 15.0f)
					{						
						Debug.Log("Not Received Server Info!! Set to default");
						if (NetworkDefine.IsNeedPatchServerNodeAddresses())
						{
							GameConfig.instance.SetServerNodeWithDefault();
							isReceivedCountryCode = true;
							elapsedTimeCountryCode = 0.0f;
						}
					}
				}
			}
			break;
		}

		if (patchHandler != null)
		{
			var patcher = patchHandler as PatchHanlder;
			// While the handler's connection box is up, the watchdog is held at 0 and skipped.
			if (patcher != null && patcher.IsShowMessageBoxForConnection() == true)
			{
				lastPatchTime = 0;
				return;
			}
		}

		if(Global.IsValidValue(lastPatchTime) == true && mode != PatchMode.Finish)
		{
			lastPatchTime += Time.deltaTime;
			if(lastPatchTime >= currentPatchTimeLimit)
			{
				if(isShowedPatchRetryMessageBox == false)
				{
					// Doubles only when no retry box is already showing: 30 becomes 60 on the
					// first timeout and 60 becomes 120 on the next.
					currentPatchTimeLimit = Mathf.Min(currentPatchTimeLimit * 2, PatchTimeLimitMax);
					Debug.Log("currentPatchTimeLimit = " + currentPatchTimeLimit);
				}

				// Repeat calls are ignored while the box is up. The call also sets lastPatchTime
				// to -1.
				ShowPatchRetryMessageBox(ERRORLEVEL.TIMEOUT, OnPatchRetryMessageBox);
			}
		}
    }

	#region Private Methods
	/// <summary>
	/// Runs each frame until the download or install starts. It either loops the prepare slider or
	/// animates dots after the prepare message.
	/// </summary>
	private IEnumerator UpdatePreparingPatchBar()
	{
		var mesasge = StringTableDefineManager.GetString(ClientMessageDefine.PrepareToPatch);
		var accumSecs = 0.0f;
		int accumCount = 0;

		var builder = new StringBuilder(256);

		uiPatchProgressPrepare.value = 0.0f;
		while(mode != PatchMode.Download &&
		      mode != PatchMode.Install)
		{
			if(isUsePrepareProgressBar == true)
			{
				// Gains 0.1 per second and wraps to 0 once past 1, so one loop takes 10 s.
				var percentage = uiPatchProgressPrepare.value + (Time.deltaTime * 0.1f);
				if(percentage > 1.0f)
				{
					uiPatchProgressPrepare.value = 0.0f;
				}
				else
				{
					uiPatchProgressPrepare.value = percentage;
				}
			}
			else
			{
				// Rebuilds the text each frame as accumCount plain dots followed by the
				// "[1e1e17]." piece for the rest of the three. For example, accumCount 2 gives two
				// plain dots and one such piece.
				builder.Remove(0, builder.Length);

				builder.Append(mesasge);
				for(int i=0; i<3; ++i)
				{
					if(i < accumCount)
					{
						builder.Append(".");
					}
					else
					{
						builder.Append("[1e1e17].");
					}
				}

				accumSecs += Time.deltaTime;
				// accumCount steps 0, 1, 2, 3 and back to 0, once every 0.5 s, so a cycle lasts 2
				// s.
				if(accumSecs > 0.5f)
				{
					accumSecs = 0.0f;
					if(++accumCount > 3)
					{
						accumCount = 0;
					}
				}
				uiPatchMessage.text = builder.ToString();
			}
			yield return null;
		}
	}
	#endregion

	#region Internet Connection Check

	private delegate void ResultOfInternetConnectionDelegate(bool connected);

	private void CheckInternetConnection()
	{
		bool connected = HWChecker.Instance.IsConnectedInternet;
	}

	private void OnReceivedInternetConnectionEvent(bool connected)
	{
		isConnectedInternet = connected;
	}

	/// <summary>
	/// Clears both message-box flags so a restarted flow can show them again.
	/// </summary>
	private void InitConnection()
	{
		isCheckingInternetConnection = false;
		isConnectedInternet = false;
		isShowedInternetConnectionMessageBox = false;
		isShowedPatchRetryMessageBox = false;
		StartCheckInternetConnection(OnReceivedInternetConnectionEvent);
	}

	private void StartCheckInternetConnection(ResultOfInternetConnectionDelegate handler)
	{
		isCheckingInternetConnection = true;
	}

	/// <summary>
	/// Returns true only when no check is running, no connection box is open and
	/// isConnectedInternet is set. Without a connection it opens the box once and marks it, so
	/// later frames return false without reopening it.
	/// </summary>
	private bool PreparePatch()
	{
		if (isCheckingInternetConnection == true
		    || isShowedInternetConnectionMessageBox == true)
		{
			return false;
		}

		if (isConnectedInternet == false)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableDefineManager.GetString(ClientMessageDefine.InternetIsNotConnected), OnInternetConnectionMessageBox);
			isShowedInternetConnectionMessageBox = true;
			return false;
		}

		return true;
	}
	
	private void OnInternetConnectionMessageBox(MessageBoxResult result)
	{
		// Restarts from None, which reruns InitConnection on the next Update.
		SetPatchMode(PatchMode.None);
		isShowedInternetConnectionMessageBox = false;
	}
	#endregion // Internet Connection Check

	#region Cyletix Patcher
		
	/// <summary>
	/// Leaves WaitForServerInfo and starts the flow. PatchHanlder.RestartPatch also calls it to
	/// rerun the patch.
	/// </summary>
	public void ReadyPatch()
	{	
		SetPatchMode(PatchMode.None);
	}

	public void StartPatch()
	{
		SetPatchMode(PatchMode.Start);

		// Downloads land in defaultDataPath + "/Resources/". OnAcceptRetryPatchAfterRemove deletes
		// this same folder.
		string patchDefaultDownloadDataPath = Global.defaultDataPath;
		patchDefaultDownloadDataPath += "/Resources/";
		var contentPackPlatform = "android";

		// When GoddugiManse() returns true the patch never starts, and OnGoddugiManse quits once
		// the box closes.
		if (NetworkManager.instance.GoddugiManse() == true)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableDefineManager.GetString(ClientMessageDefine.XC_Rooting), OnGoddugiManse);
			return;
		}

		string url = string.Empty;
		// The patch URL is the server URL joined with GameDefs.DataVersion by a slash.
		url = string.Format("{0}/{1}", NetworkDefine.urlPatchServer, GameDefs.DataVersion);
		NPatchLauncherBehaviour.PatchStart(patchDefaultDownloadDataPath, url, patchHandler, false);
		MATManager.instance.MeasureEvent(MATManager.MATMeasureType.ContentDownloadStart);
		GameStatistics.instance.SendFunnel("02_DownLoad1_Start");
	}

	public void EndPatch()
	{
		NetworkManager.instance.SendAchieveEventScheduleData();

		// Server addresses are set before the game server URL is picked from the configured node.
		NetworkDefine.SetServerAddresses();
		NetworkDefine.urlGameServer = NetworkDefine.GetServerAddress(GameConfig.instance.serverNode);

		NetworkManager.instance.SendGetServerInfo();

		// Both checks run after SendGetServerInfo. Either one returns before Finish, so
		// OnCompletePatchEvent does not fire and closing the box quits the app.
		if (NetworkManager.instance.MoonJin() == true)
		{
			OnHackDetected(StringTableDefineManager.GetString(ClientMessageDefine.XC_Rooting));
			return;
		}
		if (NetworkManager.instance.GoddugiManse() == true)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableDefineManager.GetString(ClientMessageDefine.DONE_GOOGLEPLUS_REVOKE), OnGoddugiManse);
			return;
		}

		// Finish stops the watchdog and fills every bar before subscribers run.
		SetPatchMode(PatchMode.Finish);

		if(OnCompletePatchEvent != null)
		{
			OnCompletePatchEvent();
		}

		MATManager.instance.MeasureEvent(MATManager.MATMeasureType.ContentDownloadEnd);
		GameStatistics.instance.SendFunnel("03_DownLoad1_Complete");
	}

	void ChangeLogo()
	{
	}
	#endregion // Cyletix Patcher

	#region Patch Retry Messagebox

	/// <summary>
	/// Picks a message by error group and shows one box at a time. Hiding the watchdog behind -1
	/// stops further timeouts while the box is up.
	/// </summary>
	public void ShowPatchRetryMessageBox(ERRORLEVEL errorLevel, MessageBoxData.DelegateResultHanlder handler = null)
	{
		if (isShowedPatchRetryMessageBox == true)
		{
			return;
		}
		
		string message = string.Empty;
		switch (errorLevel)
		{
		case ERRORLEVEL.INPUTERROR:
			message = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_INPUTERROR);
			break;
			
		case ERRORLEVEL.DetectedONSCAFF:
		case ERRORLEVEL.DetectedONNOAHsTICKET:
		case ERRORLEVEL.DetectedONHDIDMAC:
		case ERRORLEVEL.DetectedONHVID:
			message = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_LOADSYSTEMINFO);
			break;
			
		case ERRORLEVEL.CACHEINFO_INITILIZATION_FAILED:
		case ERRORLEVEL.LOCALVERSION_FILELOADING_FAILED:
		case ERRORLEVEL.NETWORK_OPENURL_FAILED:
		case ERRORLEVEL.NETWORK_REQUEST_FAILED:
		case ERRORLEVEL.DATAFILE_DOWNLOAD_FAILED:
		case ERRORLEVEL.WAIT_INTERNET_CONNECTION_TIMEOUT:
		case ERRORLEVEL.TIMEOUT:
			message = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_NEEDRETRY);
			break;
			
		case ERRORLEVEL.DOWNLOAD_URLLIST_PARSING_FAILED:
		case ERRORLEVEL.DOWNLOAD_LIST_CREATION_FAILED:
		case ERRORLEVEL.ZIP_FILE_CREATION_FAILED:
		case ERRORLEVEL.ZIP_EXTRACT_FAILED:
		case ERRORLEVEL.EXTRACT_PATH_CREATION_FAILED:
			message = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_NEEDRETRYAFTERREMOVE);
			break;
		}
		
		// Appends the numeric code in parentheses. A level not listed above leaves the message
		// empty, so only " (N)" is shown.
		if (message != null && errorLevel != ERRORLEVEL.OK)
		{
			message = string.Format("{0} ({1})", message, (int)errorLevel);
		}
		
		AlarmManager.instance.AlarmClientMessage(message, handler);
		isShowedPatchRetryMessageBox = true;
		lastPatchTime = -1f;
	}

	/// <summary>
	/// Handler for watchdog timeouts: it restarts from None and clears the flag so a later box can
	/// open.
	/// </summary>
	void OnPatchRetryMessageBox(MessageBoxResult result)
	{
		SetPatchMode(PatchMode.None);
		isShowedPatchRetryMessageBox = false;
	}
	#endregion // Patch Retry Messagebox

	#region For XC Hack Detection Messagebox
	public void OnHackDetected(string errorMessage)
	{
		GameApp.ShowHackDetectionMessage(errorMessage, OnClickHackDetectionMessage);
	}

	public void OnClickHackDetectionMessage(MessageBoxResult result)
	{
		GameApp.QuitApplication();
	}
	#endregion // For XC Hack Detection Messagebox

	#region for goddugi manse 
	public void OnGoddugiManse(MessageBoxResult result)
	{
		GameApp.QuitApplication();
	}
	#endregion

	#region Local Event Processing

	/// <summary>
	/// EnablePatchGUI is the only event handled; it releases the Prepare state.
	/// </summary>
	void OnGUIEvent(GUIEventType guiEvent, WindowType windowType)
	{
		switch (guiEvent)
		{
		case GUIEventType.EnablePatchGUI:
			isReceivedCountryCode = true;
			break;
		}
	}
	#endregion // Local Event Processing
}

/// <summary>
/// Receives NPatch launcher callbacks. It asks for consent before downloading, turns byte counts
/// into percentages for PatchGUI, and on finish either ends the patch or picks a retry handler by
/// error level.
/// </summary>
internal class PatchHanlder : LauncherHandler
{
	/// <summary>
	/// True only while the Wi-Fi confirm mode is ShowMessageBoxForConnection. PatchGUI pauses its
	/// watchdog during that time.
	/// </summary>
	public bool IsShowMessageBoxForConnection()
	{
		if(wIfiConnectionConfirmMode == WIfiConnectionConfirmMode.ShowMessageBoxForConnection)
		{
			return true;
		}
		return false;
	}
	private enum WIfiConnectionConfirmMode
	{
		None,
		ConnectedToWifi,
		ShowMessageBoxForConnection,
		ConnectedToMobile
	}

	private enum AgreePatchType
	{
		None,
		AskingPatch,
		AgreedPatch,
	}

	public ERRORLEVEL errorLevel = ERRORLEVEL.OK;
	public string totalStatus = string.Empty;
	public string errorString = string.Empty;
	public long totalProcessPercentage = 0;
	public long taskProcessPercentage = 0;
	public NPatch.Status status;
	WIfiConnectionConfirmMode wIfiConnectionConfirmMode = WIfiConnectionConfirmMode.None;
	bool storageCheckConfirmMode = false;
	AgreePatchType agreePatchType = AgreePatchType.None;

	public override Launcher.Task.TaskResult OnCheckStart()
	{
		// this flag is only set on the first start
		if(agreePatchType == AgreePatchType.None)
		{
			if(Launcher.Instance._status.totalSize > 0L)
			{
				agreePatchType = AgreePatchType.AskingPatch;

				// Example: 3,670,016 bytes gives 3.5 MB and shows "3.5". Anything under 0.1 MB is
				// shown as 0.1.
				var totalSizeMbyte = Launcher.Instance._status.totalDownloadSize / (double)(1024 * 1024);
				if(totalSizeMbyte < 0.1d)
				{
					totalSizeMbyte = 0.1d;
				}

				var messageBoxData = new MessageBoxData();
				messageBoxData.messageText = string.Format(StringTableDefineManager.GetString(ClientMessageDefine.PatchConfirm), totalSizeMbyte.ToString("0.##"));
				messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
				messageBoxData.OnResultHandler += OnAgreePatch;
				MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			}
			else
			{
				agreePatchType = AgreePatchType.AgreedPatch;
			}
			// The first call always waits, even with nothing to download. SUCCESS comes only from
			// a later call once agreePatchType is AgreedPatch.
			return Launcher.Task.TaskResult.WAIT;
		}
		else if(agreePatchType == AgreePatchType.AskingPatch)
		{
			return Launcher.Task.TaskResult.WAIT;
		}
		else
		{
			return Launcher.Task.TaskResult.SUCCESS;
		}
	}

	void OnAgreePatch(MessageBoxResult result)
	{
		// Any result other than OK quits the application.
		if(result.resultType != MessageBoxResultType.OK)
		{
			GameApp.QuitApplication();
			return;
		}

		agreePatchType = AgreePatchType.AgreedPatch;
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

		// Skips the update when either size is 0, which avoids dividing by zero.
		if(status.totalSize != 0 && status.taskSize != 0)
		{
			// Integer percentage: 512 of 2048 bytes gives 25.
			totalProcessPercentage = (status.totalProcessedSize * 100L / status.totalSize);
			totalProcessPercentage = CalFakeProgress(totalProcessPercentage);
		 	taskProcessPercentage = (status.taskProcessedSize * 100L / status.taskSize);

			var patchGUI = TitleSceneManager.instance.uiPatchGUI;
			patchGUI.SetPatchProgressPercentage((float)taskProcessPercentage * 0.01f, (float)totalProcessPercentage * 0.01f);
		}
	}

	/// <summary>
	/// Reshapes a 0–100 percentage so the bar runs ahead in the middle. For 0 it returns 0. For 50,
	/// b is 135, so a becomes 100 - 29 = 71, and the result is 50 + (long)(1.0101 * 21) = 71.
	/// </summary>
	long CalFakeProgress(long progressPercentage)
	{		
		long a = progressPercentage;
		float b = a * 0.9f + 90f;
		a = (long)((1 - Mathf.Sin(b * Mathf.Deg2Rad)) * 100); 
		a = 2*progressPercentage - a;
		long c=a;

		float n = -0.02020202f;      
		b = progressPercentage * n + (2-(-0.02020202f)); 
		c = (long)(b * (a-progressPercentage));
		c += progressPercentage;
		return c;
	}
	
	public override void OnStartDownloadPack(string fileName, int order)
	{
		var patchGUI = TitleSceneManager.instance.uiPatchGUI;
		patchGUI.SetPatchMode(PatchGUI.PatchMode.Download);
	}

	public override void OnStartInstallPack(string fileName, int order)
	{
		var patchGUI = TitleSceneManager.instance.uiPatchGUI;
		patchGUI.SetPatchMode(PatchGUI.PatchMode.Install);

		// The version log is sent only after the first run and only for users flagged by
		// isPatchLogUser.
		if (GameConfig.instance.gameRunCount > 1 && GameConfig.instance.isPatchLogUser)
		{
			var log = string.Format("LocalResourceVersion : {0}, ResourceFinalVersion : {1}, GameConfig.instance.gameRunCount : {2} ",
			                        Launcher.Instance.LocalResourceVersion, Launcher.Instance.ResourceFinalVersion, GameConfig.instance.gameRunCount);
			DebugUI.SendLogAndStackToServer(log, false, false);
		}
	}
	
	/// <summary>
	/// Tries up to retry times and retries only on IOException. A missing directory counts as
	/// success, and retry 0 returns false at once.
	/// </summary>
	bool DeleteDirectory(string path, int retry)
	{
		while (retry > 0)
		{
			try
			{
				System.IO.Directory.Delete(path, true);
				return true;
			}
			catch (System.IO.DirectoryNotFoundException)
			{
				return true;
			}
			catch (System.IO.IOException)
			{
				--retry;
			}
		}
		return false;
	}

	void RestartPatch()
	{
		var patchGUI = TitleSceneManager.instance.uiPatchGUI;
		patchGUI.ReadyPatch();
	}

	/// <summary>
	/// On OK, saves a timestamped copy of the patch log, deletes the Resources download folder with
	/// 5 attempts, and restarts the flow.
	/// </summary>
	public void OnAcceptRetryPatchAfterRemove(MessageBoxResult result)
	{
		if(result.resultType == MessageBoxResultType.OK)
		{
			// copy patch log file to share to user
			try
			{
				var logPath = Global.defaultDataPath + "/Resources/NPatchLog.txt";
				var copyPath = Global.defaultDataPath + string.Format("/NPatchLog-{0}.txt", System.DateTime.Now.ToString("yyyyMMddHHmmss"));
				// File.Copy throws if the log is missing; the catch ignores this so the retry
				// still runs.
				System.IO.File.Copy(logPath, copyPath);
			}
			catch(Exception)
			{
			}

			var patchDefaultDownloadDataPath = Global.defaultDataPath + "/Resources/";
			DeleteDirectory(patchDefaultDownloadDataPath, 5);

			RestartPatch();
		}
	}

	public void OnAcceptRetryPatch(MessageBoxResult result)
	{
		if(result.resultType == MessageBoxResultType.OK)
		{
			RestartPatch();
		}			
	}

	/// <summary>
	/// A failure picks a retry handler by error level and shows PatchGUI's retry box; OK calls
	/// EndPatch.
	/// </summary>
	public override void OnFinish(ERRORLEVEL patchErrorLevel, string patchErrorString)
	{
		errorLevel = patchErrorLevel;
		errorString = patchErrorString;

		var patchGUI = TitleSceneManager.instance.uiPatchGUI;
		
		if (errorLevel != ERRORLEVEL.OK)
		{
			MessageBoxData.DelegateResultHanlder handler = null;
			switch (errorLevel)
			{
			case ERRORLEVEL.DOWNLOAD_LIST_CREATION_FAILED:
			case ERRORLEVEL.ZIP_FILE_CREATION_FAILED:
			case ERRORLEVEL.ZIP_EXTRACT_FAILED:
			case ERRORLEVEL.EXTRACT_PATH_CREATION_FAILED:
				handler = OnAcceptRetryPatchAfterRemove;
				break;
				
			case ERRORLEVEL.CACHEINFO_INITILIZATION_FAILED:
			case ERRORLEVEL.LOCALVERSION_FILELOADING_FAILED:
				handler = OnAcceptRetryPatch;
				break;
			case ERRORLEVEL.WAIT_INTERNET_CONNECTION_TIMEOUT:
			case ERRORLEVEL.NETWORK_OPENURL_FAILED:
			case ERRORLEVEL.NETWORK_REQUEST_FAILED:
			case ERRORLEVEL.TIMEOUT:
			case ERRORLEVEL.DATAFILE_DOWNLOAD_FAILED:
				handler = OnAcceptRetryPatch;
				break;
			// These levels get no handler, so the box calls nothing when it closes.
			case ERRORLEVEL.DetectedONSCAFF:
			case ERRORLEVEL.DetectedONNOAHsTICKET:
			case ERRORLEVEL.DetectedONHDIDMAC:
			case ERRORLEVEL.DetectedONHVID:
				break;
				
			case ERRORLEVEL.DOWNLOAD_URLLIST_PARSING_FAILED:
				// for deleting wrong local patch files
				try
				{
					int loc = (int)NPatchLauncherBehaviour.Instance.LanucherCore.LocalResourceVersion;
					int fin = (int)NPatchLauncherBehaviour.Instance.LanucherCore.ResourceFinalVersion;
					// Local version exactly one above the final version is treated as done, for
					// example 12 and 11. Any other gap, or an exception, wipes and retries.
					var deleteCount = loc - fin;
					if (deleteCount == 1)
					{
						TitleSceneManager.instance.uiPatchGUI.EndPatch();
						return;
					}

					handler = OnAcceptRetryPatchAfterRemove;
				}
				catch (Exception )
				{
					handler = OnAcceptRetryPatchAfterRemove;
				}
				break;
			default:
				break;
				
			}
			
			patchGUI.ShowPatchRetryMessageBox(errorLevel, handler);
		}
		else
		{
			patchGUI.EndPatch();
		}

	}
}
