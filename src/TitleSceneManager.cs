/*
 * Runs the title scene: it keeps the screen awake, makes sure an InputController exists, builds
 * the patch window under uiAnchor when needed and loads GameScene once patching finishes.
 * OpenPatchUI calls Init, which creates or reuses the patch window and subscribes OnCompletePatch
 * to its completion event. It then requests pre-server info and shows the window. On completion, a
 * coroutine polls the update status until it reads UpdateSkipped, unsubscribes, closes any open
 * quit or message boxes and loads GameScene.
 */
using UnityEngine;
using System.Collections;

public class TitleSceneManager : MonoBehaviour
{
#region static member.
	static TitleSceneManager _instance;
	public new static TitleSceneManager instance
	{
		get
		{
			if (_instance == null) {
				// While no TitleSceneManager exists, the scene search runs again on every access
				// and the getter returns null.
				_instance = FindObjectOfType(typeof(TitleSceneManager)) as TitleSceneManager;
			}

			return _instance;
		}
	}
#endregion

#region member.
	[HideInInspector]
	public PatchGUI uiPatchGUI;
	[HideInInspector]
	public VoicePatchGUI uiVoicePatchGUI;

	[SerializeField]
	public UIAnchor uiAnchor;
#endregion

#region MonoBehaviour methods.
	void Awake()
	{
		Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;

		// Input Controller is Must!
		if (InputController.instance == null) {
			GameObject newGo = new GameObject();
			newGo.AddComponent<InputController>();
			newGo.name = "InputController";
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
	
	void Start()
	{
	}

	void OnDestroy()
	{
		// This is skipped when no patch window was ever created or assigned.
		if (uiPatchGUI != null) {
			UtilFunc.Destroy(uiPatchGUI.gameObject);
		}
	}
#endregion

#region method.
	// Init.
	void Init()
	{
#region send funnel log
		GameStatistics.instance.SendFunnel("01_AppLaunch");
#endregion

		// Input Controller is Must!
		if (InputController.instance == null) {
			GameObject newGo = new GameObject();
			newGo.AddComponent<InputController>();
			newGo.name = "InputController";
		}

#region Instance patch gui.
		if (uiPatchGUI == null) {
			string path = ResourceManager.GetPathGUI(WindowType.Patch);
			GameObject uiGo = ResourceManager.CreateGUIPrefab(path, uiAnchor.gameObject);
			uiPatchGUI = uiGo.GetComponent<PatchGUI>();
		}
#endregion
		
		// Init runs on every OpenPatchUI call, so an earlier handler is removed before adding it again.
		// CheckGameUpdate removes it.
		uiPatchGUI.OnCompletePatchEvent -= OnCompletePatch;
		uiPatchGUI.OnCompletePatchEvent += OnCompletePatch;

		// The window starts closed; OpenPatchUI opens it only after sending the pre-server info
		// request.
		uiPatchGUI.CloseWindow();
	}

	public void OpenPatchUI()
	{
		Init();

		NetworkManager.instance.SendGetPreServerInfo();
		
		uiPatchGUI.OpenWindow();
	}
	
	public void BeginPatch()
	{
		// This expects uiPatchGUI to exist already, as it does after OpenPatchUI has run Init.
		uiPatchGUI.ReadyPatch();
	}

	private IEnumerator CheckGameUpdate()
	{
		// Game Update Check
		while (true) {
			if (NetworkManager.instance.gameUpdateStatus == GameUpdateStatus.UpdateSkipped) {
				break;
			}

			// The loop checks every 0.1 seconds with no timeout, so the scene change waits for as
			// long as the status is not UpdateSkipped.
			yield return new WaitForSeconds(0.1f);
		}

		// Once unsubscribed, later completion events no longer start another check.
		uiPatchGUI.OnCompletePatchEvent -= OnCompletePatch;

		if (InputController.instance != null && InputController.instance.uiQuitBox != null && InputController.instance.uiQuitBox.isOpened) {
			InputController.instance.uiQuitBox.CloseWindow();
		}

		// MessageBox를 닫는다.
		if (MessageBoxManager.instance != null && MessageBoxManager.instance.messageBox != null) {
			MessageBoxManager.instance.messageBox.CloseWindow();
		}

		// ToastMessageBox를 닫는다.
		if (MessageBoxManager.instance != null && MessageBoxManager.instance.toastMessageBox != null) {
			MessageBoxManager.instance.toastMessageBox.CloseWindow();
		}
		
		// 게임씬으로 이동.
		Application.LoadLevel("GameScene");
	}
#endregion

#region event
	void OnCompletePatch()
	{
		StartCoroutine(CheckGameUpdate());
	}

	void OnCompleteVoicePatch()
	{
		// This repeats CheckGameUpdate's cleanup and scene load but does not wait on the update
		// status.
		if ( uiVoicePatchGUI != null ) {
			uiVoicePatchGUI.OnCompletePatchEvent -= OnCompleteVoicePatch;
		}

		if (InputController.instance != null && InputController.instance.uiQuitBox != null && InputController.instance.uiQuitBox.isOpened) {
			InputController.instance.uiQuitBox.CloseWindow();
		}

		// MessageBox를 닫는다.
		if (MessageBoxManager.instance != null && MessageBoxManager.instance.messageBox != null) {
			MessageBoxManager.instance.messageBox.CloseWindow();
		}

		// ToastMessageBox를 닫는다.
		if (MessageBoxManager.instance != null && MessageBoxManager.instance.toastMessageBox != null) {
			MessageBoxManager.instance.toastMessageBox.CloseWindow();
		}
		
		// 게임씬으로 이동.
		Application.LoadLevel("GameScene");
	}
#endregion
}
